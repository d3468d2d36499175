/*
 * An empty protobuf-net contract with no fields declared in it.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Sociaty
{
    [ProtoContract]
    public class SociatyTremVO
    {
    }
}
