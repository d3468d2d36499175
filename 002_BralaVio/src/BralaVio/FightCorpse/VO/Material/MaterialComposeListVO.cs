/*
 * An empty protobuf-net contract; it declares no fields at all.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Material
{
    [ProtoContract]
    public class MaterialComposeListVO
    {
    }
}
