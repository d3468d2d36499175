/*
 * A protobuf-net row pairing a level with its exp, as tags 1 and 2.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Player
{
    [ProtoContract]
    public class MPlayerLevelAndExp
    {
        [ProtoMember(1)]
        public int level;
        /** 升到下一级所需经验 */
        [ProtoMember(2)]
        public int exp;
    }
}
