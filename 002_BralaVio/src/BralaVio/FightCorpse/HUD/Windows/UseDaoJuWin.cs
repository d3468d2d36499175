/*
 * Shows the name and owned count of the level-up goods and sends command 30014 on each click while
 * that goods is in the bag. Each 30014 reply refreshes the count and, if the role's level rose,
 * passes the old and new levels to the current scene. The server listener added in OnStart is
 * removed in OnClose.
 */
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 升级角色: uses the level-up item (NoticeManager.CheckPlayerLevelUpNotice) for a level, one at
    /// a time (30014). The home hears of each level gained.
    /// </summary>
    public class UseDaoJuWin : BaseWindow
    {
        /// <summary>
        /// 经验药剂
        /// </summary>
        private const int LEVEL_UP_GOODS_ID = 50098;

        public UILabel labName;
        public UILabel labNum;
        public GameObject btnUse;

        /// <summary>
        /// The level last reported; after a reply that raised the role from 5 to 6, the scene gets
        /// (5, 6) and this becomes 6.
        /// </summary>
        private int curPlayerLevel;

        public override void OnStart()
        {
            curPlayerLevel = RoleManager.Instance.roleBaseInfo.level;
            labName.text = GoodsListManage.Instance.getBasicGood(LEVEL_UP_GOODS_ID).goods_name;
            ShowNum();
            UIEventListener.Get(btnUse).onClick = OnUse;
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            base.OnStart();
        }

        private void ShowNum()
        {
            GoodsInfo goods = GoodsListManage.Instance.getOneTypeGoods(LEVEL_UP_GOODS_ID);
            labNum.text = (goods != null ? goods.num : 0).ToString();
        }

        private void OnUse(GameObject button)
        {
            // Only the goods' presence is checked here, not its num.
            if (GoodsListManage.Instance.getOneTypeGoods(LEVEL_UP_GOODS_ID) != null)
            {
                SendDataToServer(NetCommand.CMD_30014, new BaseCommand());
            }
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case NetCommand.CMD_30014:
                    ShowNum();
                    // Any 30014 reply is handled here, not only one to this window's own request.
                    if (curPlayerLevel < RoleManager.Instance.roleBaseInfo.level)
                    {
                        SceneManager.Instance.CurrentSence.OnPlayerLevelUp(curPlayerLevel, RoleManager.Instance.roleBaseInfo.level);
                        curPlayerLevel = RoleManager.Instance.roleBaseInfo.level;
                    }
                    break;
            }
        }

        public override void OnClose(GameObject button)
        {
            // Removing the listener matches its addition in OnStart, and the next line casts the
            // current scene to HomeScene.
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            ((HomeScene)SceneManager.Instance.CurrentSence).PlayPosition(false);
            base.OnClose(button);
        }
    }
}
