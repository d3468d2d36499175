/*
 * A protobuf-net record of a name, empty by default, and a sex integer.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Role
{
    [ProtoContract]
    public class RandNameVo
    {
        [ProtoMember(1)]
        public string name = string.Empty;
        [ProtoMember(2)]
        public int sex;
    }
}
