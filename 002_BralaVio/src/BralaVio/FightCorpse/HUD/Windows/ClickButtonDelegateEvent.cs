/*
 * Declares a callback type that takes no arguments and returns nothing.
 */
namespace BralaVio.FightCorpse.HUD.Windows
{
    public delegate void ClickButtonDelegateEvent();
}
