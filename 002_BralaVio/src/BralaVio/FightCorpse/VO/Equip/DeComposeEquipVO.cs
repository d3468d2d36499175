/*
 * A protobuf-net record of a key and a materials string; both start empty rather than null.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Equip
{
    [ProtoContract]
    public class DeComposeEquipVO
    {
        [ProtoMember(1)]
        public string key = string.Empty;
        /** 分解所得材料 "goods_id|num,goods_id|num" */
        [ProtoMember(2)]
        public string materials = string.Empty;
    }
}
