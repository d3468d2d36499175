using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene.Task;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 任务详情: the task set by the opener, shown when the window starts.
    /// </summary>
    public class TaskDetailWindow : BaseWindow
    {
        public UILabel labTitle;
        public UILabel labDesc;
        public UILabel labProgress;

        [HideInInspector]
        public TaskVO taskVO;

        public override void OnStart()
        {
            labTitle.text = taskVO.title;
            labDesc.text = taskVO.desc;
            labProgress.text = taskVO.num + "/" + taskVO.total_num;
            base.OnStart();
        }
    }
}
