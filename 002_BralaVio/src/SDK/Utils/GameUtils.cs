/*
 * Bridges to an Android Java helper class through Unity's Java wrappers: Init hands the helper the
 * current Unity activity once, and OnExit notifies it on shutdown. The _init flag links the two,
 * so OnExit does nothing unless Init succeeded on Android.
 */
using UnityEngine;

namespace SDK.Utils
{
    public class GameUtils
    {
        private bool _init = false;

        private static readonly GameUtils _instance = new GameUtils();
        public static GameUtils Instance
        {
            get { return _instance; }
        }

        public void Init()
        {
            // Repeated calls return early, so the activity is passed only once.
            if (_init) return;

            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    using (var helper = new AndroidJavaClass("com.bribevo.gameutils.Helper"))
                    {
                        helper.CallStatic("setMainActvity", jo);

                        // Set only after the Java call returns; on other platforms, or if the call
                        // throws, it stays false.
                        _init = true;
                    }
                }
            }
        }

        public void OnExit()
        {
            if (!_init) return;

            if (Application.platform == RuntimePlatform.Android)
            {
                using (var helper = new AndroidJavaClass("com.bribevo.gameutils.Helper"))
                {
                    helper.CallStatic("onExit");
                }
            }
        }
    }
}
