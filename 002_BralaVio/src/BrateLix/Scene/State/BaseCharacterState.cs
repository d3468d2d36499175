using UnityEngine;
using System.Collections.Generic;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Animations;

namespace BrateLix.Scene.State
{
    /// <summary>
    /// 玩家状态基类
    /// </summary>
    public class BaseCharacterState : MonoBehaviour
    {
		
        //人物实体
        public Character owner;

		[HideInInspector] /// <summary>
		/// 锁定状态集合.
		/// 用于锁定状态时解锁状态（全解）
		/// 当锁定A状态时，发现还有A状态解锁了其他状态未解锁 发生了情况，会把解锁状态List添加到锁定状态List当中
		/// </summary>
		public List<BaseCharacterState> mLockStateList = new List<BaseCharacterState>();
		/// <summary>
		/// 停止移动
		/// </summary>
        public bool stopRun;

        public BaseAnimationCtrl animationContrl;
		
		//锁定次数
		private int LockTimes = 0;

		
		/// <summary>
		/// Each call adds one lock and disables the component.
		/// </summary>
		public virtual void Lock(){
			this.LockTimes = this.LockTimes + 1;
			if (this.transform != null) {
				this.enabled = false;
			}
		}

		/// <summary>
		/// Re-enables when the last lock is taken off. LockTimes is clamped so that extra unlocks
		/// never push it below zero.
		/// </summary>
		public virtual void UnLock(){
			if (this.transform != null && this.LockTimes <= 1) {
				this.enabled = true;
			}
			this.LockTimes = this.LockTimes - 1;
			if (this.LockTimes <= 0) {
				this.LockTimes = 0;
			}
		}

        /// <summary>
        /// 开始状态
        /// </summary>
        public virtual void StartState()
        { }
        /// <summary>
        /// 结束状态
        /// </summary>
        public virtual void EndState()
        { }
    }
}
