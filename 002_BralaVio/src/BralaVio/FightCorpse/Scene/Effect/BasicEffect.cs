using UnityEngine;

namespace BralaVio.FightCorpse.Scene.Effect
{
    /// <summary>
    /// The root of an effect prefab: plays and stops its particles and animations together.
    /// </summary>
    public class BasicEffect : MonoBehaviour
    {
        public void Play()
        {
            gameObject.SetActive(true);
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                particle.Play();
            }
            foreach (Animation anim in GetComponentsInChildren<Animation>(true))
            {
                anim.Play();
            }
        }

        /// <summary>
        /// The effect stays where it is, so Play can start it again.
        /// </summary>
        public void Stop()
        {
            foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
            {
                particle.Stop();
            }
            foreach (Animation anim in GetComponentsInChildren<Animation>(true))
            {
                anim.Stop();
            }
        }
    }
}
