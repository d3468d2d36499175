/*
 * One check-in day row read through protobuf-net. status has no ProtoMember, so it starts at 0
 * until DialyCheckManager sets it.
 */
using ProtoBuf;

namespace BrateLix.Scene.DialyCheck
{
    [ProtoContract]
    public class DialyCheckVO
    {
        [ProtoMember(1)]
        public int id;
        /** 0未达到签到条件 1已达到条件未签到 2已签到 */
        public int status;
        /** 物品原型ID */
        [ProtoMember(2)]
        public int goods;
        [ProtoMember(3)]
        public int num;
    }
}
