/*
 * Xunit tests that play the bag screen through the game's own widgets. StartAtHome makes a fresh
 * role, sends the pack claim command the given number of times, runs frames, restarts the game
 * from its data path and opens the bag. Each test then clicks, drags and reads labels by their
 * path under BagWindow. Drag reports where the page strip settles, and the decompose test restarts
 * once more to check that its result was saved.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using UnityEngine;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene.BackPack;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.Tests
{
    public class BagTests
    {
        const string BOX = "BagWindow/bag/box/";

        /// <summary>
        /// A career-1 role at home that claimed the 战队礼包 (42001★1, 42002★1, 50203×5) packs times.
        /// </summary>
        static void StartAtHome(int packs)
        {
            Game.NewRole();
            string save = Application.persistentDataPath;
            for (int i = 0; i < packs; i++)
            {
                CCMD30005 claim = new CCMD30005();
                claim.code = LocalManager.Instance.MakeLocalDrop(7, new List<int> { 71, 72, 73 }).ToString();
                NetManager.Instance.SendData(NetCommand.CMD_30005, claim);
            }
            Engine.RunFrames(2);
            // The game restarts only after the claims and two frames, and the tests below expect
            // the bag it loads to already hold the packs' goods.
            Game.Start(save);
            Game.Click("shubao01");
        }

        /// <summary>Drags a cell sideways and says where the pages settle.</summary>
        static float Drag(string cell, float dx)
        {
            GameObject go = Game.Find(BOX + cell);
            UICamera.Press(go, true);
            UICamera.Drag(go, new Vector2(dx, 0));
            UICamera.Press(go, false);
            Engine.RunFrames(300);
            // The strip's x is 0 on the first page and drops by 530 per page, as the assertions
            // below expect: -530 on the second page, -1060 on the third.
            return Game.Find("BagWindow/bag/box").transform.localPosition.x;
        }

        [Fact]
        public void BagShowsItsGoodsPageByPageAndAClickSelectsOne()
        {
            // 22 pieces of armour, then one stack of 55 精密零件 third
            StartAtHome(11);
            // Eleven packs give 11 × 2 = 22 armour pieces, one per cell with a star row, and 11 ×
            // 5 = 55 of 50203 in a single stack at cell 2, which has no stars.
            Assert.Equal("55", Game.Text(BOX + "2/LabName"));
            Assert.NotNull(Game.Find(BOX + "0/star/star1"));
            Assert.Null(Game.Find(BOX + "2/star"));

            // a drag of more than 100 turns one page, every time
            Assert.Equal(-530f, Drag("3", -150));
            Assert.Equal(Game.Find("BagWindow/bag/ltBall2").transform.position, Game.Find("BagWindow/bag/bigBall").transform.position);
            // A drag of 50 is under the 100 threshold, so the strip stays on page two at -530.
            Assert.Equal(-530f, Drag("22", -50));
            Assert.Equal(-1060f, Drag("22", -150));
            // From the last page, a further left drag stays at -1060, while a right drag of 150
            // goes back one page.
            Assert.Equal(-1060f, Drag("45", -150));
            Assert.Equal(-530f, Drag("45", 150));

            Game.Click(BOX + "22");
            Assert.Equal("战术头盔", Game.Text("BagWindow/info/labName"));
            Assert.Equal("精良", Game.Text("BagWindow/info/labQuality"));
            // an empty cell selects nothing
            Game.Click(BOX + "23");
            Assert.Equal("战术头盔", Game.Text("BagWindow/info/labName"));
        }

        [Fact]
        public void DecomposeTakesTheSelectedArmourApartIntoItsRowsMaterials()
        {
            // One pack puts armour at cells 0 and 1 and the five 50203 at cell 2, and only the
            // armour offers btnDeCompose.
            StartAtHome(1);
            string save = Application.persistentDataPath;
            Game.Click(BOX + "1");
            Assert.NotNull(Game.Find("BagWindow/info/btnDeCompose"));
            Game.Click(BOX + "2");
            Assert.Equal("精密零件", Game.Text("BagWindow/info/labName"));
            Assert.Null(Game.Find("BagWindow/info/btnDeCompose"));

            // 战术头盔 (color 3) at one star: "3_1"
            Game.Click(BOX + "1");
            // The label is kept so that, after decomposing, the test can see that cell 1 now holds
            // another item.
            UILabel id = Game.Find(BOX + "1").transform.Find("labID").GetComponent<UILabel>();
            string helmet = id.text;
            Game.Click("BagWindow/info/btnDeCompose");
            string list = "DeComposeMaterialWindow/Anchor/SelGoodsContent/list/";
            Assert.Equal("3", Game.Text(list + "50201/labCount"));
            Assert.Equal("1", Game.Text(list + "50202/labCount"));
            Assert.Equal("1", Game.Text(list + "50203/labCount"));
            Game.Click(list + "50203");
            Assert.Equal("精密零件", Game.Text("GoodsTips/labName"));
            Game.Click("GoodsTips/btnClose");
            Assert.Null(GoodsListManage.Instance.getOneTypeGoods(42002));
            Assert.NotEqual(helmet, id.text);
            Assert.Null(Game.Find("BagWindow/info/btnDeCompose"));
            Game.Click("DeComposeMaterialWindow/Anchor/SelGoodsContent/btnOK");
            Assert.Null(Game.Find("DeComposeMaterialWindow"));

            Game.Start(save);
            Assert.Null(GoodsListManage.Instance.getOneTypeGoods(42002));
            Assert.NotNull(GoodsListManage.Instance.getOneTypeGoods(42001));
            // After the restart, 50203 counts 5 from the pack plus 1 from decomposing, giving 6,
            // so the materials were saved.
            Assert.Equal(new[] { 3, 1, 6 }, new[] { 50201, 50202, 50203 }.Select(id => GoodsListManage.Instance.getOneTypeGoods(id).num).ToArray());
        }

        [Fact]
        public void EquipmentLookupsAndStatsReadTheShippedTables()
        {
            StartAtHome(1);
            EquipManager equip = EquipManager.Instance;
            EquipVO gun = equip.GetMainWeapon();
            Assert.Equal(new[] { 40001, 1, 101, 1, 40, 100, 300, 10, 800, 30 },
                new[] { gun.basicId, gun.type, gun.subtype, gun.star, gun.attack, gun.hit, gun.crit, gun.att_distan, gun.weapon_speed, gun.bullet_num });
            Assert.Equal(10001, Type2SkillIdManager.Instance.GetSkillIdByType(gun.subtype));
            Assert.Equal("Rifle", Type2SkillIdManager.Instance.GetControllerByType(gun.subtype));
            // 800 gives "8" and 150 gives "1.5%": both fit a division by 100, with the flag adding
            // the percent sign.
            Assert.Equal("8", EquipUtils.MakeEquipPropertyValue(gun.weapon_speed, false));
            Assert.Equal("1.5%", EquipUtils.MakeEquipPropertyValue(150, true));

            // stats grow evenly from one star to five, and stay within them
            EquipVO three = EquipUtils.CalculateEquipProperties(40001, 3);
            // Star 3 sits halfway from star 1 to star 5: attack 40 + 40 × 2/4 = 60, hit 100 + 200
            // × 2/4 = 200, crit 300 + 500 × 2/4 = 550.
            Assert.Equal(new[] { 3, 60, 200, 550 }, new[] { three.star, three.attack, three.hit, three.crit });
            // Star 9 is asked for, but star 5 comes back with star 5's stats.
            EquipVO top = EquipUtils.CalculateEquipProperties(40001, 9);
            Assert.Equal(new[] { 5, 80, 300, 800 }, new[] { top.star, top.attack, top.hit, top.crit });

            EquipVO helmet = equip.GetEquipById(GoodsListManage.Instance.getOneTypeGoods(42002).id);
            Assert.Equal("战术头盔", helmet.name);
            Assert.True(helmet.isEquip() && !helmet.isWeapon());
            Assert.Null(equip.GetEquipById(999));

            // the battle items in order, with what the bag holds of them
            List<EquipVO> items = equip.GetFightDaoJu();
            Assert.Equal(new[] { 50095, 50096, 50097 }, items.ConvertAll(i => i.basicId).ToArray());
            // The pack holds none of the first battle item, so its count is 0.
            Assert.Equal(0, items[0].num);
            Assert.Equal(60, items[2].energy);

            Assert.Equal("普通", equip.GetQualityName(0));
            Assert.Equal("精良", equip.GetQualityName(3));
            Assert.Equal("传说", equip.GetQualityName(7));
            // The unload cost is 800 at 4 and 0 at 6, and GetLevelVO gives null for a level or
            // subtype that has no row.
            Assert.Equal(800, equip.GetWeaponUnloadCost(4));
            Assert.Equal(0, equip.GetWeaponUnloadCost(6));
            Assert.Equal(3, equip.GetLevelVO(101, 3).id);
            Assert.Null(equip.GetLevelVO(101, 11));
            Assert.Null(equip.GetLevelVO(20, 1));
        }
    }
}
