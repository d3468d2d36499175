/*
 * A protobuf-net drop item tagged 1 to 7. isdrop has no tag, so protobuf-net never reads or writes
 * it; DropUtils.GetRotaryVO sets it on item copies.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.drop
{
    [ProtoContract]
    public class ItemVO
    {
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public int goods_id;
        [ProtoMember(3)]
        public int num;
        [ProtoMember(4)]
        public int star;
        /** YLGlobal.ResourcesType */
        [ProtoMember(5)]
        public int type;
        [ProtoMember(6)]
        public string icon;
        [ProtoMember(7)]
        public string name;
        public bool isdrop;
    }
}
