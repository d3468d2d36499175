/*
 * Exposes one shared ItemConfigManager, created by a static field initializer, through the
 * lower-case instance property.
 */
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BrateLix.LocalData;
using ProtoBuf;
using BralaVio.FightCorpse.VO;
using BralaVio.FightCorpse.Configs;

using LitJson;
/// 
/// 配置文件
/// 
namespace BralaVio.FightCorpse.Configs
{
    public class ItemConfigManager
    {
        //单例模式
        private static readonly ItemConfigManager _instance = new ItemConfigManager();
        public static ItemConfigManager instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// LitJson data that the constructor hands to ParseJson, doing so only when the field is
        /// already non-null.
        /// </summary>
        private JsonData json;

        public ItemConfigManager()
        {
            if (json != null)
            {
                ParseJson();
            }
        }

		private void ParseJson()
		{

		}
    }
}
