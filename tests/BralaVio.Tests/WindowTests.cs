/*
 * Checks shared window behaviour on the current GameScene: alerts, the timed tip, loading,
 * dispose, settings and the number dialog. While a modal window is open, the window below it moves
 * from layer 8 to layer 18 and returns to 8 once the modal closes, which the tests read through
 * GameObject.layer. Tip types into the number dialog, presses OK, reads any tip and then waits 75
 * frames, so each tip is gone before the next input.
 */
using System.Reflection;
using Xunit;
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.Equip;
using Welrinex.GameBase.SDK;

namespace BralaVio.Tests
{
    public class WindowTests
    {
        const string SET = "SettingWindow/Anchor/";

        [Fact]
        public void AlertOverAWindowSendsItBackUntilClosed()
        {
            Game.Start();
            GameScene scene = SceneManager.Instance.CurrentSence;
            GameObject create = Game.Find("CreateRoleWindow");
            int ok = 0;
            // AlertConfirm shows a cancel button, and cancelling must not run the callback.
            scene.AlertConfirm("确定吗", () => ok++);
            Assert.Equal(18, Game.Find("CreateRoleWindow/Anchor/offset").layer);
            // The alert itself sits on layer 8, above the window it pushed to 18.
            Assert.Equal(8, Game.Find("AlertWindow").layer);
            Assert.Equal("确定吗", Game.Text("AlertWindow/Anchor/labMessage"));
            Game.Click("AlertWindow/Anchor/CancleBtn");
            Assert.Equal(0, ok);
            Assert.Null(Game.Find("AlertWindow"));
            Assert.Equal(8, Game.Find("CreateRoleWindow/Anchor/offset").layer);

            // AlertMessageBox has only an OK button, and OK runs the callback exactly once.
            scene.AlertMessageBox("好了", () => ok++);
            Assert.Equal(18, create.layer);
            Assert.Null(Game.Find("AlertWindow/Anchor/CancleBtn"));
            Game.Click("AlertWindow/Anchor/OkBtn");
            Assert.Equal(1, ok);
            Assert.Null(Game.Find("AlertWindow"));
            Assert.Equal(8, create.layer);
        }

        [Fact]
        public void TipGoesAfterItsTime()
        {
            Game.Start();
            Game.Type("CreateRoleWindow/Anchor/offset/txtName", "");
            Game.Click("CreateRoleWindow/Anchor/offset/createRoleBtn");
            Assert.Equal("角色名不合法", Game.Text("FontTip/labMessage"));
            // Seventy-five frames are enough for the tip to remove itself.
            Engine.RunFrames(75);
            Assert.Null(Game.Find("FontTip"));
        }

        [Fact]
        public void LoadingShowsItsMessageOrTheDefault()
        {
            Game.Start();
            GameScene scene = SceneManager.Instance.CurrentSence;
            scene.ShowLoading(true, "连接中");
            Assert.Equal("连接中", Game.Text("Loading/labMessage"));
            scene.ShowLoading(false);
            Assert.Null(Game.Find("Loading"));
            scene.ShowLoading(true);
            // Without a message, the label falls back to MessageManager.LOADING_TEXT_DEFAULT.
            Assert.Equal(MessageManager.LOADING_TEXT_DEFAULT, Game.Text("Loading/labMessage"));
        }

        [Fact]
        public void DisposeClosesEveryWindowWithoutItsCallbacks()
        {
            Game.Start();
            GameScene scene = SceneManager.Instance.CurrentSence;
            int closed = 0;
            // Both windows count into closed, so any close callback raised by Dispose would show
            // up.
            scene.ShowWindow("InPutNumWin").GetComponent<BaseWindow>().OnCloseEvent = () => closed++;
            Game.Find("CreateRoleWindow").GetComponent<BaseWindow>().OnCloseEvent = () => closed++;
            scene.Dispose();
            // One frame runs, because destroyed objects are only gone after the current frame
            // ends.
            Engine.RunFrames(1);
            Assert.Null(Game.Find("InPutNumWin"));
            Assert.Null(Game.Find("CreateRoleWindow"));
            // Dispose removed both windows without raising either OnCloseEvent.
            Assert.Equal(0, closed);
        }

