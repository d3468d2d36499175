/*
 * Asks to claim the reward of one task, named by task_id.
 */
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class CCMD15608 : BaseCommand
    {
        [ProtoMember(1)]
        public int task_id;
    }
}
