/*
 * Claims a drop by its code string, with price, an equip flag, and part and skill id lists that
 * start null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class CCMD30005 : BaseCommand
    {
        [ProtoMember(1)]
        public string code;
        [ProtoMember(2)]
        public string price;
        [ProtoMember(3)]
        public bool isEquip;
        [ProtoMember(4)]
        public List<int> partList;
        [ProtoMember(5)]
        public List<int> skillIdList;
    }
}
