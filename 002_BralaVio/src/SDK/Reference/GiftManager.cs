using UnityEngine;
using BrateLix.Scene;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Utils;

namespace SDK.Reference
{
    /// <summary>
    /// The channel and store switches of the gift UI. This is the App Store build: its packs are
    /// sold through the store, so their prices and "buy" buttons show; the activity gift is a
    /// channel's offer and stays off.
    /// </summary>
    public class GiftManager
    {
        /// <summary>
        /// 活动礼包: the free gift box the activity gives.
        /// </summary>
        private const int ACT_DROP_ID = 10002;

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
        /// 显示活动礼包
        /// </summary>
        public bool ShowAct()
        {
            return !_isPayVersion;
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
        /// 领取活动礼包: opens the free gift box "DropJinXuan" in the current scene.
        /// </summary>
        public void GetGift()
        {
            GameObject win = SceneManager.Instance.CurrentSence.ShowWindow("DropJinXuan");
            win.GetComponent<DropBoxWindow>().Show(DropUtils.GetDropVO(ACT_DROP_ID));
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
