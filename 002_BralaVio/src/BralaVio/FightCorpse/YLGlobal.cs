/*
 * Holds ResourcesType, whose implicit values are GOLD as 0 and DROP as 1.
 */
namespace BralaVio.FightCorpse
{
    public class YLGlobal
    {
        public enum ResourcesType
        {
            GOLD,
            DROP
        }
    }
}
