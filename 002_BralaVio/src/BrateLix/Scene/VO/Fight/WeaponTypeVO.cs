/*
 * A protobuf-net contract that holds, for each weapon type, several int ids, a controller string,
 * a chargedid string and a float power value.
 */
using ProtoBuf;

namespace BrateLix.Scene.VO.Fight
{
    [ProtoContract]

    public class WeaponTypeVO
    {
        [ProtoMember(1)]
        public int type;
        [ProtoMember(2)]
        public int skillid;
        [ProtoMember(3)]
        public int changeClipId;
        [ProtoMember(4)]
        public int upgunid;
        [ProtoMember(5)]
        public string controller = string.Empty;
        [ProtoMember(6)]
        public string chargedid = string.Empty;
        [ProtoMember(7)]
        public int releaseid;
        [ProtoMember(8)]
        public float power; //武器伤害

    }
}
