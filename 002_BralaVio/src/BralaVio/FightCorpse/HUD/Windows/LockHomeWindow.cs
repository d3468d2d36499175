using BrateLix.HUD.Windows;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// Blocks input on the home screen while a feature-unlock effect plays: its full-screen
    /// collider sits above every other window and takes the touches.
    /// </summary>
    public class LockHomeWindow : BaseWindow
    {
        public override void OnStart()
        {
            base.OnStart();
            ShowOnTop();
        }
    }
}
