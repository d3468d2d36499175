/*
 * Checks the replies NetManager raises for commands sent to it, with the game started on a fresh
 * save and a role created through LocalManager. Send subscribes to OnReceiveServerData, sends, and
 * runs frames until a reply with the same command number arrives, so each test can read both the
 * reply and the managers' state afterwards. Bag flattens the backpack and worn goods into sorted
 * strings, so that state can be compared before and after a refused request or a restart. Drop
 * codes, shop buys, gold costs, and the persistence of name, bag and gold are covered.
 */
using System;
using System.Collections.Generic;
using Xunit;
using UnityEngine;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Shop;
using BrateLix.Scene.Shop.Vo;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.VO.Player;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.drop;

namespace BralaVio.Tests
{
    public class ServerTests
    {
        /// <summary>Starts the game on the save folder and creates a role.</summary>
        static void StartWithRole()
        {
            Game.Start();
            BaseRoleVo role = new BaseRoleVo();
            role.Name = "Tester";
            // The name "Tester" is what BagAndGoldSurviveARestart expects to read back after its
            // restart.
            LocalManager.Instance.CreateRole(role);
        }

        /// <summary>Sends a command through NetManager and returns its reply, raised on a later frame.</summary>
        static BaseCommand Send(ushort cmd, BaseCommand data)
        {
            BaseCommand reply = null;
            // Replies for other command numbers are ignored, and only the matching one is kept.
            Action<int, BaseCommand> onReply = (c, d) => { if (c == cmd) reply = d; };
            NetManager.Instance.OnReceiveServerData += onReply;
            NetManager.Instance.SendData(cmd, data);
            // Asserting null here pins down that SendData does not call the handler before it
            // returns.
            Assert.Null(reply);
            // Runs at most 100 frames, and if no reply comes, the NotNull check below fails.
            Engine.RunUntil(() => reply != null, 100);
            // The handler is removed before asserting, so a failure does not leave it attached to
            // the singleton for later tests.
            NetManager.Instance.OnReceiveServerData -= onReply;
            Assert.NotNull(reply);
            return reply;
        }

        static CCMD30005 Claim(int code)
        {
            CCMD30005 cmd = new CCMD30005();
            // The code travels as a string, with a price of "0".
            cmd.code = code.ToString();
            cmd.price = "0";
            return cmd;
        }

        static int Gold
        {
            get { return RoleManager.Instance.roleBaseInfo.gold; }
        }

        /// <summary>The bag and the worn goods as "id goods_id num bagID" lines.</summary>
        static List<string> Bag()
        {
            List<string> list = new List<string>();
            foreach (GoodsInfo g in GoodsListManage.Instance.BackPackGoodsList.Values) list.Add(g.id + " " + g.goods_id + " " + g.num + " " + g.bagID);
            foreach (GoodsInfo g in GoodsListManage.Instance.CurEquipGoodsList.Values) list.Add(g.id + " " + g.goods_id + " " + g.num + " " + g.bagID);
            // Sorting makes the list independent of dictionary order, so two snapshots compare by
            // content alone.
            list.Sort();
            return list;
        }

        [Fact]
        public void DropCodeGrantsExactlyItsItemsOnce()
        {
            StartWithRole();
            DropVO drop = DropUtils.GetDropVO(10002);
            // Items at indexes 1 and 2 of drop 10002 are chosen, and the code made below is bound
            // to exactly these two.
            List<ItemVO> items = new List<ItemVO> { drop.items[1], drop.items[2] };
            int code = LocalManager.Instance.MakeLocalDrop(drop.id, new List<int> { items[0].id, items[1].id });

            BaseCommand reply = Send(NetCommand.CMD_30005, Claim(code));
            List<string> got = new List<string>();
            foreach (GoodsInfo g in reply.gotGoodsDic.Values) got.Add(g.goods_id + "x" + g.num);
            got.Sort();
            List<string> expected = new List<string> { items[0].goods_id + "x" + items[0].num, items[1].goods_id + "x" + items[1].num };
            expected.Sort();
            Assert.Equal(expected, got);
            // The bag count equals the item's own count, so that goods id held none before the
            // claim.
            Assert.Equal(items[0].num, GoodsListManage.Instance.getOneTypeGoods(items[0].goods_id).num);

            List<string> bag = Bag();
            // Claiming the same code a second time yields an empty goods dictionary and leaves the
            // bag snapshot unchanged.
            Assert.Empty(Send(NetCommand.CMD_30005, Claim(code)).gotGoodsDic);
            Assert.Equal(bag, Bag());
        }

