/*
 * An empty plain class with no fields or methods of its own.
 */
namespace BralaVio.FightCorpse.VO.Sociaty
{
    public class SociatyVO
    {
    }
}
