/*
 * A plain pair of int fields, id and level, with no behaviour.
 */
namespace BrateLix.Scene.VO
{
    public class MstSkillVO
    {
        public int id;
        public int level;
    }
}
