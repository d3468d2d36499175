using System.Collections.Generic;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.drop;

namespace BralaVio.FightCorpse.Utils
{
    /// <summary>
    /// Builds the bundles the reward windows show from the drop table. A bundle is a copy of the
    /// table's drop holding some of its items; the items keep their table ids, which the claim
    /// (LocalManager.MakeLocalDrop) is made from.
    /// </summary>
    public static class DropUtils
    {
        /// <summary>
        /// 转盘格子数
        /// </summary>
        private const int ROTARY_COUNT = 8;

        /// <summary>
        /// The whole drop.
        /// </summary>
        public static DropVO GetDropVO(int dropId)
        {
            DropVO drop = DropManager.Instance.GetDropVOById(dropId);
            DropVO dropVO = drop.Clone();
            dropVO.items = new List<ItemVO>(drop.items);
            return dropVO;
        }

        /// <summary>
        /// The drop's first item, then each other item with a chance of rate in 100.
        /// </summary>
        public static DropVO GetDropVO(int dropId, int rate)
        {
            DropVO drop = DropManager.Instance.GetDropVOById(dropId);
            DropVO dropVO = drop.Clone();
            dropVO.items = new List<ItemVO>();
            dropVO.items.Add(drop.items[0]);
            for (int i = 1; i < drop.items.Count; i++)
            {
                if (UnityEngine.Random.Range(0, 100) < rate)
                {
                    dropVO.items.Add(drop.items[i]);
                }
            }
            return dropVO;
        }

        /// <summary>
        /// The drop's first item, then num of the other items in a random order; those that pass
        /// a chance of rate in 100 are taken before the rest.
        /// </summary>
        public static DropVO GetDropVO(int dropId, int rate, int num)
        {
            DropVO drop = DropManager.Instance.GetDropVOById(dropId);
            List<ItemVO> hits = new List<ItemVO>();
            List<ItemVO> others = new List<ItemVO>();
            List<ItemVO> rest = new List<ItemVO>(drop.items);
            rest.RemoveAt(0);
            while (rest.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, rest.Count);
                if (UnityEngine.Random.Range(0, 100) < rate)
                {
                    hits.Add(rest[index]);
                }
                else
                {
                    others.Add(rest[index]);
                }
                rest.RemoveAt(index);
            }
            hits.AddRange(others);

            DropVO dropVO = drop.Clone();
            dropVO.items = new List<ItemVO>();
            dropVO.items.Add(drop.items[0]);
            for (int i = 0; i < num && i < hits.Count; i++)
            {
                dropVO.items.Add(hits[i]);
            }
            return dropVO;
        }

        /// <summary>
        /// The wheel: the drop's first eight items, one of the first total of them marked as won
        /// (isdrop). The items are copies, so the mark stays off the table.
        /// </summary>
        public static DropVO GetRotaryVO(int dropId, int total)
        {
            DropVO drop = DropManager.Instance.GetDropVOById(dropId);
            DropVO dropVO = drop.Clone();
            dropVO.items = new List<ItemVO>();
            for (int i = 0; i < ROTARY_COUNT && i < drop.items.Count; i++)
            {
                dropVO.items.Add(CopyItem(drop.items[i]));
            }
            int index = UnityEngine.Random.Range(0, System.Math.Min(total, dropVO.items.Count));
            dropVO.items[index].isdrop = true;
            return dropVO;
        }

        private static ItemVO CopyItem(ItemVO item)
        {
            ItemVO copy = new ItemVO();
            copy.id = item.id;
            copy.goods_id = item.goods_id;
            copy.num = item.num;
            copy.star = item.star;
            copy.type = item.type;
            copy.icon = item.icon;
            copy.name = item.name;
            return copy;
        }
    }
}
