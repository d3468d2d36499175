/*
 * Currencies a window can list in mTitleInfo for its title bar.
 */
namespace BrateLix.HUD.Windows
{
    public enum TitleType
    {
        Gold,
        Cash,
        Hounor
    }
}
