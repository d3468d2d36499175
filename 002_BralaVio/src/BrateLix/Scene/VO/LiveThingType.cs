/*
 * An enum with a single member, Player, whose value is 0.
 */
namespace BrateLix.Scene.VO
{
    public enum LiveThingType
    {
        Player
    }
}
