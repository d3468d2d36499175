using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Net.Command;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 战斗结算: the stars won, the gold and the experience of the stage.
    /// </summary>
    public class FightOverPanel : BaseWindow
    {
        public GameObject[] stars;
        public UILabel labGold;
        public UILabel labExp;

        public void SumMethod(SCMD15305 result)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(i < result.star);
            }
            labGold.text = result.gold.ToString();
            labExp.text = result.exp.ToString();
        }
    }
}
