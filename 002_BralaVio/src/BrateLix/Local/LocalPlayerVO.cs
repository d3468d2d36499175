using System.Collections.Generic;
using ProtoBuf;

namespace BrateLix.Local
{
    /// <summary>
    /// The player the local server keeps, saved with protobuf-net in persistentDataPath. Records
    /// are '|'-separated strings, like the tables' own ("id|num").
    /// </summary>
    [ProtoContract]
    public class LocalPlayerVO
    {
        /** 角色名, empty until a role is created */
        [ProtoMember(1)]
        public string name = string.Empty;
        [ProtoMember(2)]
        public int career;
        [ProtoMember(3)]
        public int sex;
        [ProtoMember(4)]
        public int level;
        [ProtoMember(5)]
        public int exp;
        [ProtoMember(6)]
        public int gold;
        [ProtoMember(7)]
        public int cash;
        [ProtoMember(8)]
        public int honour;
        [ProtoMember(9)]
        public int vipLevel;
        /** 新手礼包: 1 once bought */
        [ProtoMember(10)]
        public int xslb;
        [ProtoMember(11)]
        public int cloth;
        [ProtoMember(12)]
        public int gunBodyId;
        /** 初始属性 */
        [ProtoMember(13)]
        public int hp;
        [ProtoMember(14)]
        public int attack;
        [ProtoMember(15)]
        public int def;
        [ProtoMember(16)]
        public int hit;
        [ProtoMember(17)]
        public int dodge;
        [ProtoMember(18)]
        public int crit;
        [ProtoMember(19)]
        public int crit_hurt;

        /** 最后一个玩家物品ID */
        [ProtoMember(20)]
        public int lastGoodsId;
        /** 背包和身上装备: "id|goods_id|num|star|bagID|location|skillId|parts", parts ','-separated */
        [ProtoMember(21)]
        public List<string> goods = new List<string>();
        /** 技能类型ID; the player skill id is the place in the list plus one */
        [ProtoMember(22)]
        public List<int> skills = new List<int>();
        /** 已完成的新手步骤 */
        [ProtoMember(23)]
        public List<string> steps = new List<string>();

        /** 任务进度 and 任务状态, by task_id */
        [ProtoMember(24)]
        public Dictionary<int, int> taskNum = new Dictionary<int, int>();
        [ProtoMember(25)]
        public Dictionary<int, int> taskState = new Dictionary<int, int>();
        /** 日常任务的日期 yyyyMMdd */
        [ProtoMember(26)]
        public int taskDate;

        /** 签到月份 yyyyMM, 本月已签到天数, 最后签到日期 yyyyMMdd */
        [ProtoMember(27)]
        public int checkMonth;
        [ProtoMember(28)]
        public int checkDays;
        [ProtoMember(29)]
        public int checkDate;

        /** 最后一个掉落码 */
        [ProtoMember(30)]
        public int lastDropCode;
        /** 掉落 by code: "dropId|itemIds|claimed", itemIds ','-separated, claimed 0 or 1 */
        [ProtoMember(31)]
        public Dictionary<int, string> drops = new Dictionary<int, string>();
        /** 已领取的礼包 */
        [ProtoMember(32)]
        public List<int> liBaos = new List<int>();

        /** 关卡 by map id: "city_id|status_1|status_2|status_3|star_1|star_2|star_3" */
        [ProtoMember(33)]
        public Dictionary<int, string> maps = new Dictionary<int, string>();

        /** 试用武器礼包: 1 once claimed */
        [ProtoMember(34)]
        public int sylb;
        /** 试用武器, lent until its trial ends: "goods_id|parts|skills", ','-separated; empty when none */
        [ProtoMember(35)]
        public string tryWeapon = string.Empty;
    }
}
