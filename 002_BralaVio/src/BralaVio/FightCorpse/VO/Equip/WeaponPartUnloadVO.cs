/*
 * A protobuf-net record pairing a star value with gold, tags 1 and 2.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Equip
{
    [ProtoContract]
    public class WeaponPartUnloadVO
    {
        [ProtoMember(1)]
        public int star;
        [ProtoMember(2)]
        public int gold;
    }
}
