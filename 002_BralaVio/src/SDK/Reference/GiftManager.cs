using BrateLix.Scene;

namespace SDK.Reference
{
    /// <summary>
    /// The channel and store switches of the gift UI. This is the App Store build: its packs are
    /// sold through the store, so their prices and "buy" buttons show; the activity gift, the
    /// trial weapon lent free (ShiYongLiBao), shows beside them.
    /// </summary>
    public class GiftManager
    {
        private static readonly GiftManager _instance = new GiftManager();
        public static GiftManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 收费版本
        /// </summary>
        private bool _isPayVersion = true;

        /// <summary>
        /// 活动版本
        /// </summary>
        private bool _isActVersion = true;

        /// <summary>
        /// 显示活动礼包
        /// </summary>
        public bool ShowAct()
        {
            return _isActVersion;
        }

        /// <summary>
        /// 显示掉落礼包、转盘和购买试用武器
        /// </summary>
        public bool IsDropGift()
        {
            return _isPayVersion;
        }

        /// <summary>
        /// 现金版显示价格文字
        /// </summary>
        public bool ShowPrice()
        {
            return _isPayVersion;
        }

        /// <summary>
        /// "购买" rather than "领取" on the gift buttons
        /// </summary>
        public bool ShowButton()
        {
            return _isPayVersion;
        }

        /// <summary>
        /// 领取活动礼包: opens the trial weapon gift in the current scene.
        /// </summary>
        public void GetGift()
        {
            SceneManager.Instance.CurrentSence.ShowWindow("ShiYongLiBao");
        }

        /// <summary>
        /// 关于: the version, then the store page, one a line ('|' separates the lines).
        /// </summary>
        public string GetAbout()
        {
            return "版本：" + Appstore.version + "|" + Appstore.url;
        }
    }
}
