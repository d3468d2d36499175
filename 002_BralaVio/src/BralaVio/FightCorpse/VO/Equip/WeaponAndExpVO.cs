/*
 * A protobuf-net record with a single level field as tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Equip
{
    [ProtoContract]
    public class WeaponAndExpVO
    {
        [ProtoMember(1)]
        public int level;
    }
}
