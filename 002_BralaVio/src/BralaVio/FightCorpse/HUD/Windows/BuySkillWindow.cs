/*
 * Sells the skill in skillVo. OnStart reads the skill pack from the drop table, fills the icon and
 * text, and subscribes to server replies. A buy with a price above zero goes through the store's
 * payment check; otherwise it goes straight to SubmitHandler. SubmitHandler sends command 30005
 * with the locally made drop code and the one skill id. The 30005 reply runs OnOKEvent and closes
 * the window, and OnClose removes the server subscription.
 */
using System.Collections.Generic;
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.VO.Skill;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.drop;
using SDK.UMeng;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 购买技能: buys the skill being tried. The skill pack (drop SKILL_DROP_ID) gives the text,
    /// price and pay id, and its claim carries the skill. OnOKEvent runs once it is bought.
    /// </summary>
    public class BuySkillWindow : BaseWindow
    {
        /// <summary>
        /// 技能礼包
        /// </summary>
        private const int SKILL_DROP_ID = 10020;

        public UITexture icon;
        public UILabel labMsg;
        public UILabel labPrice;
        public GameObject btnBuy;

        /// <summary>
        /// Must be set before OnStart runs, because OnStart reads its icon at once.
        /// </summary>
        [HideInInspector]
        public SkillVo skillVo;

        private DropVO skillDrop;

        public override void OnStart()
        {
            skillDrop = DropManager.Instance.GetDropVOById(SKILL_DROP_ID);
            icon.mainTexture = ResourcesManager.Instance.LoadSkillIcon(skillVo.icon);
            labMsg.text = skillDrop.msg1;
            labPrice.text = skillDrop.msg2;
            UIEventListener.Get(btnBuy).onClick = OnBuySkill;
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            base.OnStart();
        }

        private void OnBuySkill(GameObject button)
        {
            if (skillDrop.price > 0)
            {
                AnalysisManager.Instance.Pay(skillDrop.price);
                SceneManager.Instance.CurrentSence.PayMentCheck(skillDrop.payid, SubmitHandler);
            }
            else
            {
                SubmitHandler();
            }
        }

        private void SubmitHandler()
        {
            CCMD30005 cmd = new CCMD30005();
            // The drop is made locally with an empty item id list, and its result, turned into
            // text, becomes the claim code sent to the server.
            cmd.code = LocalManager.Instance.MakeLocalDrop(SKILL_DROP_ID, new List<int>()).ToString();
            cmd.price = skillDrop.price.ToString();
            cmd.skillIdList = new List<int>();
            cmd.skillIdList.Add(skillVo.skill_id);
            SendDataToServer(30005, cmd);
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 30005:
                    if (OnOKEvent != null)
                    {
                        OnOKEvent();
                    }
                    // A skill bought reports only through OnOKEvent.
                    OnCloseEvent = null;
                    Close();
                    break;
            }
        }

        public override void OnClose(GameObject button)
        {
            // NetManager is a shared instance, so without this removal the handler would stay
            // registered after close, and a later 30005 reply would run it again.
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            base.OnClose(button);
        }
    }
}
