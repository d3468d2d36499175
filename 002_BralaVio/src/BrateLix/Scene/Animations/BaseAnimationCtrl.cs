using UnityEngine;
using BrateLix.Scene.Characters;

namespace BrateLix.Scene.Animations
{
    /// <summary>
    /// The Animator of a character's model. Parameters: move (bool) and movespeed (float) while
    /// walking, showAction (int) for the victory pose; the skills set the others.
    /// </summary>
    public class BaseAnimationCtrl : MonoBehaviour
    {
        protected Character _owner;
        protected Animator _animator;

        public Animator Animator
        {
            get { return _animator; }
        }

        /// <summary>
        /// Takes the first Animator on the owner's model.
        /// </summary>
        public void Initialize(Character owner)
        {
            _owner = owner;
            _animator = owner.GetComponentInChildren<Animator>();
        }

        public void SetMove(bool isMove, float speed)
        {
            if (_animator == null)
            {
                return;
            }
            _animator.SetBool("move", isMove);
            _animator.SetFloat("movespeed", isMove ? speed : 0);
        }

        public void OnVictory(bool isVictory)
        {
            if (_animator == null)
            {
                return;
            }
            SetMove(false, 0);
            _animator.SetInteger("showAction", isVictory ? 1 : 0);
        }
    }
}
