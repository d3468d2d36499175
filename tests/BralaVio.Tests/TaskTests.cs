/*
 * Checks the task window and the daily check-in window opened from the home HUD. Task rows are
 * read from TaskItem labels under the list content, with progress shown as a colored (done/goal)
 * suffix. Check-ins and task claims are also sent straight through NetManager as 61000 and 15608,
 * and a few frames let the replies land, proving that a repeat grants nothing. Restarts on the
 * saved folder show that read state and check-in survive.
 */
using System.Collections.Generic;
using Xunit;
using UnityEngine;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Task;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.HUD.Windows;

namespace BralaVio.Tests
{
    /// <summary>Tasks (TaskWindow, 15607/15608/15609) and the daily check-in (DialyCheckWindow, 61000).</summary>
    public class TaskTests
    {
        const string TASK = "HomeInfoWindow/HomeInfoWnd/Bottom_Left/Task";
        const string LIST = "TaskWindow/Anchor/List/listView/listContent";
        const string CHECK_IN = "DialyCheckWindow/Anchor/btncheckIn";

        static int Gold
        {
            get { return RoleManager.Instance.roleBaseInfo.gold; }
        }

        static int Count(int goodsId)
        {
            GoodsInfo goods = GoodsListManage.Instance.getOneTypeGoods(goodsId);
            // Goods not in the bag count as 0.
            return goods == null ? 0 : goods.num;
        }

        /// <summary>The rows of the shown tab: title and progress.</summary>
        static List<string> Rows()
        {
            List<string> rows = new List<string>();
            // Enumerating the list content transform visits the child rows in their order.
            foreach (Transform t in Game.Find(LIST).transform)
            {
                rows.Add(t.GetComponent<TaskItem>().labName.text);
            }
            return rows;
        }

        static bool Shown(string path)
        {
            return Game.Find(path) != null;
        }

        [Fact]
        public void TabsListTheirTasksAndShowingOneMarksItsNewTasksRead()
        {
            // StartAtHome returns the save folder used by the restart further down.
            string save = Game.StartAtHome();
            Game.Click(TASK);
            Assert.Equal(new[] { "每日签到 [33ffff](0/1)[-]", "小试身手 [33ffff](0/1)[-]",
                "清剿丧尸 [33ffff](0/20)[-]" }, Rows());
            // The path without an index reaches the first row, the check-in task, whose awards are
            // 1000 and 1.
            Assert.Equal("完成一次每日签到", Game.Text(LIST + "/TaskItem/labDec"));
            Assert.Equal("1000", Game.Text(LIST + "/TaskItem/award1/labValue"));
            Assert.Equal("1", Game.Text(LIST + "/TaskItem/award2/labValue"));
            Game.Click("TaskWindow/Anchor/List/tabs/btnChengJiu");
            // This tab starts with progress already made on its first task (1/5).
            Assert.Equal(new[] { "新兵入伍 [33ffff](1/5)[-]", "百人斩 [33ffff](0/100)[-]",
                "购物达人 [33ffff](0/1)[-]" }, Rows());

            // the server keeps them read (15609): after a restart only the tab never shown has new tasks
            Game.Start(save);
            Dictionary<int, TaskVO> tasks = TaskManager.Instance.playerTaskDic;
            Assert.Equal(TaskState.TASK_READ, tasks[3001].state);
            Assert.Equal(TaskState.TASK_NEW, tasks[2001].state);
        }

        [Fact]
        public void CheckingInGrantsTodaysRewardOnceADay()
        {
            string save = Game.StartAtHome();
            int gold = Gold;
            // The task button shows no red dot before the check-in.
            Assert.False(Shown(TASK + "/notice"));
            Game.Click("HomeInfoWindow/HomeInfoWnd/Bottom_Left/Dialy");
            // The tip combines the current month with a running count of 0 days.
            Assert.Equal(System.DateTime.Now.Month + "月已累计签到0天", Game.Text("DialyCheckWindow/Anchor/labTip"));
            Game.Click(CHECK_IN);
            // The first check-in adds 1000 gold, shown as x1000 in the reward window.
            Assert.Equal(gold + 1000, Gold);
            Assert.Equal("x1000", Game.Text("GetGoodsWin/grid/WeaponItem/labCount"));
            Assert.EndsWith("1天", Game.Text("DialyCheckWindow/Anchor/labTip"));
            Assert.Equal("已签到", Game.Text(CHECK_IN + "/Lable"));
            Game.Click("GetGoodsWin/btnClose");
            // A second click on the same day opens no reward window.
            Game.Click(CHECK_IN);
            Assert.False(Shown("GetGoodsWin"));
            // the check-in task is finished: its red dot lights when the window closes
            Game.Click("DialyCheckWindow/Anchor/btnClose");
            Assert.True(Shown(TASK + "/notice"));

            // nor after a restart, not even for the next day asked directly
            Game.Start(save);
            NetManager.Instance.SendData(61000, new CCMD61000 { id = 2 });
            // Five frames let the reply to the direct request arrive before the window is opened,
            // so the checks below see its effect.
            Engine.RunFrames(5);
            Game.Click("HomeInfoWindow/HomeInfoWnd/Bottom_Left/Dialy");
            Assert.Equal(gold + 1000, Gold);
            Assert.EndsWith("1天", Game.Text("DialyCheckWindow/Anchor/labTip"));
            Assert.Equal("已签到", Game.Text(CHECK_IN + "/Lable"));
        }

        [Fact]
        public void AFinishedTaskIsClaimedOnceAndItsAwardReachesTheBag()
        {
            Game.StartAtHome();
            // A direct check-in with id 1 finishes the check-in task before the task window opens.
            NetManager.Instance.SendData(61000, new CCMD61000 { id = 1 });
            Engine.RunFrames(5);
            int gold = Gold;
            int potions = Count(50095);
            Game.Click(TASK);
            Assert.True(Shown("TaskWindow/Anchor/List/tabs/btnTask/notice"));
            Assert.Equal("每日签到 [33ffff](1/1)[-]", Rows()[0]);
            Assert.Equal("领取奖励", Game.Text(LIST + "/TaskItem/btnViewInfo/labText"));

            Game.Click(LIST + "/TaskItem/btnViewInfo");
            Assert.Equal(gold + 1000, Gold);
            Assert.Equal(potions + 1, Count(50095));
            Assert.Equal("x1", Game.Text("GetGoodsWin/grid/WeaponItem/labCount"));
            // The claimed row leaves the list, so three rows become two, and the tab's dot goes
            // out.
            Assert.Equal(2, Rows().Count);
            Assert.False(Shown("TaskWindow/Anchor/List/tabs/btnTask/notice"));

            // a second claim grants nothing
            NetManager.Instance.SendData(15608, new CCMD15608 { task_id = 1001 });
            // Five frames let the repeated claim be answered before gold and potions are compared
            // again.
            Engine.RunFrames(5);
            Assert.Equal(gold + 1000, Gold);
            Assert.Equal(potions + 1, Count(50095));
        }
    }
}
