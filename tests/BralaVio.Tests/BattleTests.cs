/*
 * Tests that play the first dungeon (101) through the Game helper and Engine frame stepping:
 * walking, shot damage, potions, dying, the exit window, a restart after leaving, and clearing the
 * map. EnterDungeon gives each test the same starting state: a new role, two CCMD15019 purchases,
 * a restart on the same save folder, then a click on the home map button. Each test acts through
 * UI paths or scene objects, then checks scene state, HUD labels, Time.timeScale or the
 * Umeng.Analytics.events log. Waits use Engine.RunUntil with a frame limit, and asserting its
 * result turns a timeout into a test failure.
 */
using System.Collections.Generic;
using Xunit;
using UnityEngine;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Map;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.Player;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Global;
using BralaVio.FightCorpse.Scene;

namespace BralaVio.Tests
{
    public class BattleTests
    {
        /// <summary>
        /// A button path prefix; the tests add a slot index ("0" or "1") to reach an item button,
        /// and "/labNum" to reach its count label.
        /// </summary>
        const string DAOJU = "Joystick/Right/daoJuContent/btnDaoJu";

        /// <summary>
        /// A role past the tutorial battle, who bought a 生命药水 and a 体力药水, enters the first
        /// dungeon (101) from home.
        /// </summary>
        static NGameSence EnterDungeon()
        {
            Game.NewRole();
            // Taken after NewRole has made a fresh save folder, so that the restart below reloads
            // this same folder together with the purchases.
            string save = Application.persistentDataPath;
            // Two purchases, ids 1 and 2, both sent before the restart so they end up in the save
            // that Game.Start reloads.
            for (int id = 1; id <= 2; id++)
            {
                CCMD15019 buy = new CCMD15019();
                buy.type = 3;
                buy.id = id;
                NetManager.Instance.SendData(NetCommand.CMD_15019, buy);
            }
            // Restarts on the same save, so the role is loaded at home with both items in its bag.
            Game.Start(save);
            Game.Click("HomeInfoWindow/HomeInfoWnd/Botton_Right/Map");
            // Assumes the map click has already switched to an NGameSence; if another scene is
            // current, this cast throws.
            return (NGameSence)SceneManager.Instance.CurrentSence;
        }

        /// <summary>
        /// Presses the move area, drags it dy on the y axis, holds that drag while frames run, then
        /// releases. A positive dy walks the player toward +z.
        /// </summary>
        static void HoldStick(int dy, int frames)
        {
            GameObject area = Game.Find("Joystick/moveAera");
            UICamera.Press(area, true);
            UICamera.Drag(area, new Vector2(0, dy));
            Engine.RunFrames(frames);
            UICamera.Press(area, false);
        }

        /// <summary>Each hit text over c is the rules' damage, or other worth otherDamage; together they make lost.</summary>
        static void AssertHits(Character c, int lost, int damage, string other, int otherDamage)
        {
            // Each "-damage" text adds damage and each other text adds otherDamage. For example,
            // with damage 30, otherDamage 45 and texts "-30", "-30" and the other, the sum is 105,
            // which must equal lost.
            int sum = 0;
            // The HUD is found by the name "HUDText_" plus the character's Id; if no such object
            // exists, GetComponent is called on null and throws.
            foreach (HUDText.Entry e in GameObject.Find("HUDText_" + c.Id).GetComponent<HUDText>().entries)
            {
                // Any entry that is neither of the two expected texts fails the test here.
                Assert.Contains(e.text, new[] { "-" + damage, other });
                sum += e.text == other ? otherDamage : damage;
            }
            Assert.Equal(lost, sum);
        }

        [Fact]
        public void TheFirstDungeonSpawnsItsMonstersAndTheHeldStickWalksThePlayer()
        {
            NGameSence scene = EnterDungeon();
            List<int> mids = new List<int>();
            // Reads mid in MonsterDic.Values order; the list comparison below depends on that
            // order as well as on the counts.
            foreach (Character monster in scene.MonsterDic.Values) mids.Add(((MonsterVo)monster.DataVo).mid);
            // Three monsters with mid 101 followed by one with mid 102.
            Assert.Equal(new List<int> { 101, 101, 101, 102 }, mids);

            // 5 a second up the stick (+z), however far past its rim it is dragged, even when the
            // gun began firing standing; still once let go
            Assert.True(Engine.RunUntil(() => scene.Player.isInFire, 300));
            // The player has not moved even though the gun is already firing.
            Assert.Equal(Vector3.zero, scene.Player.transform.position);
            // Fifty frames at 5 units a second give the 4.8–5.01 range on z, so one second here is
            // 50 frames.
            HoldStick(300, 50);
            Vector3 pos = scene.Player.transform.position;
            Assert.InRange(pos.z, 4.8f, 5.01f);
            // The third argument is the precision: x must be 0 to three decimal places.
            Assert.Equal(0f, pos.x, 3);
            Engine.RunFrames(10);
            // Ten frames after release the position has not changed at all.
            Assert.Equal(pos, scene.Player.transform.position);

            // pressed away from the area's centre, the stick walks the same way and its thumb
            // goes back to the middle of its base when let go
            Game.Find("Joystick/moveAera").transform.localPosition = new Vector3(-300, -150, 0);
            // The move area is shifted to local (-300, -150, 0), and the same drag must still walk
            // straight up z by about 5.
            HoldStick(300, 50);
            Assert.InRange(scene.Player.transform.position.z - pos.z, 4.8f, 5.01f);
            Assert.Equal(0f, scene.Player.transform.position.x, 3);
            Assert.Equal(Vector3.zero, Game.Find("Joystick/Left/joystickLeft/joystickMove").transform.localPosition);
        }

