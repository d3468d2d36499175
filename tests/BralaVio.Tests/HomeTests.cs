/*
 * Tests for the home scene: the role's info, the button that opens each window, the task notice
 * dot, level-based unlocks, switching to an unbought role, and the starter pack. StartAtHome makes
 * a new role, claims a number of local drop codes through CCMD30005, then restarts on the same
 * save so that home loads with those items. Level-ups go through UseLevelUpItems and the
 * UseDaoJuWin window. Purchases fail while Store.isPaid is false and succeed once a test sets it
 * to true.
 */
using System.Collections.Generic;
using Xunit;
using UnityEngine;
using Billing;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.drop;

namespace BralaVio.Tests
{
    public class HomeTests
    {
        /// <summary>
        /// Prefix for the HomeInfoWnd subtree, where the map, role, upgrade and gift buttons live.
        /// </summary>
        const string WND = "HomeInfoWindow/HomeInfoWnd/";
        /// <summary>
        /// Prefix for the Anchor subtree, where the chat, mail, shop and top-right buttons live.
        /// </summary>
        const string HIW = "HomeInfoWindow/Anchor/";

        /// <summary>
        /// A saved career-1 role past the tutorial battle, holding 3 level-up items for each
        /// 至尊礼包 claimed, restarted into the home scene.
        /// </summary>
        static void StartAtHome(int packs)
        {
            Game.NewRole();
            string save = Application.persistentDataPath;
            // Drop 3 must contain an item with goods_id 50098; otherwise Find returns null and
            // reading .id throws.
            DropVO drop = DropUtils.GetDropVO(3);
            for (int i = 0; i < packs; i++)
            {
                CCMD30005 claim = new CCMD30005();
                // Each claim code is made for drop 3 and limited to the 50098 entry; the ToString
                // of the made drop is used as the code.
                claim.code = LocalManager.Instance.MakeLocalDrop(drop.id, new List<int> { drop.items.Find(v => v.goods_id == 50098).id }).ToString();
                claim.price = "0";
                NetManager.Instance.SendData(NetCommand.CMD_30005, claim);
            }
            // The claims get two frames to be handled before the restart reloads the save.
            Engine.RunFrames(2);
            Game.Start(save);
        }

        static bool Shown(string path)
        {
            // True only for an object that exists and is active in the hierarchy, because
            // Game.Find returns null for an inactive child.
            return Game.Find(path) != null;
        }

        static void UseLevelUpItems(int count)
        {
            // Opens UseDaoJuWin from the upgrade button, presses use count times, then closes it.
            Game.Click(WND + "Bottom/btnUpgrade");
            for (int i = 0; i < count; i++) Game.Click("UseDaoJuWin/btnUse");
            Game.Click("UseDaoJuWin/btnClose");
        }

        [Fact]
        public void HomeShowsTheRoleAndEachButtonOpensItsWindow()
        {
            StartAtHome(0);
            Assert.Equal("Tester", Game.Text("MainInfoWindow/Top/labName"));
            Assert.Equal("Lv.1", Game.Text("MainInfoWindow/Top/labLevel"));
            // A new role starts at level 1 with 1000 gold.
            Assert.Equal("1000", Game.Text("MainInfoWindow/Top/labGold"));
            // Each row pairs a button path with the name of the window that button must open.
            string[,] buttons = {
                { HIW + "Chat/btnChat", "ChatWindow" }, { HIW + "Right/btnMail", "MailWindow" }, { HIW + "Right/btnTask", "TaskWindow" },
                { HIW + "Left/btnAdvice", "AdviceWind" }, { HIW + "Left/btnRank", "FightRankWindow" },
                { HIW + "Left/btnVIP", "VIPWindow" }, { WND + "Bottom_Left/Friend", "FriendWindow" },
                { WND + "Botton_Right/Skill", "SkillWindow" }, { WND + "Botton_Right/Weapon", "StrenWindow" },
                { WND + "Botton_Right/Challenge", "ChallengeWindow" }, { WND + "Left/Avatar", "AvatarWindow" },
                { WND + "Bottom/btnUpgrade", "UseDaoJuWin" }, { WND + "Bottom_Left/Dialy", "DialyCheckWindow" },
                { HIW + "TopRight/topbuttons/btnRotary", "DRotary" },
                { HIW + "TopRight/topbuttons/btnZJLiBao", "DOverZJ" }, { "shubao01", "BagWindow" },
                { HIW + "Right/btnShop", "ShopWindow" }, { HIW + "btnSetting", "SettingWindow" }, { WND + "Right/XinShou", "XinShowLiBao" },
                { WND + "Right/TongGuan", "TongGuanLiBao" }, { WND + "Right/ZhanDui", "ZhanDuiLiBao" },
                { WND + "Right/ZhiZun", "ZhiZunLiBao" }, { WND + "Right/ZuanShi", "ZuanShiLiBao" } };
            for (int i = 0; i < buttons.GetLength(0); i++)
            {
                Game.Click(buttons[i, 0]);
                // The window name is passed as the failure message, so a failing row reports which
                // window did not open.
                Assert.True(Shown(buttons[i, 1]), buttons[i, 1]);
                // Closes the window through its BaseWindow rather than a click, then waits 5
                // frames for it to disappear.
                Game.Find(buttons[i, 1]).GetComponent<BaseWindow>().Close();
                Engine.RunFrames(5);
                Assert.False(Shown(buttons[i, 1]));
                // the home HUD is back with its role arrows
                Assert.True(Shown(WND + "Bottom/btnNext"), buttons[i, 1]);
            }
            // a prop whose feature is locked opens nothing
            Game.Click("qiangba");
            // At level 1, clicking qiangba leaves SkillWindow closed; the unlock test shows it
            // opening once level 2 is reached.
            Assert.False(Shown("SkillWindow"));
        }

