/*
 * A protobuf-net record holding a single level integer as tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO
{
    [ProtoContract]
    public class VIPVO
    {
        [ProtoMember(1)]
        public int level;
    }
}
