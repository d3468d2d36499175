/*
 * Reports one beginner-guide step, identified by its string step.
 */
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class CCMD30001 : BaseCommand
    {
        [ProtoMember(1)]
        public string step;
    }
}
