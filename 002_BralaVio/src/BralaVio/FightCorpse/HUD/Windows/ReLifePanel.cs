using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 复活, after the player's death: btnReLife brings the player back with full hp where it
    /// fell; the close button gives up, which fails the stage.
    /// </summary>
    public class ReLifePanel : BaseWindow
    {
        public GameObject btnReLife;

        private bool _isReLife;

        public override void Initialize()
        {
            base.Initialize();
            UIEventListener.Get(btnReLife).onClick = OnReLife;
        }

        private void OnReLife(GameObject button)
        {
            _isReLife = true;
            GameScene scene = SceneManager.Instance.CurrentSence;
            scene.AddMainPlayer(scene.Player.transform.position);
            Close();
        }

        public override void OnClose(GameObject button)
        {
            base.OnClose(button);
            if (!_isReLife)
            {
                SceneManager.Instance.CurrentSence.OnGameTimeEnd();
            }
        }
    }
}
