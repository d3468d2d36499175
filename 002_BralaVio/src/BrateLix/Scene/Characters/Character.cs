/*
 * Scene actor base class that keeps a live-thing data object in step with on-screen feedback: hit
 * reactions, floating damage text, a head HUD bar, red hit flashes and buff effects. Server
 * results arrive through OnBeHiter and OnBleed. These write hp, pick a text direction, play the
 * hit skill and call OnDie at zero hp. Buffs enter through AddBuffer and leave through the
 * RemoveBuff callback wired in the DataVo setter. Awake gathers renderers and builds the fire
 * point, Start builds the HUD and the two skill components, and Update then restores flash colours
 * and ticks buffs once a second.
 */
using UnityEngine;
using System.Collections.Generic;
using Net.Protocol.Data.scene;
using BrateLix.Scene;
using BrateLix.Scene.Skill;
using BrateLix.Scene.VO;
using BrateLix.Scene.State;
using BrateLix.Scene.Animations;
using BrateLix.Scene.VO.Skill;
using BrateLix.Scene.Weapon;
using BrateLix.Scene.VO.Fight;
using BrateLix.Resources;

using System;
using BrateLix.Scene.VO.Player;
using BralaVio.FightCorpse.Scene.Skill;
using BralaVio;

namespace BrateLix.Scene.Characters
{
    public class Character : SenceObject
    {
        public float Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        public bool InView
        {
            get { return _inView; }
        }

        /// <summary>
        /// Optional hooks: Update invokes its hook before its own work, and FixedUpdate does
        /// nothing else. Null means nothing extra runs.
        /// </summary>
        public DelegateEvent OnUpdateDelegate;
        public DelegateEvent OnFixedUpdateDelegate;
        /// <summary>
        /// Receives the int code passed to OnAnimattionEvent.
        /// </summary>
        public AnimattionEventDelegateEvent OnAnimattionDelegateEvent;
        /// <summary>
        /// Cached transform, assigned at the end of Awake, so it is null before Awake runs.
        /// </summary>
        public Transform tr;

        /// <summary>
        /// When false, OnBleed leaves the head HUD bar untouched on damage.
        /// </summary>
        public bool showBloodBar = true;
        public bool autoHiddenbooldbar = true;
        public float AiHeight = 1f;
        public float eyeHeight = 1f;
        protected Character _huger;
        public bool isSkilling = false;

        public List<BaseCharacterState> mCharacterStateList;
        protected BaseAnimationCtrl _animationContrl;
        protected bool _inView;
        protected float _height;
        protected string _nickName;
        protected string _headTitle;
        protected bool _protected;
        protected bool _isBirth;
        protected BaseSkill _skillAct;
        protected BaseSkill _skillHit;
        protected BrateLix.HUD.Windows.CharacterHeadHUD _characterHeadHUD;
        /// <summary>
        /// Prefab name under HUD_Prefab_Path that Start loads for the head bar; a subclass can set
        /// another value before Start.
        /// </summary>
        protected string hpBarName = "HeadTitle";
        protected HUDText mHUDText;
        protected UIFollowTarget mHUDTextFollow;
        protected Color nickNameColor;
        BoxCollider mBoxCollider;
        protected BaseWeapon _currentWeapon;
        public bool isEnmeny;
        public bool birthed = false;
        protected LayerMask _enmenyLayer;
        protected string _enmenyTag;
        /// <summary>
        /// Time at which Update restores the original skin colours; -1 means no red flash is
        /// pending. OnBleed sets it to now plus 0.2 s.
        /// </summary>
        private float hitColorTime = -1f;
        protected bool isCollect;
        protected Character collectTarget;

        /// <summary>
        /// Starts at the spawn position taken in Awake.
        /// </summary>
        public Vector3 serverPos = Vector3.zero;
        /// <summary>
        /// Queue of texts for ShowPopuText, shown oldest first.
        /// </summary>
        List<string> popuTextList = new List<string>();
        /// <summary>
        /// 是否在火里
        /// </summary>
        public bool isInFire = false;
        public bool isBeHug = false;
        public bool isShowBirth = false;

        /// <summary>
        /// One colour per skinned renderer, in the same order as skinnedMeshRenderer.
        /// </summary>
        protected Color[] preSkinColor;

