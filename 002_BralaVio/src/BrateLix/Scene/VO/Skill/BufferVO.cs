/*
 * Holds a buff's SkillVo and LevelVo rows, its skill id and type, its duration and its start time.
 */
namespace BrateLix.Scene.VO.Skill
{
    public class BufferVO
    {
        public SkillVo skillvo;
        public LevelVo levelVo;
        public int skillid;
        public int type;
        /** 持续时间, 0为立即生效 */
        public float time;
        /** 开始时间 */
        public float gettime;
    }
}
