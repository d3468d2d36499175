/*
 * A protobuf-net record carrying a single key string under field tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Equip
{
    [ProtoContract]
    public class EquipUpStarProVO
    {
        [ProtoMember(1)]
        public string key = string.Empty;
    }
}
