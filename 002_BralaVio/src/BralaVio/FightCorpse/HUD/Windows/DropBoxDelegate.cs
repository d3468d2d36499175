/*
 * Collects parameterless callbacks into one multicast delegate: Add and Remove combine them, and
 * Run invokes them all, doing nothing when none are registered. The static Instance lazily creates
 * and returns a single shared DOverDelegate.
 */
namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DropBoxDelegate
    {
        public delegate void DropDelegate();
        private DropDelegate _doDelegate;

        private static DOverDelegate _instance;
        public static DOverDelegate Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DOverDelegate();
                }
                return _instance;
            }
        }

        public void Add(DropDelegate fun)
        {
            _doDelegate += fun;
        }

        public void Remove(DropDelegate fun)
        {
            _doDelegate -= fun;
        }

        public void Run()
        {
            if (_doDelegate != null)
            {
                _doDelegate();
            }
        }
    }
}
