using System.Collections.Generic;
using ProtoBuf;
using BrateLix.Scene.Chat.Model.Vo;

namespace BrateLix.Net.Command
{
    /// <summary>
    /// Reply to 15500: the notices and chat lines newer than the requested id, oldest first.
    /// </summary>
    [ProtoContract]
    public class SCMD15500 : BaseCommand
    {
        /** 最新一条消息的ID */
        [ProtoMember(1)]
        public int id;
        [ProtoMember(2)]
        public List<ChatVo> chatList = new List<ChatVo>();
    }
}
