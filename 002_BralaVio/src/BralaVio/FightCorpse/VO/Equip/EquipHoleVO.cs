/*
 * A protobuf-net record with a single integer, hole_num, under tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Equip
{
    [ProtoContract]
    public class EquipHoleVO
    {
        [ProtoMember(1)]
        public int hole_num;
    }
}
