using UnityEngine;

namespace Welrinex.GameBase.SDK
{
    /// <summary>
    /// Turns the background music and the sound effects off (true) or on (false), and keeps the
    /// choice in PlayerPrefs so that it holds after a restart.
    /// </summary>
    public class SoundGlobalManager
    {
        internal const string STOP_BG_KEY = "STOP_BG";
        internal const string STOP_EFFECT_KEY = "STOP_EFFECT";

        private static SoundGlobalManager _instance;
        public static SoundGlobalManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SoundGlobalManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The background music is what plays in a loop; every looping source is muted or
        /// unmuted with it.
        /// </summary>
        public void StartUpBg(bool isStop)
        {
            SoundManager.Instance.StopBg = isStop;
            foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
            {
                if (source.loop)
                {
                    source.mute = isStop;
                }
            }
            PlayerPrefs.SetInt(STOP_BG_KEY, isStop ? 1 : 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// AudioManager reads the switch before each sound effect.
        /// </summary>
        public void StartUpEffect(bool isStop)
        {
            SoundManager.Instance.StopEffect = isStop;
            PlayerPrefs.SetInt(STOP_EFFECT_KEY, isStop ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
