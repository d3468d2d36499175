/*
 * Tests for the tutorial, starting from role creation in a fresh save. Shown waits for the step
 * window and returns the key of its current step, and Monsters counts spawned monsters by mid. The
 * tests walk steps "1" through "5", the fight-end bundles and the end step, then restart to check
 * where the game resumes. A quit during the tutorial battle plays the tutorial again, and clearing
 * dungeon 103 leaves map 100 of city 0 closed.
 */
using Xunit;
using UnityEngine;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.CameraControll;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Map;
using BrateLix.Scene.VO;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Scene.NewStep;

namespace BralaVio.Tests
{
    public class NewStepTests
    {
        const string Step = "NewStepWindow/clickArea";

        /// <summary>Waits for the step window and says which step it shows.</summary>
        static string Shown()
        {
            // The wait's result is not asserted; if the window never appears, Game.Text below
            // fails on the missing object.
            Engine.RunUntil(() => Game.Find(Step) != null, 200);
            Assert.NotEqual(string.Empty, Game.Text("NewStepWindow/labMessage"));
            // Returns the key of the step the window holds, so the tests compare step keys rather
            // than window text.
            return NewStepManager.Instance.newStepWindow.CurNewStepVO.key;
        }

        static int Monsters(int mid)
        {
            int count = 0;
            foreach (Character monster in SceneManager.Instance.CurrentSence.MonsterDic.Values)
            {
                // Assumes every entry in MonsterDic has a MonsterVo as its DataVo; any other type
                // makes this cast throw.
                if (((MonsterVo)monster.DataVo).mid == mid) count++;
            }
            return count;
        }

        [Fact]
        public void TutorialStepsRunInOrderToHomeAndAreNotRepeated()
        {
            Game.Start();
            string save = Application.persistentDataPath;
            Game.Type("CreateRoleWindow/Anchor/offset/txtName", "小明");
            Game.Click("CreateRoleWindow/Anchor/offset/createRoleBtn");
            // Creating the role goes straight into the tutorial scene, NewStepScene.
            Assert.IsType<NewStepScene>(SceneManager.Instance.CurrentSence);

            Assert.Equal("1", Shown());
            Game.Click(Step);
            Assert.Equal("2", Shown());
            // No monsters exist until step 2 is clicked.
            Assert.Empty(SceneManager.Instance.CurrentSence.MonsterDic);
            Game.Click(Step);
            // the monsters spawn; the boss is held back and its arrival shows the next step
            Assert.Equal(2, Monsters(101));
            Assert.Equal(0, Monsters(201));
            Assert.Equal("3", Shown());
            Game.Click(Step);
            Assert.Equal("4", Shown());
            Game.Click(Step);
            Assert.Equal(1, Monsters(201));
            // When the boss arrives, CameraFollow's EffCameraDelegate is set.
            Assert.NotNull(Camera.main.GetComponent<CameraFollow>().EffCameraDelegate);
            Assert.Equal("5", Shown());
            Game.Click(Step);

            // home, with the fight-end bundles: two free rounds, then the priced one, which is closed
            Engine.RunUntil(() => Game.Find("DOverJinXi") != null, 200);
            Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
            int gold = RoleManager.Instance.roleBaseInfo.gold;
            for (int i = 0; i < 2; i++)
            {
                Game.Click("DOverJinXi/Anchor/btnPay");
                Game.Click("GetGoodsWin/btnClose");
            }
            // The two free rounds raise gold; the priced round is closed without paying.
            Assert.True(RoleManager.Instance.roleBaseInfo.gold > gold);
            Game.Click("DOverJinXi/Anchor/btnClose");
            Assert.Equal(NEW_STEP.NEW_STEP_SCENE_END, Shown());
            Game.Click(Step);
            // Clicking the end step removes NewStepWindow entirely.
            Assert.Null(Game.Find("NewStepWindow"));

            Game.Start(save);
            Assert.IsType<HomeScene>(SceneManager.Instance.CurrentSence);
            foreach (string key in new string[] { "5", "20" })
            {
                // After the restart, CheckNewStep returns false for "5" and "20" and true for "9".
                Assert.False(NewStepManager.Instance.CheckNewStep(key), key);
            }
            Assert.True(NewStepManager.Instance.CheckNewStep("9"));
        }

        [Fact]
        public void AQuitInTheTutorialBattlePlaysItAgainAtTheNextStart()
        {
            Game.Start();
            string save = Application.persistentDataPath;
            Game.Type("CreateRoleWindow/Anchor/offset/txtName", "小明");
            Game.Click("CreateRoleWindow/Anchor/offset/createRoleBtn");
            Assert.Equal("1", Shown());
            Game.Click(Step);
            Assert.Equal("2", Shown());
            // The quit comes during step 2, before any monsters have spawned.
            Application.Quit();

            Game.Start(save);
            Assert.IsType<NewStepScene>(SceneManager.Instance.CurrentSence);
            // The restart on the same save plays the tutorial again from step "1".
            Assert.Equal("1", Shown());
        }

        [Fact]
        public void ClearingTheLastDungeonLeavesTheTutorialMapClosed()
        {
            Game.Start();
            BaseRoleVo role = new BaseRoleVo();
            role.Name = "Tester";
            role.Career = 1;
            LocalManager.Instance.CreateRole(role);
            // The current city, map and level are set directly, so CMD_15305 applies to map 103 at
            // level 1.
            SceneManager.Instance.CurCityId = 1;
            SceneManager.Instance.CurMapId = 103;
            SceneManager.Instance.CurFubenLevel = 1;
            // An empty BaseCommand is sent under CMD_15305 and given two frames to be handled.
            NetManager.Instance.SendData(NetCommand.CMD_15305, new BaseCommand());
            Engine.RunFrames(2);
            Assert.True(MapManager.Instance.GetMapVOById(1, 103).isPass);
            // Map 103 is marked passed while map 100 of city 0 stays closed.
            Assert.False(MapManager.Instance.GetMapVOById(0, 100).isOpened);
        }
    }
}
