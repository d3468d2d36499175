/*
 * When the window closes, it closes through the base window and then sends the current scene back
 * home.
 */
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene;
using BralaVio.FightCorpse.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 副本失败: closing it goes back home.
    /// </summary>
    public class FighFailPanel : BaseWindow
    {
        public override void OnClose(GameObject button)
        {
            // The cast that follows needs the current scene to be an NGameSence.
            base.OnClose(button);
            ((NGameSence)SceneManager.Instance.CurrentSence).BackHome();
        }
    }
}
