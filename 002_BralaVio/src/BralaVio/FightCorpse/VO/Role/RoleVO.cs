/*
 * A protobuf-net record of a job integer and a dec string.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Role
{
    [ProtoContract]
    public class RoleVO
    {
        [ProtoMember(1)]
        public int job;
        [ProtoMember(2)]
        public string dec;
    }
}
