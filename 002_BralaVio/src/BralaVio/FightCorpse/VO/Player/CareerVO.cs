using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Player
{
    [ProtoContract]
    public class CareerVO
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int energy_time;
    }
}
