/*
 * Claims the trial weapon by goods_id and star, with part and skill id lists that start empty, not
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class CCMD30011 : BaseCommand
    {
        [ProtoMember(1)]
        public int goods_id;
        [ProtoMember(2)]
        public int star;
        [ProtoMember(3)]
        public List<int> partList = new List<int>();
        [ProtoMember(4)]
        public List<int> skillIdList = new List<int>();
    }
}
