namespace BrateLix.Scene.VO.Challenge
{
    /// <summary>
    /// restore_time and last_time are plain ints; this class does no time conversion.
    /// </summary>
    public class PlayerChallengeInfoVO
    {
        public int left_times;//剩余挑战次数
        public int sum_times;//总次数
        public int wave;//最大记录
        public int score;//积分
        public int total_times;//	可挑战总次数
        public int restore_time;//	下一次次数恢复的时间
        public int last_time;//上次挑战时间戳
        public int rank;//排名

        public PlayerChallengeInfoVO()
        {

        }
    }
}
