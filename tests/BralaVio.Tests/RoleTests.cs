/*
 * Drives the role-creation window through the Game helper: typing a name and pressing create
 * either raises the invalid-name tip or creates the role and moves on to NewStepScene. Restarting
 * on the same persistent data folder must skip the window and restore the saved name. Random names
 * are checked against the rows deserialized from randname.txt for the selected sex.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;
using UnityEngine;
using BrateLix.LocalData;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.VO.Role;

namespace BralaVio.Tests
{
    public class RoleTests
    {
        /// <summary>
        /// UI paths of the name input and the create button, shared by the tests below.
        /// </summary>
        const string Name = "CreateRoleWindow/Anchor/offset/txtName";
        const string Create = "CreateRoleWindow/Anchor/offset/createRoleBtn";

        [Fact]
        public void NewPlayerCreatesARoleAndARestartSkipsCreation()
        {
            Game.Start();
            // Captured before the role exists so that Game.Start(save) can later restart on this
            // same save folder.
            string save = Application.persistentDataPath;
            Game.Type(Name, "");
            Game.Click(Create);
            Assert.Equal("角色名不合法", Game.Text("FontTip/labMessage"));
            // An empty name is refused before anything is stored, so the role name stays empty.
            Assert.Equal(string.Empty, RoleManager.Instance.roleBaseInfo.name);

            Game.Type(Name, "小明");
            Game.Click(Create);
            // The scene change happens over later frames, so ten frames run before checking the
            // window and scene.
            Engine.RunFrames(10);
            Assert.Null(Game.Find("CreateRoleWindow"));
            Assert.IsType<NewStepScene>(SceneManager.Instance.CurrentSence);

            Game.Start(save);
            Assert.Null(Game.Find("CreateRoleWindow"));
            Assert.Equal("小明", RoleManager.Instance.roleBaseInfo.name);
        }

        [Fact]
        public void BannedWordInANameIsRefused()
        {
            Game.Start();
            Game.Type(Name, "小Admin");
            Game.Click(Create);
            Assert.Equal("角色名不合法", Game.Text("FontTip/labMessage"));
            Assert.NotNull(Game.Find("CreateRoleWindow"));
        }

        [Fact]
        public void RandomNameFollowsTheSelectedRolesSex()
        {
            Game.Start();
            List<RandNameVo> names;
            using (Stream s = LocalDataManager.Instance.LoadProtoBufFile("randname.txt"))
            {
                names = ProtoBuf.Serializer.Deserialize<List<RandNameVo>>(s);
            }
            // Selecting Item2 makes every drawn name come from rows with sex 2.
            Game.Click("CreateRoleWindow/Anchor/offset/Item2");
            // Each of the five draws must match some table row with that exact name and sex 2.
            for (int i = 0; i < 5; i++)
            {
                Game.Click("CreateRoleWindow/Anchor/offset/autoRoleName");
                string name = Game.Text(Name + "/roleName");
                Assert.Contains(names, n => n.name == name && n.sex == 2);
            }
        }
    }
}
