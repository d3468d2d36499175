using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BralaVio.FightCorpse.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 战斗结算: the stars won, the gold and the experience of the stage; closing it after a dungeon
    /// goes back home.
    /// </summary>
    public class FightOverPanel : BaseWindow
    {
        public GameObject[] stars;
        public UILabel labGold;
        public UILabel labExp;

        public void ShowResult(SCMD15305 result)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(i < result.star);
            }
            labGold.text = result.gold.ToString();
            labExp.text = result.exp.ToString();
        }

        /// <summary>
        /// After a dungeon the player goes back home.
        /// </summary>
        public override void OnClose(GameObject button)
        {
            base.OnClose(button);
            NGameSence scene = SceneManager.Instance.CurrentSence as NGameSence;
            if (scene != null)
            {
                scene.BackHome();
            }
        }
    }
}
