/*
 * A plain data holder for one ring skill entry, with public fields only and no logic.
 */
namespace BrateLix.Scene.VO.BlessRing
{
    public class RingSkillVO
    {
        public int typeId;//ID
        public string typeStr;//效果名
        public int lv;//等级
        public string info;//效果描述

        public RingSkillVO()
        {

        }
    }
}
