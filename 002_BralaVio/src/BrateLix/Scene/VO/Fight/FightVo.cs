/*
 * A plain record of one attack: the attacker's id, type, position, hp and mp; the skill and its
 * level; the target's position, direction and id; a flag for the local player; and the list of
 * HitedVo entries it struck. It has no logic, and nothing here checks that the values are
 * consistent.
 */
using System.Collections.Generic;
using BralaVio.FightCorpse;

namespace BrateLix.Scene.VO.Fight
{
    /**
	 * 角色出手数据
	 */
    public class FightVo
    {


        /** 角色攻击ID */
        public int type;

        public int attackId;
        /** 角色X轴坐标 */
        public int x;
        /** 角色Y轴坐标 */
        public int y;

        /** 角色血量 */
        public int attackhp;
        /** 角色法力 */
        public int attackmp;

        /** 攻击使用技能 */
        public int skill;

        public int skill_level;
        /** 目标X轴坐标 */
        public int target_x;
        /** 目标Y轴坐标 */
        public int target_y;
        /** 目标方向 */
        public int target_direct;

        /** 目标ID */
        public int targetId;
        /** 是否玩家 true玩家本人*/
        public bool isClient;

        /** 被伤害对像列表 */
        public List<HitedVo> hitedList;

    }
}
