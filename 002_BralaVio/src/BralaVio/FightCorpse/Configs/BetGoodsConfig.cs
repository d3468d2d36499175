/*
 * Keeps one shared dictionary from integer type to BetGoodsConfigVo, filled by InitData from the
 * protobuf file betGoods.txt, and answers lookups by type.
 */
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BrateLix.LocalData;
using ProtoBuf;
using System.Collections.Generic;
using BralaVio.FightCorpse.VO;
/// 
/// 配置文件
/// 
namespace BralaVio.FightCorpse.Configs
{
    public class BetGoodsConfig
    {
        //单例模式
        private static readonly BetGoodsConfig _instance = new BetGoodsConfig();
        public static BetGoodsConfig Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Starts as an empty dictionary rather than null, so a lookup before InitData returns null
        /// instead of throwing.
        /// </summary>
        private Dictionary<int, BetGoodsConfigVo> dict = new Dictionary<int, BetGoodsConfigVo>();

        public void InitData()
		{
            using (var file = LocalDataManager.Instance.LoadProtoBufFile("betGoods.txt"))
			{
				// Replaces the whole dictionary; entries from an earlier load are dropped.
				dict = Serializer.Deserialize<Dictionary<int, BetGoodsConfigVo>>(file);
				file.Close();
				file.Dispose();
			}
		}

        public BetGoodsConfigVo GetBetGoodsConfig(int type)
        {
            if (dict.ContainsKey(type))
            {
                return dict[type];
            }
            return null;
        }
    }
}
