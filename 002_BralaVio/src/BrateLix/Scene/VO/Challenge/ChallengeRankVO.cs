/*
 * A plain data row for a challenge ranking: player id, nickname, VIP flag, career, level and wave.
 */
namespace BrateLix.Scene.VO.Challenge
{
    public class ChallengeRankVO
    {
        public int player_id;
        public bool isVip;
        public string nickname;
        public int career;
        public int level;
        public int wave;
        public ChallengeRankVO()
        {

        }
    }
}
