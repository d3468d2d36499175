/*
 * A plain pair of a name and a count, without protobuf attributes.
 */
namespace BralaVio.FightCorpse.VO.Sociaty
{
    public class DedicateVO
    {
        public string name;
        public int count;
    }
}