        protected CharacterType _characterType;
        protected LiveThingVo _dataVo;
        protected SkillVo _skillVo;
        public Transform fireTrans;
        public Transform gunTrans;
        /// <summary>
        /// Defaults to false; subclasses override.
        /// </summary>
        public virtual bool isVip()
        {
            return false;
        }
        public LayerMask EnmenyLayer
        {
            get { return _enmenyLayer; }
            set { _enmenyLayer = value; }
        }

        public string EnmenyTag
        {
            get { return _enmenyTag; }
            set { _enmenyTag = value; }
        }

        public CharacterType CharacterType
        {
            get
            {
                return _characterType;
            }
            set
            {
                _characterType = value;
            }
        }

        /// <summary>
        /// Assigning a non-null vo hooks its buff-removal, buff-hit and buff-heal callbacks to
        /// RemoveBuff, OnBleed and AddHp, and points it back at this character. Buff ticks from
        /// CheckBuff can then reach this object's visuals.
        /// </summary>
        public virtual LiveThingVo DataVo
        {
            get
            {
                return _dataVo;
            }
            set
            {
                _dataVo = value;
                if (_dataVo != null)
                {
                    _dataVo.removeEvent = new RemoveBuffEvent(RemoveBuff);
                    _dataVo.hitEvent = new HitByBuffEvent(OnBleed);
                    _dataVo.addHpEvent = new AddHpByBuffEvent(AddHp);
                    _dataVo.character = this;
                }
            }
        }

        public string NickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }

        public string HeadTitle
        {
            get { return _headTitle; }
            set { _headTitle = value; }
        }

        public Character Huger
        {
            get { return _huger; }
            set { _huger = value; }
        }

        public bool Protected
        {
            get { return _protected; }
            set { _protected = value; }
        }

        public bool IsBirth
        {
            get { return _isBirth; }
            set { _isBirth = value; }
        }

        /// <summary>
        /// Setting a controller calls Initialize(this) on it. Assign it before Start so InitSkill
        /// can hand its Animator to both skills, and before AddState so states receive it.
        /// </summary>
        public BaseAnimationCtrl AnimationCtrl
        {
            get { return _animationContrl; }
            set
            {
                _animationContrl = value;
                if (_animationContrl != null)
                {
                    _animationContrl.Initialize(this);
                }
            }
        }

        public BaseWeapon CurrentWeapon
        {
            get { return _currentWeapon; }
        }

        /// <summary>
        /// Both speeds default to 5.
        /// </summary>
        public virtual float moveSpeed { get { return 5; } }
        public virtual float baseSpeed { get { return 5; } }

        /// <summary>
        /// 是否死亡
        /// </summary>
        public virtual bool IsDeath { get { if (_dataVo == null) { return true; } return _dataVo.hp > 0 ? false : true; } }

        /// <summary>
        /// Only the renderers found here are flashed red in OnBleed and restored in Update. OnDie
        /// disables the collider and this turns it back on. CharacterTran lets code holding only
        /// the GameObject reach this Character, and the state list must exist before AddState is
        /// called.
        /// </summary>
        public virtual void Awake()
        {
            skinnedMeshRenderer = this.GetComponentsInChildren<SkinnedMeshRenderer>();
            CreateFire();
            this.gameObject.AddComponent<CharacterTran>().character = this;
            mBoxCollider = this.GetComponent<BoxCollider>();
            if (mBoxCollider != null)
            {
                mBoxCollider.enabled = true;
            }
            mCharacterStateList = new List<BaseCharacterState>();
            serverPos = transform.position;

            tr = transform;
            
        }
        /// <summary>
        /// Creates an empty child named fireTrans at the character's origin, with no local rotation
        /// and unit scale, as a fire point that subclasses can move.
        /// </summary>
        public virtual void CreateFire()
        {
            fireTrans = new GameObject().transform;
            fireTrans.parent = this.transform;
            fireTrans.localRotation = Quaternion.Euler(0, 0, 0);
            fireTrans.localScale = Vector3.one;
            fireTrans.localPosition = Vector3.zero;
            fireTrans.name = "fireTrans";
        }
        /// <summary>
        /// Applies a buff while keeping the skill's own type.
        /// </summary>
        public virtual void AddBuffer(SkillVo skillVO)
        {
            AddBuffer(skillVO, false);
        }

