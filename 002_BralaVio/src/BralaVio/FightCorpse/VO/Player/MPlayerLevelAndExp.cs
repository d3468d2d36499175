using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Player
{
    [ProtoContract]
    public class MPlayerLevelAndExp
    {
        [ProtoMember(1)]
        public int level;
    }
}
