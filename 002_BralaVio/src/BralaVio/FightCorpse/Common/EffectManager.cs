using UnityEngine;
using BrateLix.Resources;

namespace BralaVio.FightCorpse.Common
{
    /// <summary>
    /// 场景特效: effect prefabs (Effects/&lt;name&gt;) placed in the world.
    /// </summary>
    public class EffectManager
    {
        private static readonly EffectManager _instance = new EffectManager();
        public static EffectManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The effect at position, turned to face forward (a zero forward keeps the prefab's turn).
        /// </summary>
        public GameObject CreateEffect(Vector3 position, string effectName, Vector3 forward)
        {
            GameObject effect = ResourcesManager.Instance.InstantiateEffect(effectName, position);
            if (forward != Vector3.zero)
            {
                effect.transform.forward = forward;
            }
            return effect;
        }

        /// <summary>
        /// An effect of a skill step on owner: offset is local to owner, or a world position when
        /// isWorld. A local effect moves with owner. It is played at once and removed after life
        /// seconds (0 keeps it).
        /// </summary>
        public GameObject CreateEffect(Transform owner, string effectName, Vector3 offset, bool isWorld, float life)
        {
            Vector3 position = isWorld ? offset : owner.TransformPoint(offset);
            GameObject effect = CreateEffect(position, effectName, owner.forward);
            if (!isWorld)
            {
                effect.transform.parent = owner;
            }
            BralaVio.FightCorpse.Scene.Effect.BasicEffect basicEffect = effect.GetComponent<BralaVio.FightCorpse.Scene.Effect.BasicEffect>();
            if (basicEffect != null)
            {
                basicEffect.Play();
            }
            if (life > 0)
            {
                Object.Destroy(effect, life);
            }
            return effect;
        }
    }
}
