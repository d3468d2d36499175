/*
 * A city's star award row; status is run-time only, not read.
 */
using ProtoBuf;

namespace BrateLix.Scene.VO.map
{
    [ProtoContract]
    public class FuBenAwardVO
    {
        [ProtoMember(1)]
        public int cityid;
        [ProtoMember(2)]
        public int star;

        /** 2已领取 */
        public int status;
    }
}
