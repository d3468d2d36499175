/*
 * Shows a boss's name and an hp slider. Show stores the monster object and turns the bar on. Each
 * frame, Update refreshes the slider from that same object, so hp changes made elsewhere appear
 * without further calls. Once hp reaches zero or below, it drops the reference and hides.
 */
using UnityEngine;
using BrateLix.Scene.VO;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// The boss's name and hp on the fight HUD; it hides when the boss dies.
    /// </summary>
    public class BossInfoBar : MonoBehaviour
    {
        public UILabel labName;
        public UISlider hpBar;

        private MonsterVo _monsterVo;

        public void Show(MonsterVo monsterVo)
        {
            _monsterVo = monsterVo;
            labName.text = monsterVo.name;
            gameObject.SetActive(true);
            ShowHp();
        }

        void Update()
        {
            if (_monsterVo == null)
            {
                return;
            }
            ShowHp();
            if (_monsterVo.hp <= 0)
            {
                _monsterVo = null;
                gameObject.SetActive(false);
            }
        }

        private void ShowHp()
        {
            // A maxHp of zero leaves the slider at its last value instead of dividing by zero.
            if (_monsterVo.maxHp > 0)
            {
                hpBar.value = (float)_monsterVo.hp / _monsterVo.maxHp;
            }
        }
    }
}
