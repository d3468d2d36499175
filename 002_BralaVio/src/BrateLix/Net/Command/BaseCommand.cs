using System.Collections.Generic;
using BrateLix.Scene.VO.BackPack;

namespace BrateLix.Net.Command
{
    public class BaseCommand
    {
        /// <summary>
        /// Goods granted by a reply, keyed by player goods id. Never null.
        /// </summary>
        public Dictionary<int, GoodsInfo> gotGoodsDic = new Dictionary<int, GoodsInfo>();
    }
}
