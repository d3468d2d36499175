using BralaVio.FightCorpse;

namespace BrateLix.Scene.VO.Fight
{
    /**
 * 被角色出手伤害的对像
 */
    public class HitedVo
    {


        /** 角色UI类型 */
        public int type;
        /** 被伤怪物ID */
        public int hitedId;
        /** 被伤角色X轴坐标 */
        public int x;
        /** 被伤角色Y轴坐标 */
        public int y;

        /** 被伤怪物HP值 */
        public int hitedhp;
        /** 被伤怪物MP值 */
        public int hitedmp;
        /** HP伤害值 */
        public int damage;
        /** MP伤害值 */
        public int mpDamage;
        /** 被伤角色转换X轴坐标 */
        public int hited_x;
        /** 被伤角色转换Y轴坐标 */
        public int hited_y;
        /** 是否停顿效果 */
        public bool hurtStop;
        /** 被击打类型 */
        public int hitState;


        /** 被击打朝向 */
        public int hitDir;
        /** 是否被暴击 */
        public bool isBaoji;
    }
}
