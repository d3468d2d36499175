using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.drop;
using SDK.UMeng;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 购买角色: the role's pack (drop ROLE_DROP_ID + role) gives its text, price and pay id. A
    /// role bought is kept on the device.
    /// </summary>
    public class BuyRoleWindow : BaseWindow
    {
        /// <summary>
        /// 角色礼包
        /// </summary>
        private const int ROLE_DROP_ID = 10030;

        public UILabel labMsg;
        public UILabel labPrice;
        public GameObject btnBuy;

        [HideInInspector]
        public int curRole;

        private DropVO roleDrop;

        public override void OnStart()
        {
            roleDrop = DropManager.Instance.GetDropVOById(ROLE_DROP_ID + curRole);
            labMsg.text = roleDrop.msg1;
            labPrice.text = roleDrop.msg2;
            UIEventListener.Get(btnBuy).onClick = OnBuyRole;
            base.OnStart();
        }

        private void OnBuyRole(GameObject button)
        {
            if (roleDrop.price > 0)
            {
                AnalysisManager.Instance.Pay(roleDrop.price);
                SceneManager.Instance.CurrentSence.PayMentCheck(roleDrop.payid, OnBuySuccess);
            }
            else
            {
                OnBuySuccess();
            }
        }

        private void OnBuySuccess()
        {
            GamePrefsManager.Instance.SaveBuyRole(curRole);
            AlertMessageTip(LanguageManager.Instance.GetValueByKey("BUY_GOODS_SUCCESS"));
            // The home window swaps its buy button for equip.
            HomeInfoWnd homeInfoWnd = Object.FindObjectOfType<HomeInfoWnd>();
            if (homeInfoWnd != null)
            {
                homeInfoWnd.ShowRoleBuy(true);
            }
            Close();
        }
    }
}
