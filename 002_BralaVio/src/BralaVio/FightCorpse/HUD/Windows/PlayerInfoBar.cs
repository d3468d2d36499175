using UnityEngine;
using BrateLix.Scene;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.Player;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// The player's name, level and hp on the fight HUD. The hp is the fighting player's while
    /// there is one, else the role's.
    /// </summary>
    public class PlayerInfoBar : MonoBehaviour
    {
        public UILabel labName;
        public UILabel labLevel;
        public UISlider hpBar;

        private PlayerBaseVo _playerVo;

        public PlayerBaseVo playerVo
        {
            set
            {
                _playerVo = value;
                labName.text = _playerVo.name;
                labLevel.text = _playerVo.level.ToString();
                ShowHp();
            }
        }

        void Update()
        {
            ShowHp();
        }

        private void ShowHp()
        {
            LiveThingVo vo = _playerVo;
            GameScene scene = SceneManager.Instance.CurrentSence;
            if (scene != null && scene.Player != null && scene.Player.DataVo != null)
            {
                vo = scene.Player.DataVo;
            }
            if (vo == null || vo.maxHp <= 0)
            {
                return;
            }
            hpBar.value = (float)vo.hp / vo.maxHp;
        }
    }
}
