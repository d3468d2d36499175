/*
 * One level's stat row read by protobuf-net: whole amounts as ints and pre_ amounts as floats. It
 * is the value type of SkillVo.levs, keyed there by level.
 */
using ProtoBuf;

namespace BrateLix.Scene.VO.Skill
{
    [ProtoContract]
    public class LevelVo
    {
        [ProtoMember(1)]
        public int hp;
        /// <summary>
        /// pre_hp sits between hp and hurt on tag 2. Protobuf-net matches fields by tag number, so
        /// renumbering any tag breaks reading of data already stored.
        /// </summary>
        [ProtoMember(2)]
        public float pre_hp;
        [ProtoMember(3)]
        public int hurt;
        [ProtoMember(4)]
        public int def;
        [ProtoMember(5)]
        public int crit_hurt;
        [ProtoMember(6)]
        public int hit;
        [ProtoMember(7)]
        public int dodge;
        [ProtoMember(8)]
        public int ten;
        [ProtoMember(9)]
        public int crit;
        [ProtoMember(10)]
        public int penetration;
        [ProtoMember(11)]
        public float pre_hurt;
        [ProtoMember(12)]
        public float pre_def;
        [ProtoMember(13)]
        public float pre_hit;
        [ProtoMember(14)]
        public float pre_dodge;
        [ProtoMember(15)]
        public float pre_ten;
        [ProtoMember(16)]
        public float pre_crit;
    }
}
