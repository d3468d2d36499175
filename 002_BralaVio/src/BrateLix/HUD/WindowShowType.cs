/*
 * A one-member enum naming how a window is shown.
 */
namespace BrateLix.HUD
{
    public enum WindowShowType
    {
        SHOW
    }
}
