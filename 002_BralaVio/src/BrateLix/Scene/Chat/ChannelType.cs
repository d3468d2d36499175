/*
 * Chat channel ids as int constants, each with a display label in a matching _STRING constant.
 * Nothing here maps an id to its label; callers pick the pair by name.
 */
using BralaVio.FightCorpse.Common;

namespace BrateLix.Scene.Chat
{
    public class ChannelType
    {
        /// <summary>
        /// These are C# const fields, so code that uses them has the value built in and must be
        /// rebuilt if a value changes.
        /// </summary>
        public const int TOTAL = 0;
        public const string TOTAL_STRING = "综合";
        public const int WORLD = 1;
        public const string WORLD_STRING = "世界";
        public const int HORDE = 2;
        public const string HORDE_STRING = "部落";
        //================================
        public const int SERVER = 2;
        public const string SERVER_STRING = "本服";
        public const int FACTION_INFO = 3;
        public const string FACTION_INFO_STRING = "氏族";
        public const int TEAM_GROUP = 4;
        public const string TEAM_GROUP_STRING = "队伍";
        public const int SCENE = 5;
        public const string SCENE_STRING = "场景";
        //================================
        public const int SPEAKING_TUBE = 6;
        public const string SPEAKING_TUBE_STRING = "传音";
        public const int SYSTEM_MESSAGE = 7;
        public const string SYSTEM_MESSAGE_STRING = "系统";
        public const int HEARSAY_MESSAGE = 8;
        public const string HEARSAY_MESSAGE_STRING = "传闻";
        public const int SYSTEM_TIPS = 9;
        public const string SYSTEM_TIPS_STRING = "提示";
        public const int PUBLIC_NOTICE = 10;
        public const string PUBLIC_NOTICE_STRING = "公告";
        public const int PRIVATE_CHAT = 11;
        public const string PRIVATE_CHAT_STRING = "私聊";
        public const int WEDDING = 12;
        public const string WEDDING_STRING = "婚礼";
    }
}
