/*
 * Shows the daily check-in list that DialyCheckManager provides and lets the player claim the one
 * pending day. ShowList builds one DialyCheckItem per entry and keeps the entry with status 1 as
 * the claimable item. Claiming sends CMD_61000. The server reply marks that item as checked, shows
 * any goods won, clears the item and refreshes the buttons through ShowButton. The NetManager
 * subscription made in OnStart is removed in OnClose. VIP players have btncheckIn hidden, and
 * btnVIP is rewired to check in instead of opening the VIP window.
 */
using System;
using System.Collections.Generic;

using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.DialyCheck;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.HUD.Windows;

using BralaVio.FightCorpse.VO;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.Scene;
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DialyCheckWindow : BaseWindow
    {
        public UIScrollView listScrollView;
        public UITable content;

        public UILabel labTip;

        public GameObject btnVIP;
        public GameObject btncheckIn;

        /// <summary>
        /// The claimable item found by ShowList. Null means nothing is left to claim, and
        /// ShowButton then draws the checked-in look.
        /// </summary>
        private DialyCheckItem curDialyCheckItem;

        public override void OnStart()
        {
            btnVIP.AddComponent<UIEventListener>().onClick = OnShowVIPWin;
            btncheckIn.AddComponent<UIEventListener>().onClick = OnCheckIn;
            ShowList();
            // Must be undone in OnClose, or the handler would stay attached to NetManager after
            // the window closes.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            //特殊处理
            base.OnStart();
            // This repeats the VIP rewiring unconditionally. ShowButton only does it when an item
            // is pending, so here btnVIP triggers OnCheckIn even when nothing is claimable.
            // OnCheckIn then does nothing.
            if (RoleManager.Instance.roleBaseInfo.isVip)
            {
                btncheckIn.SetActive(false);
                btnVIP.GetComponent<UIEventListener>().onClick = OnCheckIn;
            }

        }

        private void ShowList()
        {
            String decr = LanguageManager.Instance.GetValueByKey("DILAY_CHECKIN_TIP");

            // The localized template carries %month% and %totalDay% placeholders. For example,
            // month 3 and totalDay 5 put "3" and "5" in their places.
            decr = decr.Replace("%month%", DialyCheckManager.Instance.month.ToString());
            decr = decr.Replace("%totalDay%", DialyCheckManager.Instance.totalDay.ToString());
            labTip.text = decr;

            List<DialyCheckVO> dicList = DialyCheckManager.Instance.dialyCheckList;
            DialyCheckItem dialyCheckItem = null;
            foreach (DialyCheckVO item in dicList)
            {
                dialyCheckItem =
                    ResourcesManager.Instance.InstantiateHUDObject("DialyCheckItem").GetComponent<DialyCheckItem>();
                dialyCheckItem.gameObject.AddComponent<UIDragScrollView>().scrollView = listScrollView;

                dialyCheckItem.transform.parent = content.transform;
                // This position is provisional. Setting repositionNow after the loop lets the
                // UITable lay the items out.
                dialyCheckItem.transform.localPosition = new Vector3(-57, -57, 0);
                dialyCheckItem.transform.localScale = Vector3.one;

                dialyCheckItem.SetData(item);
                // Only items with status 1 become clickable. Each one overwrites
                // curDialyCheckItem, so if several exist the last one is kept.
                if (item.status == 1)
                {
                    dialyCheckItem.gameObject.AddComponent<UIEventListener>().onClick = OnDoCheck;
                    this.curDialyCheckItem = dialyCheckItem;
                }
            }
            this.content.repositionNow = true;
            listScrollView.ResetPosition();

            ShowButton();
        }

        private void ShowButton()
        {

            // With nothing to claim, the check-in label gets a grey gradient (light 221–226 on
            // top, 109 at the bottom) and the checked-in text.
            if (curDialyCheckItem == null)
            {
                UILabel lab = btncheckIn.transform.FindChild("Lable").GetComponent<UILabel>();
                lab.applyGradient = true;
                lab.gradientTop = new Color(221 / 255F, 223 / 255F, 226 / 255F);
                lab.gradientBottom = new Color(109 / 255F, 109 / 255F, 109 / 255F);
                lab.text = LanguageManager.Instance.GetValueByKey("VIP_DIALYCHECKED");

                if (RoleManager.Instance.roleBaseInfo.isVip)
                {
                    lab = btnVIP.transform.FindChild("Lable").GetComponent<UILabel>();
                    lab.applyGradient = true;
                    lab.gradientTop = new Color(221 / 255F, 223 / 255F, 226 / 255F);
                    lab.gradientBottom = new Color(109 / 255F, 109 / 255F, 109 / 255F);
                    lab.text = LanguageManager.Instance.GetValueByKey("VIP_DIALYCHECKED");
                }
                else
                    btnVIP.SetActive(true);
            }
            else
            {
                if (RoleManager.Instance.roleBaseInfo.isVip)
                {
                    btncheckIn.SetActive(false);
                    btnVIP.GetComponent<UIEventListener>().onClick = OnCheckIn;
                }
            }
        }

        private void OnCheckIn(GameObject btn)
        {
            // Clicks are ignored once the reply handler has cleared the pending item.
            if (curDialyCheckItem != null)
            {
                OnDoCheck(curDialyCheckItem.gameObject);
            }
        }

        private void OnDoCheck(GameObject go)
        {
            // The clicked item becomes current so the CMD_61000 reply knows which item to mark as
            // checked.
            curDialyCheckItem = go.GetComponent<DialyCheckItem>();
            CCMD61000 cmd = new CCMD61000();
            cmd.id = curDialyCheckItem.dialyCheckVO.id;
            SendDataToServer(NetCommand.CMD_61000, cmd);
        }

        private void OnShowVIPWin(GameObject button)
        {
            HomeScene scene = (HomeScene)SceneManager.Instance.CurrentSence;
            scene.OnShowVIPWin();
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            String decr;
            switch (cmd)
            {
                case NetCommand.CMD_61000:
                    decr = LanguageManager.Instance.GetValueByKey("DILAY_CHECKIN_TIP");
                    decr = decr.Replace("%month%", DialyCheckManager.Instance.month.ToString());
                    decr = decr.Replace("%totalDay%", DialyCheckManager.Instance.totalDay.ToString());
                    labTip.text = decr;
                    // Marks the item sent in OnDoCheck as checked. It is cleared afterwards so
                    // that ShowButton switches to the checked-in state.
                    curDialyCheckItem.SetCheked();
                    if (data.gotGoodsDic.Values.Count > 0)
                    {
                        GetGoodsWin win = ShowWindow("GetGoodsWin").GetComponent<GetGoodsWin>();
                        win.SetData(data.gotGoodsDic);
                    }
                    curDialyCheckItem = null;
                    ShowButton();
                    break;

                // CMD_30000 only refreshes the button state, which depends on the VIP flag.
                case NetCommand.CMD_30000:
                    ShowButton();
                    break;
            }
        }

        public override void OnClose(GameObject button)
        {
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            ((HomeScene)SceneManager.Instance.CurrentSence).PlayPosition(false);
            base.OnClose(button);
        }
    }
}
