/*
 * A protobuf-net record carrying only an integer id under field tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Equip
{
    [ProtoContract]
    public class EquipLevelVO
    {
        [ProtoMember(1)]
        public int id;
    }
}
