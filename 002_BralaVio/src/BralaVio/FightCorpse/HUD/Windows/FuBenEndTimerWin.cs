using UnityEngine;
using BrateLix.Net.Command;
using BrateLix.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// The end of a dungeon: keeps its result until the reward windows are done, then shows it
    /// in the fight-over panel, once.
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

        private GameObject _fightOverPanel;

        public void ShowFightOverPanel()
        {
            if (_fightOverPanel != null)
            {
                return;
            }
            _fightOverPanel = SceneManager.Instance.CurrentSence.ShowWindow("FightOverPanel");
            _fightOverPanel.GetComponent<FightOverPanel>().SumMethod(resultData);
        }
    }
}
