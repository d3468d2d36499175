/*
 * One chat or notice line that ChatManager raises to its listeners.
 */
namespace BrateLix.Scene.Chat.Model.Vo
{
    public class ChatVo
    {
        /** 0系统 1玩家 */
        public int type;
        public int vip;
        public string nickname;
        public string content;
    }
}
