/*
 * Opens the shop window from the home HUD for a saved role restarted at home, then checks tab
 * contents, buying, trying a cloth on and closing. Rows are located as ShopItem components under
 * the list content because they all share one object name, so a plain path reaches only the first
 * row. Gold is checked both in RoleManager and in the title label.
 */
using System.Collections.Generic;
using Xunit;
using UnityEngine;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.HUD.Windows;

namespace BralaVio.Tests
{
    public class ShopTests
    {
        const string SHOP = "ShopWindow/Anchor/";

        /// <summary>
        /// A saved role (1000 gold) past the tutorial battle, restarted at home, opens the shop from
        /// the home HUD and closes the VIP offer that comes with it.
        /// </summary>
        static void OpenShop()
        {
            Game.NewRole();
            string save = Application.persistentDataPath;
            Engine.RunFrames(2);
            // Restarting on the same folder brings the role to the home HUD, where the Shop button
            // is.
            Game.Start(save);
            Game.Click("HomeInfoWindow/HomeInfoWnd/Left/Shop");
            // Thirty frames let the shop, and the VIP window that opens with it, appear before
            // that window is closed.
            Engine.RunFrames(30);
            Game.Click("VIPWindow/btnClose");
        }

        static List<int> Listed()
        {
            List<int> ids = new List<int>();
            // Order follows GetComponentsInChildren, and the assertions below compare goods ids in
            // that listed order.
            foreach (ShopItem item in Game.Find(SHOP + "List/listContent").GetComponentsInChildren<ShopItem>()) ids.Add(item.shopGoodsVO.goods_id);
            return ids;
        }

        /// <summary>Clicks a part of the listed row that sells goodsId (the rows share one name).</summary>
        static void ClickRow(int goodsId, string part)
        {
            foreach (ShopItem item in Game.Find(SHOP + "List/listContent").GetComponentsInChildren<ShopItem>())
            {
                if (item.shopGoodsVO.goods_id != goodsId) continue;
                (part == null ? item.transform : item.transform.Find(part)).gameObject.SendMessage("OnClick");
                Engine.RunFrames(5);
                return;
            }
            // Reached only when no listed row sells goodsId.
            Assert.Fail("no row " + goodsId);
        }

        static int InBag(int goodsId)
        {
            GoodsInfo goods = GoodsListManage.Instance.getOneTypeGoods(goodsId);
            // Goods not in the bag count as 0.
            return goods == null ? 0 : goods.num;
        }

        [Fact]
        public void TabsListTheirRowsAndABuyTakesThePriceOnlyWhenThereIsEnough()
        {
            OpenShop();
            // The first tab lists these five goods ids. The path without an index reaches the
            // first row, 50095, priced at 200.
            Assert.Equal(new List<int> { 50095, 50096, 50097, 50201, 60003 }, Listed());
            Assert.Equal("生命药水", Game.Text(SHOP + "List/listContent/ShopItem/labName"));
            Assert.Equal("200", Game.Text(SHOP + "List/listContent/ShopItem/labPrice"));
            Game.Click(SHOP + "List/tabs/btn2");
            Assert.Equal(new List<int> { 41001, 42001 }, Listed());
            Assert.Equal("300", Game.Text(SHOP + "List/listContent/ShopItem/labPrice"));
            // the hidden 40100 is left out
            Game.Click(SHOP + "List/tabs/btn3");
            // The third tab mixes rows from the other tabs, in this order.
            Assert.Equal(new List<int> { 60002, 50098, 41002, 50095, 50096, 50097, 50201, 60003 }, Listed());

            Game.Click(SHOP + "List/tabs/btn1");
            ClickRow(50095, "btnBuy");
            // Buying 50095 takes 200 of the 1000 gold, leaving 800, and the row stays listed.
            Assert.Equal(1, InBag(50095));
            Assert.Equal("800", Game.Text("ShopWindow/TitleInfo/Gold/labValue"));
            Assert.Equal(5, Listed().Count);

            ClickRow(60003, "btnBuy");
            // At 800 gold the 60003 buy is refused: nothing reaches the bag, and neither the gold
            // nor its label changes.
            Assert.Equal(0, InBag(60003));
            Assert.Equal(800, RoleManager.Instance.roleBaseInfo.gold);
            Assert.Equal("800", Game.Text("ShopWindow/TitleInfo/Gold/labValue"));

            // recharge is refused by the store
            Game.Click(SHOP + "btnCash");
            // The cash value stays at 0 after the button.
            Assert.Equal("0", Game.Text("ShopWindow/TitleInfo/Cash/labValue"));
        }

        [Fact]
        public void ATriedClothShowsUntilTheShopCloses()
        {
            OpenShop();
            // The current cloth is kept, so the test can check that closing restores it.
            int cloth = RoleManager.Instance.roleBaseInfo.Cloth;
            ClickRow(60003, "btnTry");
            Assert.Equal(60003, RoleManager.Instance.roleBaseInfo.Cloth);
            // The player preview shows the tried cloth's icon texture.
            Assert.EndsWith("icon_60003", Game.Find(SHOP + "PlayerMsg/cloth").GetComponent<UITexture>().mainTexture.name);

            ClickRow(60003, null);
            Assert.Equal("黑色风衣", Game.Text("GoodsTips/labName"));
            Game.Click("GoodsTips/btnClose");
            Assert.Null(Game.Find("GoodsTips"));

            Game.Click(SHOP + "btnClose");
            Assert.Null(Game.Find("ShopWindow"));
            // Closing the shop puts back the cloth worn before the try.
            Assert.Equal(cloth, RoleManager.Instance.roleBaseInfo.Cloth);
        }
    }
}
