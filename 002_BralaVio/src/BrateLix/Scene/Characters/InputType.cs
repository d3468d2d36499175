/*
 * Enum with two input kinds, MOVE and ALL.
 */
namespace BrateLix.Scene.Characters
{
    public enum InputType
    {
        MOVE,
        ALL
    }
}
