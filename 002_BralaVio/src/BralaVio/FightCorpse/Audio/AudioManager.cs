using UnityEngine;
using Welrinex.GameBase.SDK;

namespace BralaVio.FightCorpse.Audio
{
    /// <summary>
    /// Plays sound effects on the AudioSource of the object they belong to, unless the player has
    /// turned sound effects off.
    /// </summary>
    public class AudioManager
    {
        private const string SOUND_PATH = "Sounds/";

        private static readonly AudioManager _instance = new AudioManager();
        public static AudioManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The host gets an AudioSource the first time it plays. A sound missing from the table
        /// (null) plays nothing.
        /// </summary>
        public void PlaySound(AudioVo audioVo, GameObject host)
        {
            if (audioVo == null || SoundManager.Instance.StopEffect)
            {
                return;
            }
            AudioSource source = host.GetComponent<AudioSource>();
            if (source == null)
            {
                source = host.AddComponent<AudioSource>();
            }
            source.PlayOneShot(Resources.Load(SOUND_PATH + audioVo.name, typeof(AudioClip)) as AudioClip);
        }
    }
}
