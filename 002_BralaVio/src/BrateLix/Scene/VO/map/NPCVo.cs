/*
 * A protobuf-net row that holds only an id, on tag 1.
 */
using ProtoBuf;

namespace BrateLix.Scene.VO.map
{
    [ProtoContract]
    public class NPCVo
    {
        [ProtoMember(1)]
        public int id;
    }
}