        [Fact]
        public void FinishedTaskLightsTheTaskDotAndClaimingItClearsIt()
        {
            // Two packs give 6 level-up items, enough for the 4 uses below.
            StartAtHome(2);
            Assert.False(Shown(WND + "Bottom_Left/Task/notice"));
            // level 5 finishes the achievement 新兵入伍
            UseLevelUpItems(4);
            Assert.True(Shown(WND + "Bottom_Left/Task/notice"));

            // Game.Click skips anything the UI camera cannot see, so the task button is clicked
            // only after LockHomeWindow has gone.
            Assert.True(Engine.RunUntil(() => !Shown("LockHomeWindow"), 2000));
            Game.Click(WND + "Bottom_Left/Task");
            Game.Click("TaskWindow/Anchor/List/tabs/btnChengJiu");
            Game.Click("TaskWindow/Anchor/List/listView/listContent/TaskItem/btnViewInfo");
            Game.Click("TaskWindow/Anchor/btnClose");
            // Claiming the achievement's reward sets cash to 30 and turns off the notice dot.
            Assert.Equal(30, RoleManager.Instance.roleBaseInfo.cash);
            Assert.False(Shown(WND + "Bottom_Left/Task/notice"));
        }

        [Fact]
        public void ReachingAnUnlockLevelPlaysTheUnlockThenFreesTheHome()
        {
            StartAtHome(1);
            HomeScene home = (HomeScene)SceneManager.Instance.CurrentSence;
            // Before level 2 the weapon tile shows its unlock caption, and the friend button's
            // collider is off.
            Assert.Equal("2级开启", home.titleList["HOME_TILE_WEAPON_PART"].txtTitle.text);
            Assert.False(Game.Find(HIW + "Right/btnFriend").GetComponent<BoxCollider>().enabled);
            // The upgrade notice is lit because a level-up item is in the bag.
            Assert.True(Shown(WND + "Bottom/btnUpgrade/notice"));

            UseLevelUpItems(1);
            Assert.Equal("Lv.2", Game.Text("MainInfoWindow/Top/labLevel"));
            // Reaching level 2 brings up LockHomeWindow; the unlocks are checked only once it has
            // gone.
            Assert.True(Shown("LockHomeWindow"));
            Assert.True(Engine.RunUntil(() => !Shown("LockHomeWindow"), 1000));
            Assert.Equal("武器改装", home.titleList["HOME_TILE_WEAPON_PART"].txtTitle.text);
            Assert.Equal("技能", home.titleList["HOME_TILE_SKILL"].txtTitle.text);
            Assert.Equal("3级开启", home.titleList["HOME_TILE_EQUIP_POLISH"].txtTitle.text);
            Assert.True(Game.Find(HIW + "Right/btnFriend").GetComponent<BoxCollider>().enabled);
            // The friend button is now enabled while the arena button stays locked, so unlocks
            // depend on the level reached.
            Assert.False(Game.Find(HIW + "Right/btnArena").GetComponent<BoxCollider>().enabled);
            Game.Click("qiangba");
            Assert.True(Shown("SkillWindow"));
        }

        [Fact]
        public void SwitchingToARoleNotBoughtLeavesTheRole()
        {
            StartAtHome(0);
            // The next role has not been bought, so btnBuy appears in place of btnEquip.
            Game.Click(WND + "Bottom/btnNext");
            Assert.False(Shown(WND + "Bottom/btnEquip"));
            Assert.True(Shown(WND + "Bottom/btnBuy"));
            // its map asks for the purchase first
            Game.Click(WND + "Botton_Right/Map");
            Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
            Assert.Contains("event showshop", Umeng.Analytics.events);
            // With the store unpaid the purchase fails: the window stays open, role 2 is not
            // recorded as bought and the career is still 1.
            Game.Click("BuyRoleWindow/btnBuy");
            Assert.True(Shown("BuyRoleWindow"));
            Assert.False(GamePrefsManager.Instance.isBuyRole(2));
            Assert.Equal(1, RoleManager.Instance.roleBaseInfo.career);
            Assert.True(Shown(WND + "Bottom/btnBuy"));

            // once bought it can be chosen
            Store.isPaid = true;
            // With Store.isPaid true the same click completes the purchase and closes the window.
            Game.Click("BuyRoleWindow/btnBuy");
            Assert.False(Shown("BuyRoleWindow"));
            Game.Click(WND + "Bottom/btnEquip");
            // Equipping the bought role switches the career to 2.
            Assert.Equal(2, RoleManager.Instance.roleBaseInfo.career);
            Assert.True(Shown(WND + "Bottom/btnUpgrade"));
        }

        [Fact]
        public void BoughtStarterPackTakesItsButtonAwayForGood()
        {
            StartAtHome(0);
            Game.Click(WND + "Right/XinShou");
            Game.Click("XinShowLiBao/Anchor/btnGet");
            // An unpaid purchase leaves the starter pack button in place.
            Assert.True(Shown(WND + "Right/XinShou"));
            Store.isPaid = true;
            Game.Click("XinShowLiBao/Anchor/btnGet");
            Assert.False(Shown(WND + "Right/XinShou"));
            // Once XinShou is gone, the TongGuan button sits at x = -170.
            Assert.Equal(-170, Game.Find(WND + "Right/TongGuan").transform.localPosition.x);
            Game.Start(Application.persistentDataPath);
            // The bought state is saved, so the button is still hidden after restarting on the
            // same folder.
            Assert.False(Shown(WND + "Right/XinShou"));
        }
    }
}
