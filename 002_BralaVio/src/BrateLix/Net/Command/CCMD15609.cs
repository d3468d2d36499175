/*
 * Marks the listed tasks as read; task_ids starts null here.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace BrateLix.Net.Command
{
    [ProtoContract]
    public class CCMD15609 : BaseCommand
    {
        [ProtoMember(1)]
        public List<int> task_ids;
    }
}
