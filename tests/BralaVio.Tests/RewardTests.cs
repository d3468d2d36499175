/*
 * Tests for rewards: the fight-end bundles, the dungeon-end card pick, the trial weapon gift and
 * the wheel. StartAtHome makes a role, buys the given shop rows through CCMD15019 and restarts at
 * home on the same save. Outcomes are read from gold, cash, bag counts (Count), the windows shown
 * and the TalkingDataGA.events log. Store.isPaid decides whether a priced purchase succeeds, and
 * Random.seed fixes the random draws.
 */
using System.Collections.Generic;
using Xunit;
using UnityEngine;
using Billing;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.Scene.NewStep;

namespace BralaVio.Tests
{
    public class RewardTests
    {
        /// <summary>
        /// Path prefixes for the top-right buttons, the bundle pay button and the bullet label,
        /// whose text ends in "/" followed by the clip size.
        /// </summary>
        const string TOP = "HomeInfoWindow/Anchor/TopRight/topbuttons/";
        const string JINXI = "DOverJinXi/Anchor/btnPay";
        const string BULLETS = "Joystick/Right/clip/lblBulletNum";

        /// <summary>A saved role past the tutorial battle, who bought the given gold shop rows, restarted at home.</summary>
        static void StartAtHome(params int[] shopRows)
        {
            // Builds the same new role as the other test classes.
            Game.NewRole();
            string save = Application.persistentDataPath;
            foreach (int id in shopRows)
            {
                CCMD15019 buy = new CCMD15019();
                buy.type = 3;
                buy.id = id;
                NetManager.Instance.SendData(NetCommand.CMD_15019, buy);
            }
            Engine.RunFrames(2);
            Game.Start(save);
        }

        /// <summary>
        /// Sums num over every bag entry with this goods_id, because one id can take up several
        /// entries; returns 0 when none is held.
        /// </summary>
        static int Count(int goodsId)
        {
            int num = 0;
            foreach (GoodsInfo goods in GoodsListManage.Instance.BackPackGoodsList.Values)
            {
                if (goods.goods_id == goodsId) num += goods.num;
            }
            return num;
        }

        static int Gold
        {
            get { return RoleManager.Instance.roleBaseInfo.gold; }
        }

        [Fact]
        public void FreeBundlesAreGotOnceAndThePricedOneOnlyWhenTheStorePays()
        {
            StartAtHome();
            // the tutorial's end, as NewStepWindow brings it home
            LocalManager.Instance.MakeOverDrop();
            // Keeps the first round's code so it can be sent again at the end of the test.
            string code = SceneManager.Instance.overDropList[0].code;
            // Opens the bundle window directly, as the tutorial's end does.
            SceneManager.Instance.CurrentSence.ShowWindow("DOverJinXi");
            Engine.RunFrames(5);
            Game.Click(JINXI);
            // 10002's first item is 2000 gold
            Assert.Equal(3000, Gold);
            // A second click while GetGoodsWin is still open adds nothing; the next round pays
            // only after that window is closed, taking gold from 3000 to 5000.
            Game.Click(JINXI);
            Assert.Equal(3000, Gold);
            Game.Click("GetGoodsWin/btnClose");
            Game.Click(JINXI);
            Game.Click("GetGoodsWin/btnClose");
            Assert.Equal(5000, Gold);

            // the last round costs 30 (10003): the store refuses and nothing comes
            Game.Click(JINXI);
            // Only a charge request whose text contains " 2003 30 CNY" is accepted here.
            Assert.Contains(TalkingDataGA.events, e => e.StartsWith("chargeRequest") && e.Contains(" 2003 30 CNY"));
            Assert.Null(Game.Find("Loading"));
            Assert.Null(Game.Find("GetGoodsWin"));
            // The refused payment shows no loading or reward window and leaves cash at 0.
            Assert.Equal(0, RoleManager.Instance.roleBaseInfo.cash);
            Store.isPaid = true;
            Game.Click(JINXI);
            // The paid round gives 100 cash.
            Assert.Equal(100, RoleManager.Instance.roleBaseInfo.cash);
            Game.Click("GetGoodsWin/btnClose");
            Assert.Null(Game.Find("DOverJinXi"));
            // Closing the last reward closes the bundle window and moves to the tutorial's end
            // step.
            Assert.Equal(NEW_STEP.NEW_STEP_SCENE_END, NewStepManager.Instance.newStepWindow.CurNewStepVO.key);

            // the first round's code is spent
            int gold = Gold;
            CCMD30005 again = new CCMD30005();
            again.code = code;
            again.price = "0";
            NetManager.Instance.SendData(NetCommand.CMD_30005, again);
            Engine.RunFrames(2);
            // Replaying the spent code with price "0" leaves gold unchanged.
            Assert.Equal(gold, Gold);
        }

