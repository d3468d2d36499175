using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using BrateLix.LocalData;
using BralaVio.FightCorpse.VO.drop;

namespace BralaVio.FightCorpse.Common
{
    /// <summary>
    /// The drop table, and the pickups of the current battle.
    /// </summary>
    public class DropManager
    {
        private static readonly DropManager _instance = new DropManager();
        public static DropManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 掉落表
        /// </summary>
        private Dictionary<int, DropVO> _dropDic = new Dictionary<int, DropVO>();

        /// <summary>
        /// 本场战斗拾取的物品
        /// </summary>
        public List<ItemVO> DropList = new List<ItemVO>();

        /// <summary>
        /// 拾取物品
        /// </summary>
        public event Action<ItemVO> OnDropDelegateEvent;

        public void InitData()
        {
            using (Stream fs = LocalDataManager.Instance.LoadProtoBufFile("drop.txt"))
            {
                _dropDic = Serializer.Deserialize<Dictionary<int, DropVO>>(fs);
                fs.Close();
                fs.Dispose();
            }
        }

        /// <summary>
        /// The table's own entry, so callers clone it before changing it; null for an unknown id.
        /// </summary>
        public DropVO GetDropVOById(int dropId)
        {
            if (_dropDic.ContainsKey(dropId))
            {
                return _dropDic[dropId];
            }
            return null;
        }

        /// <summary>
        /// The drop sold under the store product payId, or null.
        /// </summary>
        public DropVO GetDropVOByPayId(string payId)
        {
            foreach (DropVO dropVO in _dropDic.Values)
            {
                if (dropVO.payid == payId)
                {
                    return dropVO;
                }
            }
            return null;
        }

        /// <summary>
        /// A pickup of this battle.
        /// </summary>
        public void AddDrop(ItemVO item)
        {
            DropList.Add(item);
            if (OnDropDelegateEvent != null)
            {
                OnDropDelegateEvent(item);
            }
        }

        /// <summary>
        /// A new battle starts with no pickups.
        /// </summary>
        public void ClearDrop()
        {
            DropList.Clear();
        }
    }
}
