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
        const string TOP = "HomeInfoWindow/Anchor/TopRight/topbuttons/";
        const string JINXI = "DOverJinXi/Anchor/btnPay";

        /// <summary>A saved role past the tutorial battle, who bought the given gold shop rows, restarted at home.</summary>
        static void StartAtHome(params int[] shopRows)
        {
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
            string code = SceneManager.Instance.overDropList[0].code;
            SceneManager.Instance.CurrentSence.ShowWindow("DOverJinXi");
            Engine.RunFrames(5);
            Game.Click(JINXI);
            // 10002's first item is 2000 gold
            Assert.Equal(3000, Gold);
            Game.Click(JINXI);
            Assert.Equal(3000, Gold);
            Game.Click("GetGoodsWin/btnClose");
            Game.Click(JINXI);
            Game.Click("GetGoodsWin/btnClose");
            Assert.Equal(5000, Gold);

            // the last round costs 30 (10003): the store refuses and nothing comes
            Game.Click(JINXI);
            Assert.Contains(TalkingDataGA.events, e => e.StartsWith("chargeRequest") && e.Contains(" 2003 30 CNY"));
            Assert.Null(Game.Find("Loading"));
            Assert.Null(Game.Find("GetGoodsWin"));
            Assert.Equal(0, RoleManager.Instance.roleBaseInfo.cash);
            Store.isPaid = true;
            Game.Click(JINXI);
            Assert.Equal(100, RoleManager.Instance.roleBaseInfo.cash);
            Game.Click("GetGoodsWin/btnClose");
            Assert.Null(Game.Find("DOverJinXi"));
            Assert.Equal(NEW_STEP.NEW_STEP_SCENE_END, NewStepManager.Instance.newStepWindow.CurNewStepVO.key);

            // the first round's code is spent
            int gold = Gold;
            CCMD30005 again = new CCMD30005();
            again.code = code;
            again.price = "0";
            NetManager.Instance.SendData(NetCommand.CMD_30005, again);
            Engine.RunFrames(2);
            Assert.Equal(gold, Gold);
        }

        [Fact]
        public void TheCardPickedAtTheDungeonsEndShowsAndGivesItsItemThenTheCaptionFollows()
        {
            StartAtHome();
            Game.Click("HomeInfoWindow/HomeInfoWnd/Botton_Right/Map");
            Engine.RunUntil(() => Game.Find("Joystick") != null, 100);
            SceneManager.Instance.CurrentSence.OnFinishTask();
            Assert.True(Engine.RunUntil(() => Game.Find("DRemakeWindow/Anchor/btnClose") != null, 500));
            BaseCommand reply = null;
            NetManager.Instance.OnReceiveServerData += (cmd, data) => reply = cmd == NetCommand.CMD_30005 ? data : reply;
            // this seed takes the 30% branch: the prize is another card's item, and the picked card shows it
            Random.seed = 0;
            Game.Click("DRemakeWindow/Anchor/cards/card0");
            Transform card = Game.Find("DRemakeWindow/Anchor/cards/card0").transform;
            GoodsInfo prize = new List<GoodsInfo>(reply.gotGoodsDic.Values)[0];
            Assert.Equal(GoodsListManage.Instance.getBasicGood(prize.goods_id).goods_name + "x" + prize.num, card.Find("Label").GetComponent<UILabel>().text);
            Assert.True(card.Find("labGet").gameObject.activeSelf);
            Assert.Equal(prize.num, Count(prize.goods_id));

            // the other cards are priced
            reply = null;
            Game.Click("DRemakeWindow/Anchor/btnPay");
            Assert.Null(reply);
            Game.Click("DRemakeWindow/Anchor/btnClose");
            Assert.NotNull(Game.Find("TongGuanWindow"));
        }

        [Fact]
        public void TheActivityGiftsTrialWeaponIsClaimedIntoTheBagOnce()
        {
            StartAtHome();
            for (int i = 0; i < 2; i++)
            {
                Game.Click("HomeInfoWindow/HomeInfoWnd/Right/HuoDong");
                Engine.RunFrames(100);
                Game.Click("ShiYongLiBao/Anchor/btnPay");
                Assert.Null(Game.Find("ShiYongLiBao"));
            }
            Assert.Equal(1, Count(40100));
            Assert.NotNull(GoodsListManage.Instance.getOneTypeGoodsAndStar(40100, 5));
            // the trial weapon's offer now shows it owned
            Game.Click(TOP + "btnZJLiBao");
            Engine.RunFrames(30);
            Assert.NotNull(Game.Find("DOverZJ/Anchor/spOwned"));
            Assert.Null(Game.Find("DOverZJ/Anchor/btnPay"));
        }

        [Fact]
        public void TheWheelsFirstSpinIsFreeTheNextTakes300GoldAndBelowThatItRefuses()
        {
            // 500 gold left after buying 钢材
            StartAtHome(4);
            // seeds whose prizes are not gold
            Random.seed = 1;
            Game.Click(TOP + "btnRotary");
            Game.Click("DRotary/Anchor/btnPay");
            Assert.Equal(500, Gold);
            Assert.True(Engine.RunUntil(() => Game.Find("GetGoodsWin") != null, 300));
            Random.seed = 1;
            Game.Click("GetGoodsWin/btnClose");
            Assert.NotNull(Game.Find("DRotary/Anchor/btnPay/labCash"));
            Game.Click("DRotary/Anchor/btnPay");
            Assert.Equal(200, Gold);
            Assert.True(Engine.RunUntil(() => Game.Find("GetGoodsWin") != null, 300));
            Game.Click("GetGoodsWin/btnClose");

            Game.Click("DRotary/Anchor/btnPay");
            Assert.Equal(200, Gold);
            Assert.NotNull(Game.Find("ZuanShiLiBao"));
            Engine.RunFrames(300);
            Assert.Null(Game.Find("GetGoodsWin"));
        }
    }
}