        /// <summary>
        /// The buff is stored and its effect shown only when the skill has level data, and this
        /// needs DataVo to be set. is25 replaces the stored type with 25. gettime is Time.time at
        /// entry and duration is effectCd. Skill types 21, 22 and 23 lock movement even when no
        /// level data was found; RemoveBuff later tries to lift the lock through UnLockEvent.
        /// </summary>
        public void AddBuffer(SkillVo skillVO, bool is25)
        {
            BufferVO vo = new BufferVO();
            vo.skillvo = skillVO;
            vo.levelVo = skillVO.levelVo();
            vo.skillid = skillVO.skill_id;
            if (vo.levelVo != null)
            {
                vo.type = is25 ? 25 : skillVO.type;
                vo.gettime = Time.time;
                vo.time = skillVO.effectCd;
                _dataVo.AddBuff(vo);
                CreateBuffEffect(skillVO);
                // Starts the once-a-second CheckBuff in Update.
                isHadBuff = true;
            }
            if (skillVO.type == 21 || skillVO.type == 22 || skillVO.type == 23)
            {
                LockMove(true);
            }
            
        }
        /// <summary>
        /// 创建buff特效
        /// </summary>
        private void CreateBuffEffect(SkillVo skillVO)
        {
            // GetEffectMsg is expected to fill _buffEffectVO for this skill. The base version
            // leaves it unchanged, so without an override no effect is created.
            if (skillVO == null || transform == null)
            {
                return;
            }
            this.GetEffectMsg(skillVO);
            if (_buffEffectVO == null)
            {
                return;
            }
            // An existing child with the effect's name is reused instead of spawning a second
            // copy.
            _buffEffectTrans = transform.FindChild(_buffEffectVO.name);
            if (_buffEffectTrans == null)
            {
                _effObj = BralaVio.FightCorpse.Common.EffectManager.Instance.CreateEffect(transform.position, _buffEffectVO.name, transform.forward);
                _buffEffectTrans = _effObj.transform;
                // Naming the object after the effect lets later calls, and RemoveBuff, find it
                // with FindChild.
                _buffEffectTrans.name = _buffEffectVO.name;
                _buffEffectTrans.parent = transform;
                _buffEffectTrans.localScale = Vector3.one;
                _buffEffectTrans.localRotation = Quaternion.Euler(0, 0, 0);
                // Placed at the buff's configured offset relative to the character.
                _buffEffectTrans.localPosition = _buffEffectVO.buffPos;
                _buffEffect = _effObj.GetComponent<BralaVio.FightCorpse.Scene.Effect.BasicEffect>();
            }
            else
            {
                _buffEffect = _buffEffectTrans.GetComponent<BralaVio.FightCorpse.Scene.Effect.BasicEffect>();
            }
            if (_buffEffect != null)
            {
                _buffEffect.Play();
            }
        }

        /// <summary>
        /// Called by the data vo when a buff ends. The effect object is only stopped, not
        /// destroyed, so CreateBuffEffect can replay the same child. UnLockEvent runs even when no
        /// effect was found, so a movement lock from the buff can still be lifted.
        /// </summary>
        private void RemoveBuff(SkillVo skillVO)
        {
            if (skillVO == null || transform == null)
            {
                return;
            }
            this.GetEffectMsg(skillVO);
             if (_buffEffectVO == null)
             {
                 return;
             }
             _buffEffectTrans = transform.FindChild(_buffEffectVO.name);
             if (_buffEffectTrans != null)
             {
                 _buffEffect = _buffEffectTrans.gameObject.GetComponent<BralaVio.FightCorpse.Scene.Effect.BasicEffect>();
                 if (_buffEffect != null)
                 {
                     _buffEffect.Stop();
                 }
             }
             UnLockEvent();
        }

        /// <summary>
        /// Releases the movement lock and all input only when no remaining buff stops movement and
        /// the act skill holds no lock; otherwise the lock stays until a later call. RemoveBuff and
        /// both skills' unlock callbacks call this, and it needs _skillAct from InitSkill.
        /// </summary>
        protected void UnLockEvent()
        {
            if (!_dataVo.HasStopMove() && !_skillAct.islock)
            {
                LockMove(false);
                UnLockPlayerInput(InputType.ALL);
            }
        }