        [Fact]
        public void ShotsTakeTheDamageTheRulesComputeUntilTheMonsterDiesAndIsRemoved()
        {
            NGameSence scene = EnterDungeon();
            Character target = null;
            // Waits up to 500 frames for the first monster whose hp is below its maxHp; the
            // assignment inside the lambda leaves that monster in target.
            Engine.RunUntil(() => (target = new List<Character>(scene.MonsterDic.Values).Find(m => m.DataVo.hp < m.DataVo.maxHp)) != null, 500);
            MonsterVo monster = (MonsterVo)target.DataVo;
            PlayerBaseVo player = (PlayerBaseVo)scene.Player.DataVo;
            // Plain hit damage is attack minus def. For example, attack 50 against def 20 gives
            // 30.
            int damage = player.attack - monster.def;
            // crit_hurt is in ten-thousandths and is added to the critHurt coefficient. For
            // example, damage 30 with a coefficient of 1.5 and crit_hurt 0 gives round(45.0) = 45.
            int crit = Mathf.RoundToInt(damage * (Coefficient.Instance.GetCfct("critHurt") + player.crit_hurt / 10000f));
            // A critical hit shows the HIT_BAOJI text, a space, then the crit number, and counts
            // as crit toward the hp lost.
            AssertHits(target, monster.maxHp - monster.hp, damage, LanguageManager.Instance.GetValueByKey("HIT_BAOJI") + " " + crit, crit);

            Assert.True(Engine.RunUntil(() => target.IsDeath, 500));
            // The dead monster is still in MonsterDic on the frame its death is seen; it is
            // removed within the next 100 frames.
            Assert.True(scene.MonsterDic.ContainsKey(target.Id));
            Assert.True(Engine.RunUntil(() => !scene.MonsterDic.ContainsKey(target.Id), 100));
        }

        [Fact]
        public void PotionsHealAtOnceOrEverySecondAndTheirCountsDrop()
        {
            NGameSence scene = EnterDungeon();
            // With the AI stopped, no monster changes the player's hp while the potion numbers are
            // checked.
            scene.StopAllAI(true);
            LiveThingVo player = scene.Player.DataVo;
            // hp is set to 500 out of 1000, so the label below reads against a maximum of 1000.
            player.hp = 500;
            Game.Click(DAOJU + "0");
            // Slot 0 heals 300 in a single click, with no frames run in between.
            Assert.Equal(800, player.hp);
            Assert.Equal("0", Game.Text(DAOJU + "0/labNum"));
            Assert.Equal("800/1000", Game.Text("HealthBarWindow/Panel/HealthBar/Label"));

            // Twenty frames pass before the second potion is used.
            Engine.RunFrames(20);
            Game.Click(DAOJU + "1");
            Assert.Equal("0", Game.Text(DAOJU + "1/labNum"));
            // Slot 1 heals 60 per tick: the first tick, 800 → 860, comes within 60 frames, and one
            // more tick within the next 55 frames takes hp to 920.
            Engine.RunUntil(() => player.hp > 800, 60);
            Assert.Equal(860, player.hp);
            Engine.RunFrames(55);
            Assert.Equal(920, player.hp);
        }

