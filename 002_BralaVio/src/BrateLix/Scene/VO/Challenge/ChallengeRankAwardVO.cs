/*
 * A plain data holder that pairs a rank string with an award string.
 */
namespace BrateLix.Scene.VO.Challenge
{
    public class ChallengeRankAwardVO
    {
        public string rank;//排名
        public string award;//道具（Id，数量）

        public ChallengeRankAwardVO()
        {

        }
    }
}
