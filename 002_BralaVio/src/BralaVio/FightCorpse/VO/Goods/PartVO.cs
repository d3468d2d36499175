/*
 * A protobuf-net record holding one goods_id as field tag 1.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Goods
{
    [ProtoContract]
    public class PartVO
    {
        [ProtoMember(1)]
        public int goods_id;
    }
}
