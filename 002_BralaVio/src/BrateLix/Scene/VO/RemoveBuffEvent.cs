/*
 * A void delegate type that takes one SkillVo argument.
 */
using BrateLix.Scene.VO.Skill;

namespace BrateLix.Scene.VO
{
    public delegate void RemoveBuffEvent(SkillVo skillVO);
}
