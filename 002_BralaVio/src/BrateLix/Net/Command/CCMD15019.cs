/*
 * Request body for command 15019, carrying a type and an id.
 */
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class CCMD15019 : BaseCommand
    {
        [ProtoMember(1)]
        public int type;
        [ProtoMember(2)]
        public int id;
    }
}