        [Fact]
        public void TheCardPickedAtTheDungeonsEndShowsAndGivesItsItemThenTheCaptionFollows()
        {
            StartAtHome();
            Game.Click("HomeInfoWindow/HomeInfoWnd/Botton_Right/Map");
            Engine.RunUntil(() => Game.Find("Joystick") != null, 100);
            // Finishing the task directly brings up the DRemakeWindow card pick without a fight.
            SceneManager.Instance.CurrentSence.OnFinishTask();
            Assert.True(Engine.RunUntil(() => Game.Find("DRemakeWindow/Anchor/btnClose") != null, 500));
            BaseCommand reply = null;
            // Keeps only CMD_30005 replies; any other command leaves reply as it was.
            NetManager.Instance.OnReceiveServerData += (cmd, data) => reply = cmd == NetCommand.CMD_30005 ? data : reply;
            // this seed takes the 30% branch: the prize is another card's item, and the picked card shows it
            Random.seed = 0;
            Game.Click("DRemakeWindow/Anchor/cards/card0");
            Transform card = Game.Find("DRemakeWindow/Anchor/cards/card0").transform;
            // Takes the first goods entry from the CMD_30005 reply as the prize; if no reply
            // arrived, reply is null and this throws.
            GoodsInfo prize = new List<GoodsInfo>(reply.gotGoodsDic.Values)[0];
            // The picked card shows the prize's goods name, an "x", then the count.
            Assert.Equal(GoodsListManage.Instance.getBasicGood(prize.goods_id).goods_name + "x" + prize.num, card.Find("Label").GetComponent<UILabel>().text);
            Assert.True(card.Find("labGet").gameObject.activeSelf);
            // The role held none of the prize before, so the bag count equals the prize count.
            Assert.Equal(prize.num, Count(prize.goods_id));

            // the other cards are priced
            reply = null;
            Game.Click("DRemakeWindow/Anchor/btnPay");
            // With the store unpaid, the pay button sends no CMD_30005.
            Assert.Null(reply);
            Game.Click("DRemakeWindow/Anchor/btnClose");
            Assert.NotNull(Game.Find("TongGuanWindow"));
        }

        [Fact]
        public void TheActivityGiftLendsItsWeaponForOneBattleAndItsOfferIsNotGrantedUnpaid()
        {
            StartAtHome();
            string save = Application.persistentDataPath;
            // Two rounds of the activity gift: each pay click closes ShiYongLiBao, and neither
            // round puts 40100 into the bag.
            for (int i = 0; i < 2; i++)
            {
                Game.Click("HomeInfoWindow/HomeInfoWnd/Right/HuoDong");
                Engine.RunFrames(100);
                Game.Click("ShiYongLiBao/Anchor/btnPay");
                Assert.Null(Game.Find("ShiYongLiBao"));
            }
            Assert.Equal(0, Count(40100));

            // the next battle: the trial gun, its timer and its three skills
            Game.Click("HomeInfoWindow/HomeInfoWnd/Botton_Right/Map");
            // The trial gun shows 300 as its clip size.
            Assert.EndsWith("/300", Game.Text(BULLETS));
            Assert.Equal("00:15", Game.Text("ControlPanelWindow/Anchor/btnTryWeapon/timer/labMessage"));
            Engine.RunFrames(60);
            Game.Click("NewStepWindow/clickArea");
            Engine.RunFrames(60);
            // The timer counts down from 00:15 and reads 00:13 after the frames run here.
            Assert.Equal("00:13", Game.Text("ControlPanelWindow/Anchor/btnTryWeapon/timer/labMessage"));
            // A third skill button (btnSkill2) means the trial gives three skills.
            Assert.NotNull(Game.Find("Joystick/Right/skills/btnSkill2"));

            // a trial skill fires once, then offers itself for sale
            Game.Click("Joystick/Right/skills/btnSkill0");
            // The first click fires the skill without opening BuySkillWindow; after 300 frames a
            // second click opens it.
            Assert.Null(Game.Find("BuySkillWindow"));
            Engine.RunFrames(300);
            Game.Click("Joystick/Right/skills/btnSkill0");
            Game.Click("BuySkillWindow/btnClose");

            // the store answers unpaid: nothing is granted
            Game.Click("ControlPanelWindow/Anchor/btnTryWeapon");
            Game.Click("BuyTryWeapon/Anchor/btnPay");
            Engine.RunFrames(5);
            // An unpaid purchase of the trial weapon leaves the bag without 40100.
            Assert.Equal(0, Count(40100));
            Game.Click("BuyTryWeapon/Anchor/btnClose");

            // at 00:00 the player's own gun is back, the skills go and the offer opens
            Assert.True(Engine.RunUntil(() => Game.Find("BuyTryWeapon") != null, 600));
            // When the trial ends the clip size is back to 150 and the trial skill buttons are
            // gone.
            Assert.EndsWith("/150", Game.Text(BULLETS));
            Assert.Null(Game.Find("Joystick/Right/skills/btnSkill0"));

            Game.Start(save);
            Assert.Equal(0, Count(40100));
            // After the restart the trial weapon is still not held, and GetTryWeapon returns null.
            Assert.Null(LocalManager.Instance.GetTryWeapon());
            Game.Click(TOP + "btnZJLiBao");
            Engine.RunFrames(30);
            // The DOverZJ offer still opens after the restart, showing its pay button.
            Assert.NotNull(Game.Find("DOverZJ/Anchor/btnPay"));
        }

