/*
 * A plain record of seven member fields: id, name, job, level, sit, state and time.
 */
namespace BralaVio.FightCorpse.VO.Sociaty
{
    public class MemberVO
    {
        public int id;
        public string name;
        public int job;
        public int level;
        public int sit;
        public int state;
        public int time;
    }
}