        /// <summary>
        /// 获得当前特效名称
        /// </summary>
        /// <param name="skillVO"></param>
        protected virtual void GetEffectMsg(SkillVo skillVO)
        {
        }
        /// <summary>
        /// HUD objects are created only if the model has a child named headText; without it
        /// mHUDText stays null and every ShowHUDText call does nothing. Both HUD objects are added
        /// under HUDRoot.go, not under the character, and follow the head through UIFollowTarget,
        /// which is why Destroy removes them separately. InitSkill runs after any birth has been
        /// started.
        /// </summary>
        public virtual void Start()
        {
            Transform head = transform.FindChild("headText");
            if (head != null)
            {
                mHUDText =
                    NGUITools.AddChild(HUDRoot.go, ResourcesManager.Instance.LoadGameObject(ResourcesManager.HUD_Prefab_Path + "/HUDText")).GetComponentInChildren<HUDText>();
                mHUDText.name = "HUDText_" + Id;
                mHUDTextFollow = mHUDText.gameObject.AddComponent<UIFollowTarget>();
                mHUDTextFollow.target = head;

                _characterHeadHUD =
              NGUITools.AddChild(HUDRoot.go, ResourcesManager.Instance.LoadGameObject(ResourcesManager.HUD_Prefab_Path + "/" + hpBarName)).GetComponent<BrateLix.HUD.Windows.CharacterHeadHUD>();
                UIFollowTarget followTarget = _characterHeadHUD.gameObject.AddComponent<UIFollowTarget>();
                followTarget.target = head;
                _characterHeadHUD.Owner = this;
            }
            if (isShowBirth)
            {
                DoBirth();
            }

            InitSkill();
            
            // Stores the colours that Update restores after the red hit flash. Reading .material
            // gives each renderer its own material instance.
            preSkinColor = new Color[skinnedMeshRenderer.Length];
            for (int i = 0; i < skinnedMeshRenderer.Length; i++)
            {
                preSkinColor[i] = skinnedMeshRenderer[i].material.color;
            }
        }
        /// <summary>
        /// Set by Unity's visibility messages for this object's renderer and exposed through
        /// InView.
        /// </summary>
        void OnBecameVisible()
        {
            _inView = true;
        }

        void OnBecameInvisible()
        {
            _inView = false;
        }

        public virtual void FixedUpdate()
        {
            if (OnFixedUpdateDelegate != null)
                OnFixedUpdateDelegate();
        }

        public void Update()
        {
            if (OnUpdateDelegate != null)
            {
                OnUpdateDelegate.Invoke();
            }
            // Ends the red hit flash 0.2 s after the last damage: each renderer gets back the
            // colour captured in Start.
            if (hitColorTime > 0 && Time.time > hitColorTime)
            {
                hitColorTime = -1;
                for (int i = 0; i < skinnedMeshRenderer.Length; i++)
                {
                    skinnedMeshRenderer[i].material.color = preSkinColor[i];
                }
            }
            // The buff check runs at most once per second. With _buffTime at 10.0, the next
            // CheckBuff runs on the first frame at or after 11.0, and that frame's time becomes
            // the new base.
            if (isHadBuff && Time.time >= _buffTime + 1f)
            {
                _buffTime = Time.time;
                CheckBuff();
            }
        }
        /// <summary>
        /// 初始化技能库
        /// </summary>
        protected virtual void InitSkill()
        {
            // Adds one BaseAct component for the character's own skills and one BaseHit component
            // for hit reactions. They get the Animator only if AnimationCtrl was already set, and
            // both report through UnLockEvent when they release their lock.
            _skillAct = base.gameObject.AddComponent(typeof(BralaVio.FightCorpse.Scene.Skill.BaseAct)) as BaseSkill;
            _skillHit = base.gameObject.AddComponent(typeof(BralaVio.FightCorpse.Scene.Skill.BaseHit)) as BaseSkill;
            if (_animationContrl != null)
            {
                _skillAct.animator = _animationContrl.Animator;
                _skillHit.animator = _animationContrl.Animator;
            }
            _skillHit.unLockEvent = new DaleteUnLockCharacter(UnLockEvent);
            _skillAct.unLockEvent = new DaleteUnLockCharacter(UnLockEvent);
        }

        public virtual void DoBirth()
        {

        }

        public virtual void MoveTo(Vector2 fromPos, Vector2 targetPos, int speed, bool isText)
        {

        }

        public virtual void DoAttack()
        {

        }

