/*
 * A class that holds one named integer constant, KFJS_INTO.
 */
namespace BralaVio.FightCorpse.Audio
{
    public class SoundsName
    {
        public const int KFJS_INTO = 1140;
    }
}
