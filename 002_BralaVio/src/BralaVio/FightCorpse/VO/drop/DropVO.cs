/*
 * A protobuf-net drop row. serverKey has no tag, so protobuf-net does not serialize it. Clone is
 * shallow: the copy shares the items list until it is given a list of its own.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.drop
{
    [ProtoContract]
    public class DropVO
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public List<ItemVO> items;
        [ProtoMember(3)]
        public float price;
        [ProtoMember(4)]
        public string payid;
        [ProtoMember(5)]
        public string msg1;
        [ProtoMember(6)]
        public string msg2;
        public string serverKey = string.Empty;

        public DropVO Clone()
        {
            return (DropVO)MemberwiseClone();
        }
    }
}
