/*
 * Asks to change the role, sending the chosen career.
 */
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class CCMD30018 : BaseCommand
    {
        [ProtoMember(1)]
        public int career;
    }
}
