using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene;
using BralaVio.FightCorpse.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 退出副本, opened over the paused fight: btnExit leaves the stage for home, the close button
    /// goes back to the fight. Either way the game's time runs again.
    /// </summary>
    public class ExitWindow : BaseWindow
    {
        public GameObject btnExit;

        public override void Initialize()
        {
            base.Initialize();
            UIEventListener.Get(btnExit).onClick = OnExit;
        }

        private void OnExit(GameObject button)
        {
            Close();
            ((NGameSence)SceneManager.Instance.CurrentSence).BackHome();
        }

        public override void OnClose(GameObject button)
        {
            Time.timeScale = 1;
            base.OnClose(button);
        }
    }
}
