/*
 * A protobuf-net record with one integer, level, as field tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Equip
{
    [ProtoContract]
    public class MaxAttributeVO
    {
        [ProtoMember(1)]
        public int level;
    }
}
