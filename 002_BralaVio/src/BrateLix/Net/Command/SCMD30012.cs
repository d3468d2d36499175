/*
 * Reply naming a weapon by goods_id, with part and skill id lists that may be null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class SCMD30012 : BaseCommand
    {
        [ProtoMember(1)]
        public int goods_id;
        [ProtoMember(2)]
        public List<int> partList;
        [ProtoMember(3)]
        public List<int> skillIdList;
    }
}
