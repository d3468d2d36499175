/*
 * A protobuf-net record carrying only an integer id under tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Sociaty
{
    [ProtoContract]
    public class SociatySuperviseVO
    {
        [ProtoMember(1)]
        public int id;
    }
}
