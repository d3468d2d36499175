/*
 * A map's completion condition read by protobuf-net, with tags 1 to 4. objId, objNum, curNum and
 * lTime are run-time fields that are left out of the serialized data.
 */
using ProtoBuf;

namespace BrateLix.Scene.VO.map
{
    [ProtoContract]
    public class MapCompleteTypeVO
    {
        /** SceneVO的TIP_TYPE */
        [ProtoMember(1)]
        public int type;
        /** "objId|objNum" */
        [ProtoMember(2)]
        public string option = string.Empty;
        /** 分钟 */
        [ProtoMember(3)]
        public int time;
        [ProtoMember(4)]
        public string tip = string.Empty;

        public int objId;
        public int objNum;
        public int curNum;
        public float lTime;
    }
}
