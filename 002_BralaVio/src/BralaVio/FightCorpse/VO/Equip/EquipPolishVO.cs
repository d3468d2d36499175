/*
 * A protobuf-net record whose only field is a key, defaulting to empty.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Equip
{
    [ProtoContract]
    public class EquipPolishVO
    {
        [ProtoMember(1)]
        public string key = string.Empty;
    }
}