        [Fact]
        public void ATrialWeaponBoughtDuringItsTrialIsKeptWhenTheTimeRunsOut()
        {
            StartAtHome();
            Game.Click("HomeInfoWindow/HomeInfoWnd/Right/HuoDong");
            Engine.RunFrames(100);
            Game.Click("ShiYongLiBao/Anchor/btnPay");
            Game.Click("HomeInfoWindow/HomeInfoWnd/Botton_Right/Map");
            Store.isPaid = true;
            Game.Click("ControlPanelWindow/Anchor/btnTryWeapon");
            // Paid during the trial: the trial button goes away and 40100 becomes the main weapon.
            Game.Click("BuyTryWeapon/Anchor/btnPay");
            Engine.RunFrames(5);
            Assert.Null(Game.Find("ControlPanelWindow/Anchor/btnTryWeapon"));
            Assert.Equal(40100, GoodsListManage.Instance.GetMainWeapon().goods_id);

            Engine.RunFrames(1000);
            // Over the next 1000 frames no purchase offer opens, the clip stays at 300 and no
            // trial weapon is recorded.
            Assert.Null(Game.Find("BuyTryWeapon"));
            Assert.EndsWith("/300", Game.Text(BULLETS));
            Assert.Null(LocalManager.Instance.GetTryWeapon());
        }

        [Fact]
        public void TheMonstersHeldByTheTrialSkillStepComeOnWhenItCloses()
        {
            StartAtHome();
            Game.Click("HomeInfoWindow/HomeInfoWnd/Right/HuoDong");
            Engine.RunFrames(100);
            Game.Click("ShiYongLiBao/Anchor/btnPay");
            Game.Click("HomeInfoWindow/HomeInfoWnd/Botton_Right/Map");
            Assert.True(Engine.RunUntil(() => Game.Find("NewStepWindow") != null, 100));
            // Closing the trial skill step releases the monsters.
            Game.Click("NewStepWindow/clickArea");

            Dictionary<Character, Vector3> at = new Dictionary<Character, Vector3>();
            foreach (Character monster in SceneManager.Instance.CurrentSence.MonsterDic.Values) at[monster] = monster.transform.position;
            // Records each monster's position and passes once any one of them has moved, within
            // 100 frames.
            Assert.True(Engine.RunUntil(() => new List<Character>(at.Keys).Exists(m => m.transform.position != at[m]), 100));
        }

        [Fact]
        public void TheWheelsFirstSpinIsFreeTheNextTakes300GoldAndBelowThatItRefuses()
        {
            // 500 gold left after buying 钢材
            StartAtHome(4);
            // seeds whose prizes are not gold
            Random.seed = 1;
            // The first spin is free: gold stays at 500.
            Game.Click(TOP + "btnRotary");
            Game.Click("DRotary/Anchor/btnPay");
            Assert.Equal(500, Gold);
            Assert.True(Engine.RunUntil(() => Game.Find("GetGoodsWin") != null, 300));
            // The seed is reset before the next spin so that its prize also comes from seed 1.
            Random.seed = 1;
            Game.Click("GetGoodsWin/btnClose");
            // From the second spin on, the pay button shows its cash price label.
            Assert.NotNull(Game.Find("DRotary/Anchor/btnPay/labCash"));
            Game.Click("DRotary/Anchor/btnPay");
            // The second spin costs 300: 500 → 200.
            Assert.Equal(200, Gold);
            Assert.True(Engine.RunUntil(() => Game.Find("GetGoodsWin") != null, 300));
            Game.Click("GetGoodsWin/btnClose");

            Game.Click("DRotary/Anchor/btnPay");
            // With 200 gold, below the 300 cost, the spin is refused: gold is unchanged,
            // ZuanShiLiBao opens, and no reward window appears within 300 frames.
            Assert.Equal(200, Gold);
            Assert.NotNull(Game.Find("ZuanShiLiBao"));
            Engine.RunFrames(300);
            Assert.Null(Game.Find("GetGoodsWin"));
        }
    }
}
