using System;

namespace BrateLix.Scene.VO.Friend
{
    /** 好友数据 */
    public class FriendVO
    {

        /// <summary>
        /// 好友ID 
        /// </summary>
        public int id;
        /// <summary>
        /// 玩家ID
        /// </summary>
        public int player_id;
        /// <summary>
        /// vip等级，0表示非VIP
        /// </summary>
        public int vipLevel;
        /// <summary>
        /// 昵称
        /// </summary>
        public string nickname;
        /// <summary>
        /// 职业
        /// </summary>
        public int career;
        /// <summary>
        /// 等级
        /// </summary> 
        public int level;
        /// <summary>
        /// 论剑积分
        /// </summary>
        public int arena_score;
        /// <summary>
        /// 论剑胜场
        /// </summary>
        public int win;
        /// <summary>
        /// 友谊积分
        /// </summary>
        /// <returns></returns>
        public int state;

        /// <summary>
        /// 被复仇时间
        /// </summary>
        public DateTime flight_time;

        /** 是否vip */
        public bool isVip
        {

            // Derived from vipLevel, never stored; a level of 0 or below counts as non-VIP.
            get
            {
                return (vipLevel > 0);
            }
        }

        /// <summary>
        /// flight_time is DateTime.MinValue until set, and every int field starts at 0.
        /// </summary>
        public FriendVO()
        {

        }
    }
}
