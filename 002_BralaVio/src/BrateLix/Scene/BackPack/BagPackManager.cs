using BrateLix.Local;
using BrateLix.Scene.VO.BackPack;

namespace BrateLix.Scene.BackPack
{
    /// <summary>
    /// Changes to the goods in the bag made on the client side.
    /// </summary>
    public class BagPackManager
    {
        private static readonly BagPackManager _instance = new BagPackManager();
        public static BagPackManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// num of the goods gid were used up. The goods leaves the bag when none is left, and the
        /// local server saves the bag at once.
        /// </summary>
        public void UpdateGoodsNum(int gid, int num)
        {
            GoodsInfo goods = GoodsListManage.Instance.getGoodsInfo(gid);
            goods.num -= num;
            if (goods.num <= 0)
            {
                GoodsListManage.Instance.RemoveGoods(gid);
            }
            LocalManager.Instance.SaveData();
        }
    }
}
