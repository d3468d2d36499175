/*
 * Callback type that hands a chosen number to its listener.
 */
namespace BrateLix.HUD.Windows
{
    public delegate void SelNumDelegateEvent(int num);
}
