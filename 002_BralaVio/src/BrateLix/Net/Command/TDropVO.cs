/*
 * One drop record: the drop id, its code string and the dropped ids packed in itemStr.
 */
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class TDropVO
    {
        [ProtoMember(1)]
        public int drop_id;
        [ProtoMember(2)]
        public string code;
        /** '|'分隔的掉落ID */
        [ProtoMember(3)]
        public string itemStr;
    }
}
