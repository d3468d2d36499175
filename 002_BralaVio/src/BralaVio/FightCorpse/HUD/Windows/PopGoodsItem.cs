/*
 * Shows "+value" with a gold or drop icon, tweens this object in world space to the given position
 * over FLY_TIME, then pulses the target counter and destroys itself.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// A picked-up amount that flies to its counter, then is gone.
    /// </summary>
    public class PopGoodsItem : MonoBehaviour
    {
        private const float FLY_TIME = 0.6f;

        public UILabel labValue;
        public GameObject goldIcon;
        public GameObject dropIcon;

        private ValueItem target;

        /// <summary>
        /// type is a YLGlobal.ResourcesType.
        /// </summary>
        public void SetData(Vector3 targetWorldPos, int type, ValueItem target, int value)
        {
            this.target = target;
            labValue.text = "+" + value;
            // A type that is neither GOLD nor DROP leaves both icons hidden.
            goldIcon.SetActive(type == (int)YLGlobal.ResourcesType.GOLD);
            dropIcon.SetActive(type == (int)YLGlobal.ResourcesType.DROP);
            TweenPosition tp = TweenPosition.Begin(gameObject, FLY_TIME, targetWorldPos, true);
            // The one-shot callback runs OnFlyEnd once, when the tween ends.
            EventDelegate.Add(tp.onFinished, OnFlyEnd, true);
        }

        private void OnFlyEnd()
        {
            target.Play();
            Destroy(gameObject);
        }
    }
}