        [Fact]
        public void ShopBuysARowWithEnoughGoldAndRefusesWithout()
        {
            StartWithRole();
            // Picks the first row priced in gold that the current gold can pay. Find gives null
            // when there is none, which would fail on the next line.
            ShopGoodsVo row = ShopManager.Instance.shopGoodsList.Find(vo => vo.gold > 0 && vo.gold <= Gold);
            CCMD15019 buy = new CCMD15019();
            buy.type = row.type;
            buy.id = row.id;
            int gold = Gold;

            BaseCommand reply = Send(NetCommand.CMD_15019, buy);
            Assert.Equal(gold - row.gold, Gold);
            Assert.Equal(row.goods_id, Assert.Single(reply.gotGoodsDic.Values).goods_id);
            Assert.NotNull(GoodsListManage.Instance.getOneTypeGoods(row.goods_id));

            // Spends down to row.gold - 1. For example, with 800 gold left after a 200 row, the
            // cost is 800 - 200 + 1 = 601, which leaves 199.
            Assert.True(LocalManager.Instance.MakeLocalCost(Gold - row.gold + 1));
            List<string> bag = Bag();
            Assert.Empty(Send(NetCommand.CMD_15019, buy).gotGoodsDic);
            // The refused buy takes no gold.
            Assert.Equal(row.gold - 1, Gold);
            Assert.Equal(bag, Bag());
        }

        [Fact]
        public void LocalCostTakesGoldOnlyWhenThereIsEnough()
        {
            StartWithRole();
            int gold = Gold;
            Assert.True(LocalManager.Instance.MakeLocalCost(300));
            Assert.Equal(gold - 300, Gold);

            // A cost of Gold - 299 leaves exactly 299, so the next cost of 300 is short by one: it
            // returns false and leaves the gold at 299.
            Assert.True(LocalManager.Instance.MakeLocalCost(Gold - 299));
            Assert.False(LocalManager.Instance.MakeLocalCost(300));
            Assert.Equal(299, Gold);
        }

        [Fact]
        public void BagAndGoldSurviveARestart()
        {
            StartWithRole();
            string save = Application.persistentDataPath;
            DropVO drop = DropUtils.GetDropVO(10002);
            // Items 1 and 4 of drop 10002 are claimed, and together with anything worn, the
            // snapshot is expected to hold three lines.
            Send(NetCommand.CMD_30005, Claim(LocalManager.Instance.MakeLocalDrop(drop.id, new List<int> { drop.items[1].id, drop.items[4].id })));
            LocalManager.Instance.MakeLocalCost(123);
            CCMD30001 step = new CCMD30001();
            step.step = "5";
            Send(NetCommand.CMD_30001, step);
            int gold = Gold;
            List<string> bag = Bag();

            // Clearing the in-memory bag, worn goods and base info makes the checks below depend
            // only on what the restart reads back from the save.
            GoodsListManage.Instance.BackPackGoodsList.Clear();
            GoodsListManage.Instance.CurEquipGoodsList.Clear();
            RoleManager.Instance.setRoleBaseInfo(new PlayerBaseVo());
            Game.Start(save);
            Assert.Equal("Tester", RoleManager.Instance.roleBaseInfo.name);
            Assert.Equal(gold, Gold);
            Assert.Equal(bag, Bag());
            Assert.Equal(3, bag.Count);
        }
    }
}
