/*
 * Alert kinds for AlertWindow.Show; only OKAndCancel makes the Cancel button visible.
 */
namespace BrateLix.HUD.Windows
{
    public enum AlertMessageType
    {
        TIP,
        OKAndCancel,
        ErrorMessage
    }
}
