using UnityEngine;
using BrateLix.Scene.Skill;
using BrateLix.Scene.VO.Skill;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// A skill or item button of the joystick. A click raises onClick unless the button is cooling
    /// down. The cooldown lasts the skill's effectCd and shows on the child "cd", a filled sprite
    /// that empties as the time runs out.
    /// </summary>
    public class SkillButton : MonoBehaviour
    {
        /// <summary>
        /// 技能类型ID
        /// </summary>
        public int SkillId;

        public int level;

        /// <summary>
        /// 0 已拥有, 1 试用, 2 试用已用
        /// </summary>
        public int isTrySkill;

        public LevelVo skillLevelVo;

        public DoAttackActionDelegateEvent onClick;

        /// <summary>
        /// 道具: the bag id, the goods id and the item subtype.
        /// </summary>
        public int gid;
        public int goods_id;
        public int daojuType;

        private UISprite _cdSprite;
        private bool _isCD;
        private float _cdTime;
        private float _cdEnd;

        public bool isCD
        {
            get { return _isCD; }
        }

        private UISprite cdSprite
        {
            get
            {
                if (_cdSprite == null)
                {
                    Transform cd = transform.FindChild("cd");
                    if (cd != null)
                    {
                        _cdSprite = cd.GetComponent<UISprite>();
                    }
                }
                return _cdSprite;
            }
        }

        void OnClick()
        {
            if (_isCD)
            {
                return;
            }
            if (onClick != null)
            {
                onClick(this);
            }
        }

        /// <summary>
        /// A skill without a cooldown time does not cool down.
        /// </summary>
        public void ShowCD()
        {
            SkillVo skillVo = SkillManager.Instance.GetSkillVOByTypeId(SkillId);
            _cdTime = skillVo != null ? skillVo.effectCd : 0;
            if (_cdTime <= 0)
            {
                return;
            }
            _isCD = true;
            _cdEnd = Time.time + _cdTime;
            if (cdSprite != null)
            {
                cdSprite.gameObject.SetActive(true);
                cdSprite.fillAmount = 1;
            }
        }

        public void HideCD()
        {
            _isCD = false;
            if (cdSprite != null)
            {
                cdSprite.gameObject.SetActive(false);
            }
        }

        void Update()
        {
            if (!_isCD)
            {
                return;
            }
            float left = _cdEnd - Time.time;
            if (left <= 0)
            {
                HideCD();
            }
            else if (cdSprite != null)
            {
                cdSprite.fillAmount = left / _cdTime;
            }
        }
    }
}
