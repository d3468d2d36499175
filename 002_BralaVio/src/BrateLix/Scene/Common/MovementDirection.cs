/*
 * Enum with no named members; its only default value is 0.
 */
namespace BrateLix.Scene.Common
{
    public enum MovementDirection
    {
    }
}
