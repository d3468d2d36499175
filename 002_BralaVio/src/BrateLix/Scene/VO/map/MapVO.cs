/*
 * A level read by protobuf-net as its id, boss sound and area. The other fields hold run-time
 * open, pass and level state plus three star and status pairs, none of them serialized.
 */
using ProtoBuf;

namespace BrateLix.Scene.VO.map
{
    /** 关卡 */
    [ProtoContract]
    public class MapVO
    {
        [ProtoMember(1)]
        public int id;
        /** Boss出现音效 */
        [ProtoMember(2)]
        public int bossAppear;
        /** 区域: the player's start and the monsters */
        [ProtoMember(3)]
        public AreaVO area;

        public bool isOpened;
        public bool isPass;
        public int isShow;
        public int passLevel;
        public int star_1;
        public int star_2;
        public int star_3;
        public int status_1;
        public int status_2;
        public int status_3;
    }
}
