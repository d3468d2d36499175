/*
 * A protobuf-net record whose MapId property is serialized as field tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Passing
{
    [ProtoContract]
    public class PassingVo
    {
        [ProtoMember(1)]
        public int MapId { get; set; }
    }
}
