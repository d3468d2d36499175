/*
 * Base MonoBehaviour for a character's skills, meant to be extended through its virtual hooks. On
 * Start it caches the Character on the same object and derives target layers and tags from whether
 * that character is tagged "Monster". It then calls Reset, which finds the weapon bone transforms
 * and loads the gun's goods record. UseSkill by id looks the SkillVo up in the SkillManager
 * singleton and forwards it to the virtual overload, which records SkillID. LockCharacter sets a
 * lock flag and Stop clears it and raises unLockEvent.
 */
using UnityEngine; 
using BralaVio.FightCorpse.Scene.Effect;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO.Skill;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
namespace BrateLix.Scene.Skill
{
    public  class BaseSkill:MonoBehaviour
    {
		protected int  step= 0;
		protected int start = 0;
		protected int end = 0;
		protected BasicEffect _effect;
		protected GameObject _effObj;
		/// <summary>
		/// Passed to Character.LockPlayerInput by LockCharacter; subclasses may change it before
		/// locking.
		/// </summary>
		protected InputType mInputType = InputType.MOVE;
		protected Animator _animator;
		public int SkillID;
		protected SkillVo _skillVO;//技能vo
		protected Character character;
		protected LayerMask layerMask;
		protected LayerMask layerMap;
		protected string enmenyTag;
		protected string ownerTag;
		
		protected bool _isstop = false;
		
		protected Transform gun;
		protected GoodsBasic goodBasic;
		public bool playing;
		
		protected bool _moving = false;
		protected Transform fireTrans;
		protected Transform gunTrans;

		void Start()
		{
			character = this.gameObject.GetComponent<Character>();
			// A Monster targets only the Player layer; anything else targets Monster and Props
			// together. Example: with Monster on layer 9 and Props on layer 10, the mask is 512 |
			// 1024 = 1536.
			layerMask = (character.tag == "Monster") ? (1<<LayerMask.NameToLayer("Player"))
					: (1<<LayerMask.NameToLayer("Monster")) | (1<<LayerMask.NameToLayer("Props"));
			enmenyTag = (character.tag == "Monster") ? "Player" : "Monster";
			ownerTag = (character.tag == "Monster") ? "Monster" : "Player";
			// Single-layer mask for the "mapsystem" layer, kept apart from the target mask.
			layerMap = 1 << LayerMask.NameToLayer("mapsystem");
			Reset();
		}
        public void UseSkill(int skillId)
        {
            _skillVO = SkillManager.Instance.GetSkillVOByTypeId(skillId);
            UseSkill(_skillVO);
        }
		public virtual void UseSkill(SkillVo skillVO)
        {
			// The previous id is kept before SkillID is zeroed, so a null skillVO leaves SkillID
			// at 0 while the change check below still compares against the old id.
			int lastSkillID = SkillID;
			SkillID = 0;
			if (skillVO == null)
			{
				return;
			}
			_skillVO = skillVO;
			// playing is cleared only when the skill id changes; re-using the same skill keeps the
			// current playing flag.
			if (skillVO.skill_id != lastSkillID&&_skillVO!=null)
			{
				playing = false;
			}
			SkillID = skillVO.skill_id;
        }
		protected bool _islock = false;
		public bool islock{
			get{
				return _islock;
			}
		}

		public DaleteUnLockCharacter unLockEvent;
		
		public virtual void ChangeClip(int actId)
		{
			// Marks the skill as running again, undoing the flags that Stop set.
			playing = true;
			_isstop = false;
		}
		
		public virtual bool ChangeWeapon(bool isChange)
		{
			return true;
		}
		
		public virtual void UseAction(int skillid, Vector3 weaponPos, Vector3 firePos, bool moving)
		{
			// _moving is read later by SetAnimator, which turns attack value "10" into "1" while
			// moving.
			_moving = moving;
			UseAction(skillid, weaponPos, firePos);
		}
		
		public virtual void JustHit(int hitid)
		{
			
		}
		
		public virtual void JustAct(int actid)
		{
		}

		public virtual void OnDie()
		{
		}
		
		public virtual bool IsInSkill
		{
			get
			{
				return false;
			}
		}
		public Animator animator
		{
			set {
				_animator = value;
			}
		}
		
		public virtual void Passive(SkillVo skillVO)
		{
		}
		