        /// <summary>
        /// Turns toward the target on the horizontal plane only, measured from pos rather than the
        /// transform's own position. speed is the Slerp fraction per call, clamped by Unity to
        /// 0..1, so 1 snaps at once and 0.1 covers a tenth of the remaining angle. A zero direction
        /// is skipped because LookRotation needs a non-zero vector.
        /// </summary>
        public virtual void RotateTo(Vector3 targetPosition, Vector3 pos, float speed)
        {
            Quaternion lookRotation;
            Vector3 dir;
            Vector3 targetPosition1 = targetPosition;
            Vector3 pos1 = pos;

            targetPosition1.y = 0;
            pos1.y = 0;
            dir = targetPosition1 - pos1;
            if (dir != Vector3.zero)
            {
                lookRotation = Quaternion.LookRotation(dir);
                transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, speed);
            }
        }

        /// <summary>
        /// 判断是否朝向目标点
        /// </summary>
        /// <param name="targetPosition">目标点</param>
        /// <returns>true||false</returns>
        public virtual bool IsAiming(Vector3 targetPosition)
        {
            // Only the direction to the target is flattened; transform.forward keeps its y, so a
            // tilted character measures a larger angle. A target 10 degrees off returns true; at
            // 15 or more it returns false.
            Vector3 tP = targetPosition - transform.position;
            tP.y = 0;
            float angle = Vector3.Angle(tP.normalized, transform.forward);
            if (angle < 15f)
            {
                return true;
            }
            return false;
        }
        public virtual void DoMove(Vector3 target)
        {

        }

        public virtual void StopMove()
        {

        }

        public virtual void OnFire(float rote)
        {

        }

        public virtual void StopAttack()
        {

        }

        public virtual void DoMoveByPath(List<Vector2> path)
        {

        }

        public virtual void ValidateClientPos(Vector2 fromPos)
        {

        }

        public virtual void OnPlayerMoveByJoy(Vector2 fromPos, Vector2 pos, int type)
        {
        }

        public virtual void OnStopMove()
        {

        }

        public virtual void LookTo(Vector3 point)
        {

        }

        /// <summary>
        /// Looks the skill up by id, sets the given level on the returned vo, keeps it in _skillVo
        /// and applies it as a buff.
        /// </summary>
        public virtual void AddBuffer(int skillId, int level)
        {
            _skillVo = SkillManager.Instance.GetSkillVOByTypeId(skillId);
            _skillVo.level = level;
            AddBuffer(_skillVo);
        }

        /// <summary>
        /// Same lookup as above, then casts the skill through the act skill.
        /// </summary>
        public virtual void UserSkill(int skillId, int level)
        {
            _skillVo = SkillManager.Instance.GetSkillVOByTypeId(skillId);
            _skillVo.level = level;
            UserSkill(_skillVo);
        }

        public virtual void UserSkill(SkillVo skillVo)
        {
            // A request while the act skill is still playing is dropped, not queued.
            if (!_skillAct.playing && skillVo != null)
            {
                _skillAct.UseSkill(skillVo);
            }
        }

        /// <summary>
        /// Passive calls go to the act or hit skill component and do nothing before InitSkill has
        /// created them.
        /// </summary>
        public void PassiveAct(SkillVo skillVo)
        {
            if (_skillAct != null)
            {
                _skillAct.Passive(skillVo);
            }
        }

        public void PassiveHit(SkillVo skillVo)
        {
            if (_skillHit != null)
            {
                _skillHit.Passive(skillVo);
            }
        }

        /// <summary>
        /// The reaction animation and hit record happen only when the character survives the hit
        /// and took real damage. A killing blow goes straight to OnBleed, which calls OnDie. A
        /// skill with hitid 0 still records the hit but plays no reaction. The skill's buff is
        /// applied whenever its type and target are non-zero, even on a dodge, and OnBleed always
        /// runs last.
        /// </summary>
        public virtual void OnBeHiter(SkillVo skillvo, HitedVo hitedVo)
        {
            if (hitedVo == null)
            {
                return;
            }
            if (hitedVo.hitedhp > 0 && hitedVo.damage > 0)
            {
                if (skillvo != null && skillvo.hitid != 0)
                {
                    // An interruptible act skill that is playing is cut off by the hit; StopFire
                    // only stops it while isInFire is set.
                    if (this._skillAct.interrupt && this._skillAct.playing)
                    {
                        StopFire();
                    }
                    // A new hit reaction starts if none is playing, or if the playing one lets
                    // this skill id interrupt it.
                    if (!this._skillHit.playing || _skillHit.Interrupt(skillvo.skill_id))
                    {
                        _skillHit.playing = true;
                        _skillHit.UseSkill(skillvo);
                    }
                }
                if (_dataVo != null && skillvo != null) this._dataVo.BeHitBy(skillvo.skill_id);
            }

            if (skillvo != null && skillvo.type != 0 && skillvo.target != 0)
            {
                this.AddBuffer(skillvo);
            }
            OnBleed(hitedVo);
        }
        public virtual void StopFire()
        {
            if (isInFire)
            {
                this._skillAct.Stop();
            }
        }
        public virtual void CurBullet()
        {
        }

        public virtual void OnBleed(HitedVo hitedVo)
        {
            OnBleed(hitedVo, false);
        }

        /// <summary>
        /// Takes the server's post-hit hp as the new hp, clamped at 0, so hp is set, not
        /// subtracted. Positive damage shows crit or minus text, refreshes the bar when
        /// showBloodBar is set and flashes every skinned renderer red for 0.2 s. Zero or negative
        /// damage shows the text for key shanbi instead. Death is decided from hitedhp alone, so a
        /// dodge reported with hitedhp 0 still calls OnDie.
        /// </summary>
        public virtual void OnBleed(HitedVo hitedVo, bool isPlayer)
        {
            if (_dataVo == null || hitedVo == null)
            {
                return;
            }
            _dataVo.hp = hitedVo.hitedhp;
            if (_dataVo.hp <= 0)
            {
                _dataVo.hp = 0;
            }
            if (hitedVo.damage > 0)
            {
                // Unity's int Random.Range excludes the upper bound, so num is 1 to 99. Values 1
                // to 29 give direction 0, 30 to 64 give 1, and 65 to 99 give -1; num 50 gives 1.
                // The chosen direction is written back into hitedVo.
                int num = UnityEngine.Random.Range(1, 100);
                if (num < 30)
                {
                    hitedVo.hitDir = 0;
                }
                else if (num < 65)
                {
                    hitedVo.hitDir = 1;
                }
                else if (num < 100)
                {
                    hitedVo.hitDir = -1;
                }
                if (hitedVo.isBaoji)
                {
                    ShowHUDText(BralaVio.FightCorpse.Common.LanguageManager.Instance.GetValueByKey("HIT_BAOJI") + " " + hitedVo.damage.ToString(), isPlayer ? Color.white : Color.white, hitedVo.hitDir, 10, 1);
                }
                else
                {
                    ShowHUDText("-" + hitedVo.damage.ToString(), isPlayer ? Color.white : Color.white, hitedVo.hitDir, 10, 1);
                }
                if (showBloodBar)
                {
                    SetProgressBar();
                    ShowProgressBar(true);
                }
                foreach (SkinnedMeshRenderer render in skinnedMeshRenderer)
                {
                    render.material.color = Color.red;
                }
                hitColorTime = Time.time + .2f;
            }
            else
            {
                ShowHUDText(BralaVio.FightCorpse.Common.LanguageManager.Instance.GetValueByKey("shanbi"), Color.white, 0, 10, 3);
            }
            if (hitedVo.hitedhp <= 0)
            {
                OnDie();
            }
        }

        public virtual void ResetClip()
        {

        }

        /// <summary>
        /// Set by AddBuffer and cleared in OnDie; Update runs CheckBuff only while it is true.
        /// </summary>
        bool isHadBuff;
        /// <summary>
        /// Stops buff ticks, hides the head UI and stops both skills. The hit skill's unlock
        /// callback is cleared before it is stopped, so it has no route back into UnLockEvent once
        /// the character is dead. The data vo is told to die, and the collider is disabled so
        /// physics and raycasts ignore the body. _skillHit must exist when this runs.
        /// </summary>
        public virtual void OnDie()
        {
            isHadBuff = false;
            this.CancelInvoke("CheckBuff");
            ShowProgressBar(false);
            if (this._characterHeadHUD != null)
            {
                this._characterHeadHUD.gameObject.SetActive(false);
            }
            _skillHit.unLockEvent = null;
            if (_skillAct != null)
            {
                _skillAct.OnDie();
            }
            if (_skillHit != null)
            {
                _skillHit.Stop();
            }
            if (_dataVo != null)
                _dataVo.Die();
            if (mBoxCollider != null)
            {
                mBoxCollider.enabled = false;
            }
            
        }

        /// <summary>
        /// Removes this character from SceneManager by its Id through RemoveMonster.
        /// </summary>
        public virtual void OnEndDie()
        {
            SceneManager.Instance.RemoveMonster(Id);
        }

        public virtual void InitWeaponData()
        {

        }

        public virtual void SwitchWeapon(int id)
        {
        }

        /// <summary>
        /// Replaces the Animator's controller with one loaded by name. When the new controller has
        /// a second layer, that layer's weight is set to full so it plays over the base layer.
        /// </summary>
        protected void SwitchWeapon(string aName)
        {
            Animator anim = gameObject.GetComponent<Animator>();
            if (anim != null)
            {
                anim.runtimeAnimatorController = ResourcesManager.Instance.InstantiateAnimatorController(aName);
                if (anim.layerCount >= 2)
                {
                    anim.SetLayerWeight(1, 1);
                }
            }
        }

        public virtual void SendHitTarget(Character target, int skillId, FLIGHT_TYPE type)
        {

        }

        public virtual void SendBeHit(Character hiter, int skillId)
        {
            // Reports the hit through SendHitTarget with the PLAYER_BE_HIT flight type; the base
            // SendHitTarget does nothing.
            SendHitTarget(hiter, skillId, FLIGHT_TYPE.PLAYER_BE_HIT);
        }

        public virtual void ShowHUDText(string text, Color color, float dir, int fontSize, int fontType)
        {
            // Shows nothing without the HUD text from Start, or while its follow component reports
            // the head as not visible.
            if (mHUDText != null && mHUDTextFollow.mIsVisible)
            {
                mHUDText.Add(text, color, 0, dir, fontSize, fontType);
            }
        }

        /// <summary>
        /// The shorter overloads default fontType to -1, then direction to 0 and size to 35.
        /// </summary>
        public virtual void ShowHUDText(string text, Color color, float dir, int fontSize)
        {
            ShowHUDText(text, color, dir, fontSize, -1);
        }

        public virtual void ShowHUDText(string text, Color color)
        {
            ShowHUDText(text, color, 0, 35);
        }

        public virtual void ShowPText(string text, string goName)
        {
            // The first text into an empty queue starts ShowPopuText 0.1 s later; texts added
            // while the queue is non-empty wait for that chain.
            popuTextList.Add(text);
            if (popuTextList.Count == 1)
            {
                this.Invoke("ShowPopuText", 0.1f);
            }
        }

        /// <summary>
        /// Shows one queued text per call and reschedules itself every 0.5 s until the queue is
        /// empty, so three quick texts appear at about 0.1, 0.6 and 1.1 s. A text is removed even
        /// when the HUD is not visible, so it is dropped, not delayed. Each tip starts 100 units
        /// below the HUD text and tweens over 3 s to a random point above it.
        /// </summary>
        void ShowPopuText()
        {
            if (popuTextList.Count > 0)
            {
                string text = popuTextList[0];
                if (mHUDText != null && mHUDTextFollow.mIsVisible)
                {
                    GameObject go = MainManager.Instance.ResourcesManager.InstantiateGameObject(BrateLix.Resources.ResourcesManager.HUD_Prefab_Path + "/SmallTip").gameObject;
                    go.transform.parent = mHUDText.transform;
                    go.transform.localPosition = new Vector3(0, -100, 0);
                    go.transform.localScale = Vector3.one;
                    go.transform.FindChild("labMessage").GetComponent<UILabel>().text = text;
                    TweenPosition.Begin(go.gameObject, 3, new Vector3(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(100, 150), -500));
                }
                popuTextList.RemoveAt(0);
                this.Invoke("ShowPopuText", 0.5f);
            }

        }


        /// <summary>
        /// Parents a window under the HUD text at its origin and moves it and all its children onto
        /// the HUD's layer; requires mHUDText from Start.
        /// </summary>
        public virtual void ShowHeadText(GameObject win)
        {
            win.transform.parent = mHUDText.transform;
            win.transform.localPosition = new Vector3(0, 0, 0);
            win.transform.localScale = Vector3.one;
            win.layer = mHUDText.gameObject.layer;
            NGUITools.SetChildLayer(win.transform, mHUDText.gameObject.layer);

        }

        public virtual void ShowProgressBar(bool isShow)
        {
            ShowProgressBar(isShow,false);
        }

        /// <summary>
        /// Does nothing when Start found no headText and made no head HUD.
        /// </summary>
        public virtual void ShowProgressBar(bool isShow, bool isCollect)
        {
            if (this._characterHeadHUD != null)
            {
                this._characterHeadHUD.ShowProgressBar(isShow,isCollect);
            }
        }

        /// <summary>
        /// Fill is hp over maxHp computed in float: 30 of 120 gives 0.25, where integer division
        /// would give 0.
        /// </summary>
        public virtual void SetProgressBar()
        {
            if (this._characterHeadHUD != null)
            {
                this._characterHeadHUD.Progress = (float)_dataVo.hp / (float)_dataVo.maxHp;
            }
        }

        public virtual void OnDoConllect(Character target)
        {
            
        }

        public virtual void RequestCancelCollect()
        {

        }

        /// <summary>
        /// Ends a collect on this side: clears the flag and hides the bar.
        /// </summary>
        public virtual void OnCancelCollect()
        {
            this.isCollect = false;
            
            ShowProgressBar(false);
        }

        /// <summary>
        /// Passes Vector3.zero as the position; the base two-argument LockMove does nothing.
        /// </summary>
        public virtual void LockMove(bool isLock)
        {
            LockMove(isLock, Vector3.zero);
        }

        public virtual void LockMove(bool isLock, Vector3 newPosition)
        {

        }

        public virtual void SetPosition(Vector3 newPosition)
        {

        }

        public virtual void LockPlayerInput(InputType value)
        {

        }

        public virtual void UnLockPlayerInput(InputType value)
        {

        }

        /// <summary>
        /// Adds the state as a component on this object, links it to this character and the current
        /// animation controller, and records it for GetState. The list must already exist from
        /// Awake. A controller set later is not passed to states already added.
        /// </summary>
        public T AddState<T>() where T : BaseCharacterState
        {
            T comp = base.gameObject.AddComponent(typeof(T)) as T;
            comp.owner = this;
            comp.animationContrl = _animationContrl;
            mCharacterStateList.Add(comp);
            return comp;
        }

        /// <summary>
        /// Returns the first state in add order that is T or derives from T, or null when none
        /// matches.
        /// </summary>
        public T GetState<T>() where T : BaseCharacterState
        {

            foreach (BaseCharacterState state in mCharacterStateList)
            {
                if (state is T)
                {
                    return state as T;
                }
            }

            return null;
        }
        /// <summary>
        /// 销毁角色
        /// </summary>
        public override void Destroy()
        {
            // Cancels any pending popup, then destroys the two HUD objects, which live under
            // HUDRoot and would otherwise outlive the character. Only then does base OnDestroy
            // destroy this GameObject through ResourcesManager.
            if (transform == null) { return; }
            this.CancelInvoke("ShowPopuText");
            if (mHUDText != null)
            {
                ResourcesManager.Instance.DestoryGameObject(mHUDText.gameObject);
            }
            if (_characterHeadHUD != null)
            {
                ResourcesManager.Instance.DestoryGameObject(_characterHeadHUD.gameObject);
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Forwards an integer event code to OnAnimattionDelegateEvent when a listener is set.
        /// </summary>
        public void OnAnimattionEvent(int type)
        {
            if (OnAnimattionDelegateEvent != null)
            {
                OnAnimattionDelegateEvent.Invoke(type);
            }
        }
        #region // ======= BUFF

        /// <summary>
        /// Filled by GetEffectMsg overrides with the effect name and local offset for a buff.
        /// </summary>
        protected BuffEffectVO _buffEffectVO;
        private SkinnedMeshRenderer[] skinnedMeshRenderer;
        /// <summary>
        /// Time of the last CheckBuff run from Update.
        /// </summary>
        float _buffTime;

        Transform _buffEffectTrans;
        BralaVio.FightCorpse.Scene.Effect.BasicEffect _buffEffect;
        GameObject _effObj;

        /// <summary>
        /// Buff-heal callback from the data vo. Only positive amounts show text, with %count% in
        /// the localized blood string replaced by the amount, for example 25.
        /// </summary>
        private void AddHp(int hp)
        {
            if (hp>0)
            {
                ShowHUDText(BralaVio.FightCorpse.Common.LanguageManager.Instance.GetValueByKey("blood").Replace("%count%",hp.ToString()), Color.white, 0, 6, 3);
            }
        }

        /// <summary>
        /// Runs the data vo's buff check, driven once a second from Update.
        /// </summary>
        private void CheckBuff()
        {
            if (_dataVo != null)
            {
                _dataVo.CheckBuff();
            }
        }

        #endregion

        /// <summary>
        /// Needs AnimationCtrl to be set.
        /// </summary>
        public virtual void OnVictory()
        {
            this._animationContrl.OnVictory(true);
        }
    }
}
