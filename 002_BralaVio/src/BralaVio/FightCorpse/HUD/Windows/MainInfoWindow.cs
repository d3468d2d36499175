/*
 * Shows the main role's name, level, gold and diamonds, and sells the diamond pack. OnStart
 * subscribes to RoleManager's update event and fills the labels at once; OnClose unsubscribes. The
 * add-cash button reads the pack, reports its price through AnalysisManager.Pay and runs the
 * store's payment check. On success, SubmitHandler sends command 30005 with a locally made drop
 * code built from the ids of all the pack's items.
 */
using System.Collections.Generic;
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.drop;
using SDK.UMeng;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 主界面信息栏: the role's name, level, gold and diamonds, and the button that buys diamonds.
    /// </summary>
    public class MainInfoWindow : BaseWindow
    {
        /// <summary>
        /// 钻石礼包
        /// </summary>
        private const int CASH_DROP_ID = 4;

        public UILabel labName;
        public UILabel labLevel;
        public UILabel labGold;
        public UILabel labCash;
        public GameObject btnAddCash;

        /// <summary>
        /// Set on each click and read later by SubmitHandler, so the payment callback uses the pack
        /// from the latest click.
        /// </summary>
        private DropVO cashDrop;

        public override void OnStart()
        {
            UIEventListener.Get(btnAddCash).onClick = OnClickAddCash;
            RoleManager.Instance.OnMainRoleInfoUpdateDelegateEvent += OnMainRoleInfoUpdate;
            // Called once directly so the labels are filled before any update event fires.
            OnMainRoleInfoUpdate();
            base.OnStart();
        }

        /// <summary>
        /// 充值: the diamond pack is paid for in the store, then claimed.
        /// </summary>
        public void OnClickAddCash(GameObject button)
        {
            cashDrop = DropUtils.GetDropVO(CASH_DROP_ID);
            // This method has no zero-price branch, so the payment check runs on every click.
            AnalysisManager.Instance.Pay(cashDrop.price);
            SceneManager.Instance.CurrentSence.PayMentCheck(cashDrop.payid, SubmitHandler);
        }

        private void SubmitHandler()
        {
            List<int> list = new List<int>();
            foreach (ItemVO item in cashDrop.items)
            {
                list.Add(item.id);
            }
            CCMD30005 cmd = new CCMD30005();
            cmd.code = LocalManager.Instance.MakeLocalDrop(CASH_DROP_ID, list).ToString();
            cmd.price = cashDrop.price.ToString();
            SendDataToServer(30005, cmd);
        }

        private void OnMainRoleInfoUpdate()
        {
            labName.text = RoleManager.Instance.roleBaseInfo.name;
            labLevel.text = "Lv." + RoleManager.Instance.roleBaseInfo.level;
            labGold.text = RoleManager.Instance.roleBaseInfo.gold.ToString();
            labCash.text = RoleManager.Instance.roleBaseInfo.cash.ToString();
        }

        public override void OnClose(GameObject button)
        {
            RoleManager.Instance.OnMainRoleInfoUpdateDelegateEvent -= OnMainRoleInfoUpdate;
            base.OnClose(button);
        }
    }
}
