/*
 * A protobuf-net record with a single goods_id under field tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Material
{
    [ProtoContract]
    public class MaterialComposeVO
    {
        [ProtoMember(1)]
        public int goods_id;
    }
}
