using UnityEngine;
using BrateLix.Net.Command;
using BrateLix.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// The end of a dungeon: keeps its result until the reward windows are done, then shows it,
    /// once: the clear's caption (TongGuanWindow), whose close opens the fight-over panel. With
    /// no result waiting, as at home, nothing shows.
    /// </summary>
    public class FuBenEndTimerWin
    {
        private static FuBenEndTimerWin _instance;
        public static FuBenEndTimerWin Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FuBenEndTimerWin();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 副本结算
        /// </summary>
        public SCMD15305 resultData;

        public void ShowFightOverPanel()
        {
            if (resultData == null)
            {
                return;
            }
            GameObject win = SceneManager.Instance.CurrentSence.ShowWindow("TongGuanWindow");
            win.GetComponent<TongGuanWindow>().resultData = resultData;
            resultData = null;
        }
    }
}
