/*
 * Int constants for command ids; a reply uses its request's number, as SCMD15500 answers
 * CCMD15500. Each value is below 65536, so a constant can be passed to SendData's ushort parameter
 * without a cast.
 */
namespace BrateLix.Net
{
    public class NetCommand
    {
        /** 商城购买 */
        public const int CMD_15019 = 15019;
        /** 公告和消息 */
        public const int CMD_15500 = 15500;
        /** 任务列表 */
        public const int CMD_15607 = 15607;
        /** 领取任务奖励 */
        public const int CMD_15608 = 15608;
        /** 任务已读 */
        public const int CMD_15609 = 15609;
        /** 副本结算 */
        public const int CMD_15305 = 15305;
        public const int CMD_30000 = 30000;
        /** 新手引导步骤 */
        public const int CMD_30001 = 30001;
        /** 领取掉落 */
        public const int CMD_30005 = 30005;
        public const int CMD_30007 = 30007;
        /** 领取试用武器 */
        public const int CMD_30011 = 30011;
        /// <summary>
        /// Same value as CommandEnum.SCMD30014, so either name gives this id.
        /// </summary>
        public const int CMD_30014 = 30014;
        /** 更换角色 */
        public const int CMD_30018 = 30018;
        /** 每日签到 */
        public const int CMD_61000 = 61000;
    }
}
