/*
 * Daily check-in request; id is the only field sent.
 */
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class CCMD61000 : BaseCommand
    {
        [ProtoMember(1)]
        public int id;
    }
}
