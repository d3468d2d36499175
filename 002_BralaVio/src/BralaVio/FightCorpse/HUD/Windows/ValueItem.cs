using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// A counter of the fight HUD that pickups fly to.
    /// </summary>
    public class ValueItem : MonoBehaviour
    {
        private const float PLAY_TIME = 0.2f;

        /// <summary>
        /// Swells and settles back as a pickup reaches it.
        /// </summary>
        public void Play()
        {
            transform.localScale = Vector3.one * 1.3f;
            TweenScale.Begin(gameObject, PLAY_TIME, Vector3.one);
        }
    }
}
