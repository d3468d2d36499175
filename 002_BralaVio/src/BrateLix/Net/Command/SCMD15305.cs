/*
 * Dungeon settlement reply: the star rating earned, plus gold and exp gained.
 */
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class SCMD15305 : BaseCommand
    {
        /** 通关星级 */
        [ProtoMember(1)]
        public int star;
        /** 获得金币 */
        [ProtoMember(2)]
        public int gold;
        /** 获得经验 */
        [ProtoMember(3)]
        public int exp;
    }
}