		/// <summary>
		/// By default an action just looks the skill up by id and runs UseSkill; subclasses
		/// override to add effects.
		/// </summary>
		public virtual void UseAction(int skillid, Vector3 weaponPos, Vector3 firePos)
		{
			UseSkill(skillid);
		}
		
		public virtual void Stop()
		{
			// Clears the running and lock flags before notifying listeners, so a handler of
			// unLockEvent sees the skill as stopped.
			_isstop = true;
			playing = false;
			_islock = false;
			if(unLockEvent!=null){
				unLockEvent();
			}
		}
		public bool Interrupt(int skillId)
		{
			// True only when the current skill allows interruption by hits: either itrpthitIds is
			// exactly "0", or skillId's decimal text appears in itrptIds. Example: skillId 305
			// matches the entry "305".
			if(_skillVO!=null&&_skillVO.itrptHit == 1)
			{
				if(_skillVO.itrpthitIds == "0")
				{
					return true;
				}
				if(_skillVO.itrptIds != null)
				{
					//检查技能是否存在于打断列表
					foreach(string itrptId in _skillVO.itrptIds)
					{
						if(itrptId == skillId.ToString())
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public bool interrupt
		{
			get{
				// With no skill loaded this reports true.
				return (_skillVO == null) ||(_skillVO.interrupt == 1);
			}
		}
		
		/// <summary>
		/// Does nothing without an animator controller. Integer and float keys go through int.Parse
		/// or float.Parse, which throw on text that is not a number; bool keys are true only for
		/// "1"; keys not listed are ignored.
		/// </summary>
		protected void SetAnimator(string key,string value){
			if(_animator == null||_animator.runtimeAnimatorController == null)
				return;
			if(_animator==null)
			{
				return;
			}
			//移动时判断,将攻击10变成攻击1
			if ("attack" == key && _moving && value == "10")
			{
				value = "1";
			}
			switch (key)
			{
				case "attack":
					_animator.SetInteger(key, int.Parse(value));
					break;
				case "moveType":
					_animator.SetInteger(key, int.Parse(value));
					break;
				case "showAction":
					_animator.SetInteger(key, int.Parse(value));
					break;
				case "reload":
					_animator.SetInteger(key, int.Parse(value));
					break;
				case "move":
					_animator.SetBool(key, value == "1");
					break;
				case "die":
					_animator.SetBool(key, value == "1");
					break;
				case "spawn":
					_animator.SetBool(key, value=="1");
					break;
				case "bird":
					_animator.SetBool(key, value=="1");
					break;
				case "movespeed":
					_animator.SetFloat(key, float.Parse(value));
					break;
				case "hurt":
					_animator.SetInteger(key, int.Parse(value));
					break;
			}
		}
		
		protected virtual void LockCharacter()
		{
			// With no Character the lock flag stays false and nothing is locked.
			if(character!=null)
			{
				character.LockPlayerInput(mInputType);
				character.LockMove(true);
				_islock = true;
			}
		}
		
		protected Character GetTargetCharacter(GameObject go)
		{
			return go.GetComponent<Character>();
		}
		protected void TargetPos(Transform trans , Vector3 pos ){
			trans.position = pos;
			// LookAt targets pos plus this object's forward vector, so trans ends up facing along
			// this object's forward direction.
			trans.LookAt(this.transform.forward + pos);
		}
		
		public void Reset(){
			// Both paths are fixed bone hierarchy names; FindChild returns null when the model
			// lacks them.
			gun = this.transform.FindChild("root/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Neck/Bip001 R Clavicle/b_R_00/b_R_01/b_R_02/b_R_03/b_R_04/b_Rh/weapon_bone");
			gunTrans = this.transform.FindChild("root/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Neck/Bip001 R Clavicle/b_R_00/b_R_01/b_R_02/b_R_03/b_R_04/b_Rh/weapon_bone/weapon/firePos");
			// The gun record comes from the current role's gunBodyId, not from this character, so
			// monsters get the player's gun record too.
			goodBasic = GoodsListManage.Instance.getBasicGood(RoleManager.Instance.roleBaseInfo.gunBodyId);
			// Needs character, which Start sets before calling Reset.
			fireTrans = character.fireTrans; 
		}
    }
}
