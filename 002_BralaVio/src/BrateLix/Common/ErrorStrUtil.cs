/*
 * Turns numeric result codes into the Chinese message text shown to the player, with one static
 * lookup per topic: teleport refusals, and task accept or complete results. Each method returns at
 * once for codes below its range, then switches over the codes it knows. Any code without a case,
 * including gaps inside a range, falls through with the initial empty string. No state is kept, so
 * both methods can be called from anywhere and in any order.
 */
namespace BrateLix.Common
{
    public class ErrorStrUtil
    {
        /// <summary>
        /// Codes cluster by cause: 11–16 are the player's own state (dead, blue name, combat,
        /// meditating, focused cultivation, mining), 21–22 are red-name and escort states, and
        /// 31–36 are places where teleport is blocked (instance, clan territory, arena and three
        /// more zones). For example, 13 returns the in-combat message, while 17 or 20 match no case
        /// and return empty.
        /// </summary>
        public static string getTransmitStr(int index)
        {
            // Every code below 11, such as 0 or a negative value, gets empty text before the
            // switch runs; the result is the same as for an unmatched code, only reached sooner.
            if (index < 11) return string.Empty;
            // Starts empty so that any code the switch does not list returns empty text rather
            // than null.
            string str = string.Empty;
            switch (index)
            {
                case 11:
                    {
                        str = "死亡状态不能传送";
                        break;
                    }
                case 12:
                    {
                        str = "蓝名状态不能传送";
                        break;
                    }
                case 13:
                    {
                        str = "战斗状态不能传送";
                        break;
                    }
                case 14:
                    {
                        str = "打坐状态不能传送";
                        break;
                    }
                case 15:
                    {
                        str = "凝神修炼状态不能传送";
                        break;
                    }
                case 16:
                    {
                        str = "挖矿状态不能传送";
                        break;
                    }
                case 21:
                    {
                        // The threshold in this message is only text; no sin value is checked
                        // here, because the caller decides which code to pass.
                        str = "红名（罪恶值>=450）状态不能传送";
                        break;
                    }
                case 22:
                    {
                        str = "运镖(跑商)状态不能传送";
                        break;
                    }
                case 31:
                    {
                        str = "副本不能传送";
                        break;
                    }
                case 32:
                    {
                        str = "氏族领地不能传送";
                        break;
                    }
                case 33:
                    {
                        str = "竞技场不能传送";
                        break;
                    }
                case 34:
                    {
                        str = "封神台不能传送";
                        break;
                    }
                case 35:
                    {
                        str = "秘境不能传送";
                        break;
                    }
                case 36:
                    {
                        str = "神岛不能传送";
                        break;
                    }
            }
            return str;
        }

        /// <summary>
        /// Codes 101–119 explain why a task cannot be accepted, 201–205 why it cannot be completed,
        /// and 200 and 206–212 cover escort, trade-run and marriage conditions; 100 means success
        /// and still yields a message. A code such as 150 lies inside the numeric span but has no
        /// case, so it returns empty.
        /// </summary>
        public static string getTaskStr(int index)
        {
            // Everything under 100 returns empty, so the teleport codes 11–36 never produce a task
            // message.
            if (index < 100) return string.Empty;
            string str = string.Empty;
            switch (index)
            {
                case 100:
                    {
                        str = "成功";
                        break;
                    }
                case 101:
                    {
                        str = "没有这个任务，不能接！";
                        break;
                    }
                // Code 102 maps to empty text, so a caller that treats an empty result as "no
                // message" cannot tell it apart from an unknown code.
                case 102:
                    {
                        str = string.Empty;
                        break;
                    }
                case 103:
                    {
                        str = "您的等级不足，不能接！";
                        break;
                    }
                case 104:
                    {
                        str = "您的部落不符合，不能接！";
                        break;
                    }
                case 105:
                    {
                        str = "您的职业不符合，不能接！";
                        break;
                    }
                case 106:
                    {
                        str = "前置任务未完成，不能接！";
                        break;
                    }
                case 107:
                    {
                        str = "不能重复接该任务！";
                        break;
                    }
                case 108:
                    {
                        str = "循环次数不对";
                        break;
                    }
                case 109:
                    {
                        str = "您还没有加入氏族，不能接！";
                        break;
                    }
                case 110:
                    {
                        str = "兑换物品数量不足！";
                        break;
                    }
                case 111:
                    {
                        str = "您的任务手续费不足，不能接！";
                        break;
                    }
                case 112:
                    {
                        str = "您的背包空间不足，不能接!";
                        break;
                    }
                case 113:
                    {
                        str = "超时";
                        break;
                    }
                case 114:
                    {
                        str = "已经有运镖任务";
                        break;
                    }
                case 115:
                    {
                        str = "今天接镖次数达到上限";
                        break;
                    }
                case 116:
                    {
                        str = "进入副本失败!不能接";
                        break;
                    }
                case 117:
                    {
                        str = "今天已经运完氏族镖，不能接";
                        break;
                    }
                case 118:
                    {
                        str = "您不是族长或者长老，不能接";
                        break;
                    }
                case 119:
                    {
                        str = "氏族运镖押金不足，不能接";
                        break;
                    }
                // 200 sits between the accept codes and the completion codes 201–205, yet it
                // reports a clan-escort refusal in battlefield state.
                case 200:
                    {
                        str = "战场状态不能氏族运镖";
                        break;
                    }
                case 201:
                    {
                        str = "任务未完成";
                        break;
                    }
                case 202:
                    {
                        str = "背包空间不足！不能完成";
                        break;
                    }
                case 203:
                    {
                        str = "没有加入氏族，不能完成";
                        break;
                    }
                case 204:
                    {
                        str = "任务押金不足！不能完成";
                        break;
                    }
                case 205:
                    {
                        str = "完成失败";
                        break;
                    }
                case 206:
                    {
                        str = "答题状态不能接镖";
                        break;
                    }
                case 207:
                    {
                        str = "运镖状态不能跑商";
                        break;
                    }
                case 208:
                    {
                        str = "当天跑商次数已满";
                        break;
                    }
                case 209:
                    {
                        str = "运镖（跑商）场景不符合，不能接";
                        break;
                    }
                case 210:
                    {
                        // 210 asks the player to wait and submit again; the minimum escort time it
                        // refers to is not enforced here.
                        str = "运镖时间过短，请稍候再提交任务";
                        break;
                    }
                case 211:
                    {
                        str = "跑商没有相应的商牌";
                        break;
                    }
                case 212:
                    {
                        str = "你没有结婚，不能接该任务";
                        break;
                    }
            }
            return str;
        }
    }
}
