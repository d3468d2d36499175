using System.Collections.Generic;
using ProtoBuf;
using BrateLix.Scene.Task;

namespace BrateLix.Net.Command
{
    /// <summary>
    /// Reply to 15607: the player's tasks, each with its player task id, num, total_num and state.
    /// </summary>
    [ProtoContract]
    public class SCMD15607 : BaseCommand
    {
        [ProtoMember(1)]
        public List<TaskVO> taskList = new List<TaskVO>();
    }
}
