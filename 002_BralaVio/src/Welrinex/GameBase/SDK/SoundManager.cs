using UnityEngine;

namespace Welrinex.GameBase.SDK
{
    /// <summary>
    /// The sound switches, true = muted. They start as the player last set them
    /// (SoundGlobalManager keeps them in PlayerPrefs).
    /// </summary>
    public class SoundManager
    {
        private static SoundManager _instance;
        public static SoundManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SoundManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 关闭背景音乐
        /// </summary>
        public bool StopBg;

        /// <summary>
        /// 关闭音效
        /// </summary>
        public bool StopEffect;

        public SoundManager()
        {
            StopBg = PlayerPrefs.GetInt(SoundGlobalManager.STOP_BG_KEY, 0) == 1;
            StopEffect = PlayerPrefs.GetInt(SoundGlobalManager.STOP_EFFECT_KEY, 0) == 1;
        }
    }
}
