/*
 * A skill's table row, read by protobuf-net with tags 1 to 12, with its per-level LevelVo rows in
 * levs. It also carries the player's run-time state in id, level and status. levelVo() passes
 * level to getLevelVo, which looks up that key.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BrateLix.Scene.VO.Skill
{
    [ProtoContract]
    public class SkillVo
    {
        /** 技能类型ID */
        [ProtoMember(1)]
        public int skill_id;
        /** 1主动 */
        [ProtoMember(2)]
        public int acttype;
        [ProtoMember(3)]
        public int type;
        [ProtoMember(4)]
        public int hitid;
        [ProtoMember(5)]
        public int target;
        [ProtoMember(6)]
        public int itrptHit;
        [ProtoMember(7)]
        public string itrpthitIds = string.Empty;
        [ProtoMember(8)]
        public string[] itrptIds;
        [ProtoMember(9)]
        public int interrupt;
        [ProtoMember(10)]
        public string icon = string.Empty;
        [ProtoMember(11)]
        public float effectCd;
        [ProtoMember(12)]
        public Dictionary<int, LevelVo> levs;

        /// <summary>
        /// The player's skill state; not read from the table.
        /// </summary>
        public int id;
        public int level;
        public int status;

        /// <summary>
        /// The row for the current level, or null when levs has none.
        /// </summary>
        public LevelVo levelVo()
        {
            return getLevelVo(level);
        }

        public LevelVo getLevelVo(int lev)
        {
            // levs is not checked for null, so it must be set before this is called. With levs
            // keys {1, 2}, getLevelVo(3) gives null.
            if (levs.ContainsKey(lev))
            {
                return levs[lev];
            }
            return null;
        }

        public SkillVo Clone()
        {
            // MemberwiseClone makes a shallow copy: the clone shares levs and itrptIds with this
            // row. Only value fields such as level and status become its own, so changing the
            // clone's level leaves this row unchanged.
            return (SkillVo)MemberwiseClone();
        }
    }
}
