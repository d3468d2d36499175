using BrateLix.HUD.Windows;
using BrateLix.Resources;
using BrateLix.Scene.VO.Skill;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 技能提示: the skill's icon, level and cooldown, shown while its button is held.
    /// </summary>
    public class SkillInfoTip : BaseWindow
    {
        public UITexture icon;
        public UILabel labLevel;
        public UILabel labCd;

        public void SetData(SkillVo skillVo)
        {
            icon.mainTexture = ResourcesManager.Instance.LoadSkillIcon(skillVo.icon);
            labLevel.text = skillVo.level.ToString();
            labCd.text = skillVo.effectCd.ToString();
        }
    }
}
