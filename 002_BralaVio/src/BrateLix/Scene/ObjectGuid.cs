/*
 * Value type with no fields; every instance equals its default.
 */
namespace BrateLix.Scene
{
    public struct ObjectGuid
    {
    }
}
