/*
 * Keeps one lazily created shared instance holding a multicast list of parameterless callbacks.
 * Callers add or remove handlers with AddDelegate and RemoveDelegate, and any code can fire every
 * subscribed handler at once through RunDelegate.
 */
using BralaVio.FightCorpse.VO.Role;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene.Shop;
using BrateLix.HUD.Windows;
using BrateLix.Scene.Characters;
using SDK.Reference;
using SDK.UMeng;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class HomeInfoD
    {
        private static HomeInfoD _instance;
        public HomeInfoD() { }
        public static HomeInfoD Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HomeInfoD();
                }
                return _instance;
            }
        }

        public delegate void CZLiBaoDelegate();

        private CZLiBaoDelegate _czDelegate = null;
        public void AddDelegate(CZLiBaoDelegate fun)
        {
            _czDelegate += fun;
        }

        public void RemoveDelegate(CZLiBaoDelegate fun)
        {
            _czDelegate -= fun;
        }

        public void RunDelegate()
        {
            // With no subscribers the delegate field is null, so this check is what stops
            // RunDelegate from throwing when nothing is registered.
            if (_czDelegate != null)
                _czDelegate();
        }
    }
}