        [Fact]
        public void SettingsOpenFromHomeAndTheSoundChoiceOutlivesARestart()
        {
            string save = Game.StartAtHome();
            Game.Click("HomeInfoWindow/Anchor/btnSetting");
            Assert.Equal("背景音乐|音效|关于", Game.Text(SET + "Label") + "|" + Game.Text(SET + "Label1") + "|" + Game.Text(SET + "Label2"));
            // The mail label shows the version and the url from Appstore.
            Assert.Equal("版本：" + Appstore.version + "\n" + Appstore.url, Game.Text(SET + "labMail"));
            Assert.Equal(18, Game.Find("HomeInfoWindow").layer);
            Game.Click(SET + "btnMusic");
            Game.Click(SET + "btnBGMusic");
            // One click on each switch turns both off: btnMusic shows OFF and btnBGMusic no longer
            // shows ON.
            Assert.NotNull(Game.Find(SET + "btnMusic/OFF"));
            Assert.Null(Game.Find(SET + "btnBGMusic/ON"));
            Game.Click(SET + "btnClose");
            Assert.Equal(8, Game.Find("HomeInfoWindow").layer);

            // A restart is a new process: the sound switches are read again.
            typeof(SoundManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Game.Start(save);
            Game.Click("HomeInfoWindow/Anchor/btnSetting");
            Assert.NotNull(Game.Find(SET + "btnMusic/OFF"));
            Assert.NotNull(Game.Find(SET + "btnBGMusic/OFF"));
            Game.Click(SET + "btnMusic");
            Assert.NotNull(Game.Find(SET + "btnMusic/ON"));
            Assert.Null(Game.Find(SET + "btnMusic/OFF"));
            // btnMusic drives StopEffect, so switching it back on clears that flag.
            Assert.False(SoundManager.Instance.StopEffect);
        }

        [Fact]
        public void NumberDialogTakesOnlyOneToTheStackSize()
        {
            Game.Start();
            InPutNumWin win = SceneManager.Instance.CurrentSence.ShowWindow("InPutNumWin").GetComponent<InPutNumWin>();
            int got = 0;
            win.OnSelNumDelegateEvent = n => got = n;
            // A stack of 5 sets the allowed range to 1-5.
            win.ShowData(new EquipVO { num = 5 });
            Assert.Equal("1-5", Game.Text("InPutNumWin/Anchor/labLimit"));
            Assert.Equal(18, Game.Find("CreateRoleWindow").layer);
            Assert.Equal("请输入正确的数量", Tip("abc"));
            Assert.Equal("请输入正确的数量", Tip("0"));
            Assert.Equal("最多只能输入5", Tip("6"));
            // Non-numbers and 0 share one tip and 6 gets the limit tip, and none of them calls the
            // delegate, so got stays 0.
            Assert.Equal(0, got);
            // " 2 " with surrounding spaces is accepted: it raises no tip, passes 2 to the
            // delegate and closes the dialog.
            Assert.Null(Tip(" 2 "));
            Assert.Equal(2, got);
            Assert.Null(Game.Find("InPutNumWin"));
            Assert.Equal(8, Game.Find("CreateRoleWindow").layer);
        }

        /// <summary>Types n into the number dialog, presses OK and gives the tip it raised (null when none).</summary>
        static string Tip(string n)
        {
            Game.Type("InPutNumWin/Anchor/txtNum", n);
            Game.Click("InPutNumWin/Anchor/OkBtn");
            // The tip is read before waiting, because it is removed once its time passes.
            string tip = Game.Find("FontTip") == null ? null : Game.Text("FontTip/labMessage");
            // Waiting clears the tip so the next call cannot read a stale one.
            Engine.RunFrames(75);
            return tip;
        }
    }
}
