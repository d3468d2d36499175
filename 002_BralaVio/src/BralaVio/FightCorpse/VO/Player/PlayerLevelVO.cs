/*
 * A protobuf-net record holding one level integer as field tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Player
{
    [ProtoContract]
    public class PlayerLevelVO
    {
        [ProtoMember(1)]
        public int level;
    }
}
