using ProtoBuf;

namespace BrateLix.Scene.VO.map
{
    [ProtoContract]
    public class AreaVO
    {
        /** "x,y,z" */
        [ProtoMember(1)]
        public string playerPos;
        /** 怪物ID "101,101,102" */
        [ProtoMember(2)]
        public string monsterIds = string.Empty;
        /** 怪物位置, one "x,y,z" for each monster id, '|'-separated */
        [ProtoMember(3)]
        public string monsterPos = string.Empty;
    }
}
