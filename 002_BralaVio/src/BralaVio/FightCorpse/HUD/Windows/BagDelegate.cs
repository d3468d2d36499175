/*
 * A single shared hub lets bag screens notify each other through five multicast delegates: item
 * info, refresh by gun id, strengthen close, and home-info close and open. Each delegate has an
 * Add, Remove and Run method. Subscribers attach through Add and detach through Remove. Run
 * invokes all current subscribers, or does nothing when there are none.
 */
using BrateLix.Scene.VO.BackPack;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class BagDelegate
    {
        /// <summary>
        /// Created on the first read of Instance and kept afterwards, so every caller shares the
        /// same subscriber lists.
        /// </summary>
        private static BagDelegate _instance;

        private BagInfoDelegate _biDelegate;

        private ReFlushDelegate _rfDelegate;

        private StrengCloseDelegate _scDelegate;

        private HomeInfoCloseDelegate _hmDelegate;

        private HomeInfoOpenDelegate _hmoDelegate;

        public delegate void BagInfoDelegate(GoodsBasic basic);

        public delegate void ReFlushDelegate(int gunid);

        public delegate void StrengCloseDelegate();
        
        public delegate void HomeInfoCloseDelegate(bool b);

        public delegate void HomeInfoOpenDelegate(bool b);
        

        public static BagDelegate Instance
        {
            get
            {
                // Lazy creation: the instance exists only once something asks for it.
                if (_instance == null)
                {
                    _instance = new BagDelegate();
                }
                return _instance;
            }
        }
        public void AddDelegate(BagInfoDelegate fun)
        {
            // += appends to the invocation list, so adding the same handler twice makes it run
            // twice per RunDelegate; -= removes only the last matching occurrence.
            this._biDelegate += fun;
        }

        public void RemoveDelegate(BagInfoDelegate fun)
        {
            this._biDelegate -= fun;
        }

        public void RunDelegate(GoodsBasic basic)
        {
            // The field is null when nothing is subscribed or every handler was removed; invoking
            // it without this check would throw a NullReferenceException.
            if (_biDelegate != null)
            {
                _biDelegate(basic);
            }
        }

        public void AddReFlushDelegate(ReFlushDelegate fun)
        {
            this._rfDelegate += fun;
        }

        public void RemoveReFlushDelegate(ReFlushDelegate fun)
        {
            this._rfDelegate -= fun;
        }

        public void RunReFlushDelegate(int gunid)
        {
            if (_rfDelegate != null)
            {
                // Every subscribed handler receives the same gun id, in subscription order.
                _rfDelegate(gunid);
            }
        }

        public void AddStrengCloseDelegate(StrengCloseDelegate fun)
        {
            this._scDelegate += fun;
        }

        public void RemoveStrengCloseDelegate(StrengCloseDelegate fun)
        {
            this._scDelegate -= fun;
        }

        public void RunStrengCloseDelegate()
        {
            if (_scDelegate != null)
            {
                _scDelegate();
            }
        }

        /// <summary>
        /// HomeBtn close
        /// </summary>
        /// <param name="fun"></param>
        public void AddHomeInfoCloseDelegate(HomeInfoCloseDelegate fun)
        {
            this._hmDelegate += fun;
        }

        public void RemoveHomeInfoCloseDelegate(HomeInfoCloseDelegate fun)
        {
            this._hmDelegate -= fun;
        }

        public void RunHomeInfoCloseDelegate()
        {
            if (_hmDelegate != null)
            {
                // Close always passes false, while RunHomeInfoOpenDelegate passes true, so one
                // bool handler can serve both events by reading the flag.
                _hmDelegate(false);
            }
        }

        /// <summary>
        /// HomeBtn OPEN
        /// </summary>
        /// <param name="fun"></param>
        public void AddHomeInfoOpenDelegate(HomeInfoOpenDelegate fun)
        {
            this._hmoDelegate += fun;
        }

        public void RemoveHomeInfoOpenDelegate(HomeInfoOpenDelegate fun)
        {
            this._hmoDelegate -= fun;
        }

        public void RunHomeInfoOpenDelegate()
        {
            if (_hmoDelegate != null)
            {
                _hmoDelegate(true);
            }
        }
   
    }
}