        [Fact]
        public void MonstersHitsKillAnUnarmedPlayerWhoGivesUpAndGoesHome()
        {
            NGameSence scene = EnterDungeon();
            Character player = scene.Player;
            // Both the clip and the bullet count are emptied, so the player cannot kill anything
            // and the monsters reach the player.
            player.CurrentWeapon.curClip = 0;
            player.CurrentWeapon.CurBullet = 0;
            player.DataVo.hp = 25;
            // hp starts at 25 so that a few bites are enough to kill the player; this waits up to
            // 1000 frames for the first one.
            Assert.True(Engine.RunUntil(() => player.DataVo.hp < 25, 1000));
            // 撕咬 (50001) at level 1: the zombies' attack against the player's defence, or a dodge
            AssertHits(player, 25 - player.DataVo.hp, 20 - ((PlayerBaseVo)player.DataVo).def, LanguageManager.Instance.GetValueByKey("shanbi"), 0);
            // The health label and slider update one frame after the hit.
            Engine.RunFrames(1);
            Assert.Equal(player.DataVo.hp + "/1000", Game.Text("HealthBarWindow/Panel/HealthBar/Label"));
            // The slider value is hp out of 1000, compared to three decimal places.
            Assert.Equal(player.DataVo.hp / 1000f, Game.Find("ControlPanelWindow/Anchor/playerInfoBar/hpBar").GetComponent<UISlider>().value, 3);

            // ReLifePanel appearing within 2000 frames marks the player's death.
            Assert.True(Engine.RunUntil(() => Game.Find("ReLifePanel") != null, 2000));
            Assert.True(player.IsDeath);
            // Closing the revive panel records the failLevel event for level 101_1 and leads to
            // FighFailPanel.
            Game.Click("ReLifePanel/btnClose");
            Assert.Contains("failLevel 101_1", Umeng.Analytics.events);
            Game.Click("FighFailPanel/btnOK");
            Engine.RunFrames(5);
            Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
        }

        [Fact]
        public void ExitWindowPausesTheFightUntilItClosesOrLeavesForHome()
        {
            EnterDungeon();
            Game.Click("ControlPanelWindow/Anchor/btnFuBen");
            // While the exit window is open the fight is paused at timeScale 0.
            Assert.Equal(0f, Time.timeScale);
            Game.Click("ExitWindow/btnClose");
            Assert.Equal(1f, Time.timeScale);
            // Closing the window restores timeScale 1 and the player stays in the dungeon.
            Assert.IsType<NGameSence>(SceneManager.Instance.CurrentSence);

            Game.Click("ControlPanelWindow/Anchor/btnFuBen");
            Game.Click("ExitWindow/btnExit");
            // Choosing exit goes home within 5 frames, restores timeScale and logs the same
            // failLevel event as dying does.
            Engine.RunFrames(5);
            Assert.Equal(1f, Time.timeScale);
            Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
            Assert.Contains("failLevel 101_1", Umeng.Analytics.events);
        }

        [Fact]
        public void APotionUsedInAFightThatIsLeftStaysUsedAfterARestart()
        {
            EnterDungeon();
            // Keeps the dungeon's save folder so the restart below reloads the state written after
            // leaving.
            string save = Application.persistentDataPath;
            Game.Click(DAOJU + "0");
            Game.Click("ControlPanelWindow/Anchor/btnFuBen");
            Game.Click("ExitWindow/btnExit");
            Game.Start(save);
            // The item used from slot 0 (50095) stays gone after the restart, while the unused one
            // (50096) is still there.
            Assert.Null(GoodsListManage.Instance.getOneTypeGoods(50095));
            Assert.NotNull(GoodsListManage.Instance.getOneTypeGoods(50096));
        }

        [Fact]
        public void ClearingTheMapShowsTheCaptionAndTheResultThenGoesHome()
        {
            EnterDungeon();
            // the 变异丧尸 at (3,0,18) sees no one at the start: the player walks up to it
            HoldStick(100, 100);
            // the card pick comes first; its close shows the caption
            Assert.True(Engine.RunUntil(() => Game.Find("DRemakeWindow/Anchor/btnClose") != null, 3000));
            // Closing the card pick brings up TongGuanWindow and logs finishLevel 101_1.
            Game.Click("DRemakeWindow/Anchor/btnClose");
            Assert.NotNull(Game.Find("TongGuanWindow"));
            Assert.Contains("finishLevel 101_1", Umeng.Analytics.events);
            // The caption's text is checked 100 frames later.
            Engine.RunFrames(100);
            Assert.Equal(LanguageManager.Instance.GetValueByKey("TONGGUAN_TEXT"), Game.Text("TongGuanWindow/labMessage"));
            Game.Click("TongGuanWindow");
            // one exp a kill on the easy level
            Assert.Equal("4", Game.Text("FightOverPanel/labExp"));
            Game.Click("FightOverPanel/btnOK");
            Engine.RunFrames(5);
            Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
            // After the result is confirmed at home, map 101 in city 1 has status_1 equal to 2.
            Assert.Equal(2, MapManager.Instance.GetMapVOById(1, 101).status_1);
        }
    }
}
