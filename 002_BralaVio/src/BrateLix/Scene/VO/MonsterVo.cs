/*
 * Defines monster data on top of LiveThingVo, with stat, effect, sound and display fields, plus
 * MostLevelVO, a protobuf-net contract holding one level row of stats. MonsterVo redeclares name
 * and anti_1 to anti_6, which hide the base members of the same names. Code typed as LiveThingVo
 * reads the base members, and code typed as MonsterVo reads these fields, so a value set through
 * one type is not seen through the other.
 */
using System.Collections.Generic;
using BrateLix.Scene.VO.Fight;
using ProtoBuf;

namespace BrateLix.Scene.VO
{
    /** 怪物 */
    public class MonsterVo : LiveThingVo
    {

        /** 怪物类型 */
        public int type;

        /** 怪物ID */
        public int mid;

        /** 名称 */
        public string name;

        /** 物理模型 */
        public string modleId;

        /** 攻击力 */
        public int attack;

        /** 防御力 */
        public int def;

        /** 等级 */
        public int lv;

        /** 攻击范围 */
        public float att_area;

        /** 巡逻范围 */
        public float trace_area;

        /** 命中 */
        public int hit;

        /** 闪避 */
        public int dodge;

        /** 暴击 */
        public int crit;

        /** 暴免 */
        public int anti_crit;

        /** 速度 */
        public float speed;

        /** 攻速 */
        public float att_speed;

        /** 重生时间 */
        public float retime;

        /** 抗性1 */
        public float anti_1;

        /** 抗性2 */
        public float anti_2;

        /** 抗性3 */
        public float anti_3;

        /** 抗性4 */
        public float anti_4;

        /** 抗性5 */
        public float anti_5;

        /** 抗性6 */
        public float anti_6;

        /** 皮肤ID */
        public string skinId = string.Empty;

        /** 怪物描述 */
        public string intro = string.Empty;

        /** 显示头像 */
        public string icon = string.Empty;

        /** 碰撞特效ID */
        public string effect = string.Empty;

        /** 死亡特效ID */
        public int dieHitId;

        /** 禁锢特效ID*/
        public string control = string.Empty;

        /** 死亡音效ID */
        public int dieSound;

        /** 死亡停顿时间 */
        public float deathTime;

        /** 暴击碰撞特效ID */
        public int critHitId;

        /** 击打音效 */
        public int hitSound;

        /** update类型 */
        public int effectType;

        /** 是否召唤生成 */
        public int summon;

        /** 机器人名字 */
        public List<string> brNames;

        /** 机器人血量 */
        public List<float> brBlood;

        /** 动作速度 */
        public float relSpeed = 1;

        public float scale = 1;

        public float height;

        /// <summary>
        /// Skill levels keyed by skill id; getlevel reads from here.
        /// </summary>
        public Dictionary<int, MstSkillVO> skillDic = new Dictionary<int, MstSkillVO>();

        /// <summary>
        /// Returns the stored level for a known id and 1 otherwise, so a skill missing from
        /// skillDic counts as level 1.
        /// </summary>
        public int getlevel(int id)
        {
            if (skillDic.ContainsKey(id))
            {
                return skillDic[id].level;
            }
            return 1;
        }
    }


    /// <summary>
    /// The tags identify fields in stored data and must stay fixed. skillid and skilllv arrive as
    /// single strings, and no parsing of them happens in this class.
    /// </summary>
    [ProtoContract]
    public class MostLevelVO
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int hp;
        [ProtoMember(3)]
        public int attack;
        [ProtoMember(4)]
        public int def;
        [ProtoMember(5)]
        public int hit;
        [ProtoMember(6)]
        public int dodge;
        [ProtoMember(7)]
        public int crit;
        [ProtoMember(8)]
        public int anti_crit;
        [ProtoMember(9)]
        public float anti_1;
        [ProtoMember(10)]
        public float anti_2;
        [ProtoMember(11)]
        public float anti_3;
        [ProtoMember(12)]
        public float anti_4;
        [ProtoMember(13)]
        public float anti_5;
        [ProtoMember(14)]
        public float anti_6;
        [ProtoMember(15)]
        public string skillid = string.Empty;
        [ProtoMember(16)]
        public string skilllv = string.Empty;
    }
}
