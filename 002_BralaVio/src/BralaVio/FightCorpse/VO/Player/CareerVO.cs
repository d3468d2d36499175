/*
 * A protobuf-net record of a career's id, its energy_time, its starting gun body and its starting
 * combat stats, hp through crit_hurt. The fields are tagged 1 to 10 in declaration order.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Player
{
    [ProtoContract]
    public class CareerVO
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int energy_time;
        /** 初始枪身 */
        [ProtoMember(3)]
        public int gunBodyId;
        /** 初始属性 */
        [ProtoMember(4)]
        public int hp;
        [ProtoMember(5)]
        public int attack;
        [ProtoMember(6)]
        public int def;
        [ProtoMember(7)]
        public int hit;
        [ProtoMember(8)]
        public int dodge;
        [ProtoMember(9)]
        public int crit;
        [ProtoMember(10)]
        public int crit_hurt;
    }
}
