/*
 * Lists the player's tasks in three tabs (daily, challenge, achievement), building one TaskItem
 * row per matching task from TaskManager.playerTaskDic. OnStart subscribes to server data and
 * opens the first tab. Each tab click clears the list, highlights the tab and rebuilds the rows
 * for that tab's task type. Opening the challenge or achievement tab marks its new tasks as read,
 * both locally and through TaskManager.ReadTask. On a CMD_15608 reply the current tab is rebuilt,
 * received goods are shown and any level gain is reported to the scene. OnClose removes the
 * subscription made in OnStart.
 */
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene.Characters;
using System.Collections.Generic;
using BrateLix.Scene.Task;
using BrateLix.Scene;
using BrateLix.Resources;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Common;
using BrateLix.Net.Command;
using BrateLix.Net;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class TaskWindow : BaseWindow
    {
        public UILabel labCash;
        public UILabel labGold;
        public UILabel labRongYu;
        public GameObject[] tabsArr;
        public GameObject PlayerMsg;
        public UIButton btnXianShi;
        public UIButton btnRongYu;
        public UIButton btnZhuanShi;
        public UIScrollView listView;
        public UITable listContent;

        /// <summary>
        /// The tab button currently shown; OnTabClick compares against it to skip repeat clicks.
        /// </summary>
        private GameObject curSelTab;
        private int curTabType;
        /// <summary>
        /// Level cached at OnStart and after each reported level-up; PlayerUpLevel compares against
        /// it to detect a gain.
        /// </summary>
        private int curPlayerLevel;

        private TaskItem selTaskItem;
  
        public override void OnAwake()
        {
            // The localized tab labels are set before base.OnAwake and InitTab run.
            transform.FindChild("Anchor/List/tabs/btnTask/labNormal").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_54");
            transform.FindChild("Anchor/List/tabs/btnTask/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_55");
            transform.FindChild("Anchor/List/tabs/btnChallenge/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_56");
            transform.FindChild("Anchor/List/tabs/btnChallenge/labNormal").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_57");
            transform.FindChild("Anchor/List/tabs/btnChengJiu/labNormal").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_58");
            transform.FindChild("Anchor/List/tabs/btnChengJiu/labSel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_59");
            base.OnAwake();
            InitTab(tabsArr);
        }

        public override void OnStart()
        {
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
            curPlayerLevel = RoleManager.Instance.roleBaseInfo.level;
            // Opens the initial tab; which list appears depends on this button's object name in
            // the switch in OnTabClick.
            OnTabClick(btnXianShi.gameObject);           
            base.OnStart();
        }

        public override void OnTabClick(GameObject button)
        {
            // Clicking the tab already shown does nothing; OnReceiveServerData clears curSelTab
            // first to force a rebuild.
            if (curSelTab == button)
            {
                return;
            }
            listView.ResetPosition();
            clearList();
            curSelTab = button;
            // Every tab is reset to its normal look, then the clicked one gets the selected look.
            foreach (GameObject go in tabsArr)
            {
                go.transform.Find("selbg").gameObject.SetActive(false);
                go.transform.Find("labSel").gameObject.SetActive(false);
                go.transform.Find("labNormal").gameObject.SetActive(true);
                go.transform.Find("Background").gameObject.SetActive(true);
            }
            button.transform.Find("labSel").gameObject.SetActive(true);
            button.transform.Find("selbg").gameObject.SetActive(true);
            button.transform.Find("labNormal").gameObject.SetActive(false);
            button.transform.Find("Background").gameObject.SetActive(false);
            // Tabs are told apart by object name, and a name not listed here leaves the list
            // empty.
            switch (button.name)
            {
                case "btnTask":
                    ShowDialyList();
                    break;
                case "btnChallenge":
                    ShowChallengeList();
                    break;
                case "btnChengJiu":
                    ShowChengJiuList();
                    break;
            }
            // Runs after the rows are built, so the badge reflects any tasks just marked read.
            SetNotice();
        }

        private void SetNotice()
        {
            // The notice flags are recalculated before TASK_NOTICE1 is read, and only the first
            // tab's badge is updated here.
            NoticeManager.Instance.CheckTaskNotice();

            tabsArr[0].GetComponent<NoticeItem>().isNotice = NoticeManager.Instance.TASK_NOTICE1;
        }

        private void clearList()
        {
            // Unity's Destroy takes effect at the end of the frame, so childCount and the GetChild
            // indexes stay stable through this loop.
            for (int i = 0, max = listContent.transform.childCount; i < max; i++)
            {
                Transform t = listContent.transform.GetChild(i);
                Destroy(t.gameObject);
            }
        }

        private void ShowDialyList()
        {
            curTabType = TaskType.DIALY;
            // Rows follow the dictionary's enumeration order, and daily tasks are not marked read
            // when shown.
            Dictionary<int, TaskVO> tasks = TaskManager.Instance.playerTaskDic;
            foreach (TaskVO t in tasks.Values)
            {
                if (t.type == TaskType.DIALY)
                {
                    AddTaskItem(curTabType, t);
                }
            }
        }

        private void ShowChallengeList()
        {
            curTabType = TaskType.CHALLENGE;
            Dictionary<int, TaskVO> tasks = TaskManager.Instance.playerTaskDic;
            List<int> readTask = new List<int>();
            foreach (TaskVO t in tasks.Values)
            {
                if (t.type == TaskType.CHALLENGE)
                {
                    // New challenge tasks become TASK_READ before their row is built, so setData
                    // sees them as read and gives them the disabled button and read icon.
                    if (t.state == TaskState.TASK_NEW)
                    {
                        readTask.Add(t.id);
                        t.state = TaskState.TASK_READ;
                    }
                    AddTaskItem(curTabType, t);
                }
            }
            // The server is told only when at least one task changed, and the badge is then
            // refreshed.
            if (readTask.Count > 0)
            {
                TaskManager.Instance.ReadTask(readTask);
                SetNotice();
            }
        }

        private void ShowChengJiuList()
        {
            curTabType = TaskType.ACHIEVEMENT;
            Dictionary<int, TaskVO> tasks = TaskManager.Instance.playerTaskDic;
            // Works like the challenge list, but the id list is created only once a new
            // achievement is found.
            List<int> readTask = null;
            foreach (TaskVO t in tasks.Values)
            {
                if (t.type == TaskType.ACHIEVEMENT)
                {
                    if (t.state == TaskState.TASK_NEW)
                    {
                        if (readTask == null)
                        {
                            readTask = new List<int>();
                        }
                        readTask.Add(t.id);
                        t.state = TaskState.TASK_READ;
                    }
                    AddTaskItem(curTabType, t);
                }
            }
            if (readTask != null && readTask.Count > 0)
            {
                TaskManager.Instance.ReadTask(readTask);
                SetNotice();
            }
        }

        private void AddTaskItem(int type, TaskVO taskVO)
        {
            GameObject go = null;
            Transform t = null;
            // setData runs before the row is parented, and each row passes drags to listView so
            // the list scrolls when dragged over a row.
            go = ResourcesManager.Instance.InstantiateHUDObject("TaskItem");
            t = go.transform;
            TaskItem taskItem = go.GetComponent<TaskItem>();
            taskItem.setData(taskVO);
            go.AddComponent<UIDragScrollView>().scrollView = listView;
            t.parent = listContent.transform;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            // UITable lays out the rows on its next update instead of once per added row.
            listContent.repositionNow = true;
        }

        private void OnShowTaskDetaiInfo(GameObject button)
        {
            // Opens the detail window for the clicked row and refreshes the notice badge when that
            // window closes.
            selTaskItem = button.transform.GetComponent<TaskItem>();
            TaskDetailWindow taskDetail = ShowWindow("TaskDetailWindow").GetComponent<TaskDetailWindow>();
            taskDetail.taskVO = selTaskItem.taskVO;
            taskDetail.OnCloseEvent = OnTaskDetaiInfoClose;
        }

        private void OnTaskDetaiInfoClose()
        {
            SetNotice();
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case NetCommand.CMD_15608:
                    // Nulling curSelTab gets past the repeat-click guard, so the same tab is
                    // rebuilt with fresh task states.
                    GameObject curSel = curSelTab;
                    curSelTab = null;//用于先清空显示在点击当前按钮
                    OnTabClick(curSel);
                    // The goods window opens only when the reply lists received goods.
                    if (data.gotGoodsDic.Values.Count > 0)
                    {
                        GetGoodsWin getGoods = ShowWindow("GetGoodsWin").GetComponent<GetGoodsWin>();
                        getGoods.SetData(data.gotGoodsDic);
                    }
                    PlayerUpLevel();
                    break;
            }
        }

        private void PlayerUpLevel()
        {
            // Each increase is reported once: with 9 cached and level now 10 it calls
            // OnPlayerLevelUp(9, 10) and caches 10, so a second reply at level 10 does nothing.
            if (curPlayerLevel < RoleManager.Instance.roleBaseInfo.level)
            {
                SceneManager.Instance.CurrentSence.OnPlayerLevelUp(curPlayerLevel, RoleManager.Instance.roleBaseInfo.level);
                curPlayerLevel = RoleManager.Instance.roleBaseInfo.level;
            }
        }

        public override void OnClose(GameObject button)
        {
            // Unsubscribing pairs with OnStart, so a closed window stops rebuilding on server
            // replies. The cast below requires the current scene to be a HomeScene.
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            ((HomeScene)SceneManager.Instance.CurrentSence).PlayPosition(false);
            base.OnClose(button);
        }
    }
}
