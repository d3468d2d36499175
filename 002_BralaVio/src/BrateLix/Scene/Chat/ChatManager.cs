using System;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene.Chat.Model.Vo;

namespace BrateLix.Scene.Chat
{
    /// <summary>
    /// Takes the notices and chat lines of the 15500 replies: it keeps the newest id for the next
    /// request and raises each line in order.
    /// </summary>
    public class ChatManager : BaseManager
    {
        private static readonly ChatManager _instance = new ChatManager();
        public static ChatManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 最后收到的消息ID
        /// </summary>
        public int lastMessageId;

        public event Action<ChatVo> OnReciveChatMessageDelegateEvent;

        public override void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case NetCommand.CMD_15500:
                    SCMD15500 reply = (SCMD15500)data;
                    if (reply.id > lastMessageId)
                    {
                        lastMessageId = reply.id;
                    }
                    foreach (ChatVo chatVo in reply.chatList)
                    {
                        if (OnReciveChatMessageDelegateEvent != null)
                        {
                            OnReciveChatMessageDelegateEvent(chatVo);
                        }
                    }
                    break;
            }
        }
    }
}
