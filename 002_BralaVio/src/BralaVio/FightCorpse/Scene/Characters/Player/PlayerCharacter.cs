using UnityEngine;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.VO.Fight;
using BrateLix.Scene.VO.Player;
using BrateLix.Scene.VO.Skill;
using BrateLix.Scene.Weapon;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene.Flight;

namespace BralaVio.FightCorpse.Scene.Characters.Player
{
    /// <summary>
    /// 主角: walks with the joystick, and fires the gun by itself at the nearest monster within
    /// the gun's range while the clip holds bullets (an empty clip reloads). Skills come from the
    /// joystick's buttons. In auto-fight it also walks to the nearest monster and uses the ready
    /// skills. LockPlayerInput(MOVE) stops the walking, LockPlayerInput(ALL) everything.
    /// </summary>
    public class PlayerCharacter : Character
    {
        /// <summary>
        /// 是否自动战斗
        /// </summary>
        public bool isAutoFlight;

        /// <summary>
        /// 战斗摇杆, set by the scene.
        /// </summary>
        public Joystick joystick;

        /// <summary>
        /// 武器射程
        /// </summary>
        public float attackRange;

        /// <summary>
        /// The skill the gun fires (weapon2skill.txt).
        /// </summary>
        private int _weaponSkillId;

        private bool _lockMove;
        private bool _lockMoveInput;
        private bool _lockAllInput;
        private bool _isMoving;
        private bool _isReloading;
        private bool _isDeathTold;

        public override void Start()
        {
            base.Start();
            InitWeaponData();
        }

        public override bool isVip()
        {
            return RoleManager.Instance.roleBaseInfo.isVip;
        }

        /// <summary>
        /// The role's gun (gunBodyId): its subtype gives the fire skill and the animator controller,
        /// its baseClip (plus the role's bullet_num) the clip, BKBullet the spare bullets,
        /// reloadSpeed the reload time in milliseconds and range the reach.
        /// </summary>
        public override void InitWeaponData()
        {
            GoodsBasic gun = GoodsListManage.Instance.getBasicGood(RoleManager.Instance.roleBaseInfo.gunBodyId);
            WeaponTypeVO weaponType = Type2SkillIdManager.Instance.GetVOByType(gun.subtype);
            _weaponSkillId = weaponType.skillid;
            SwitchWeapon(weaponType.controller);
            attackRange = gun.range;
            if (_currentWeapon == null)
            {
                _currentWeapon = gameObject.AddComponent<BaseWeapon>();
            }
            PlayerBaseVo vo = (PlayerBaseVo)_dataVo;
            _currentWeapon.Init(gun.baseClip + vo.bullet_num, gun.BKBullet, gun.reloadSpeed / 1000f);
            JoyDelegate.Instance.RunCRDDelegate(_currentWeapon.curClip, _currentWeapon.clipSize);
            ShowBulletNum();
        }

        /// <summary>
        /// The clip and the spare bullets on the joystick, "clip/spare".
        /// </summary>
        public void ShowBulletNum()
        {
            if (joystick != null && _currentWeapon != null)
            {
                joystick.UpdateBulletInfo(_currentWeapon.curClip + "/" + _currentWeapon.CurBullet);
            }
        }

        public void SetAutoFlight(bool isAuto)
        {
            isAutoFlight = isAuto;
            if (!isAuto)
            {
                StopMove();
            }
            JoyDelegate.Instance.RunDelegate(isAuto);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (IsDeath || _skillAct == null)
            {
                return;
            }
            UpdateWeapon();
            UpdateMove();
            UpdateFire();
        }

        /// <summary>
        /// Shows the reload on the clip gauge; an empty clip starts one.
        /// </summary>
        private void UpdateWeapon()
        {
            if (_currentWeapon.isReloading)
            {
                _isReloading = true;
                JoyDelegate.Instance.RunCRDelegate(_currentWeapon.reloadProgress);
            }
            else if (_isReloading)
            {
                _isReloading = false;
                JoyDelegate.Instance.RunCRDDelegate(_currentWeapon.curClip, _currentWeapon.clipSize);
                ShowBulletNum();
            }
            else if (_currentWeapon.curClip <= 0)
            {
                _currentWeapon.Reload();
            }
        }

        /// <summary>
        /// The joystick walks the player (up on the stick is +z); the gun's fire, begun standing,
        /// gives way to the stick and goes on on the move. Without the stick, auto-fight walks to
        /// the nearest monster until it is within the gun's range.
        /// </summary>
        private void UpdateMove()
        {
            Vector2 stick = (joystick != null && joystick.joystickMove != null) ? joystick.joystickMove.position : Vector2.zero;
            if (stick != Vector2.zero && (_lockMove || _lockMoveInput) && !_lockAllInput && _skillAct.playing && _skillAct.SkillID == _weaponSkillId)
            {
                _skillAct.Stop();
            }
            bool canMove = !_lockMove && !_lockMoveInput && !_lockAllInput && !_dataVo.HasStopMove();
            if (canMove && stick != Vector2.zero)
            {
                MoveBy(new Vector3(stick.x, 0, stick.y));
                return;
            }
            if (canMove && isAutoFlight)
            {
                Character target = FightCalculate.GetNearestEnemy(this, float.MaxValue);
                if (target != null && FightCalculate.GroundDistance(transform.position, target.transform.position) > attackRange)
                {
                    DoMove(target.transform.position);
                    return;
                }
            }
            if (_isMoving)
            {
                StopMove();
            }
        }

        /// <summary>
        /// Aims at the nearest monster in range and fires while nothing else is played; without
        /// a target the firing stops.
        /// </summary>
        private void UpdateFire()
        {
            if (_lockAllInput)
            {
                return;
            }
            Character target = FightCalculate.GetNearestEnemy(this, attackRange);
            if (target == null)
            {
                if (isInFire)
                {
                    StopFire();
                    isInFire = false;
                }
                return;
            }
            LookTo(target.transform.position);
            if (_skillAct.playing)
            {
                return;
            }
            if (isAutoFlight && UseReadySkill())
            {
                return;
            }
            if (_currentWeapon.isReloading || _currentWeapon.curClip <= 0)
            {
                isInFire = false;
                return;
            }
            isInFire = true;
            _skillAct.UseAction(_weaponSkillId, fireTrans.position, fireTrans.position, _isMoving);
        }

        /// <summary>
        /// Auto-fight: the first owned skill on the joystick that is not cooling down.
        /// </summary>
        private bool UseReadySkill()
        {
            if (joystick == null)
            {
                return false;
            }
            SkillButton button;
            foreach (UIButton btn in joystick.btnSkills)
            {
                if (!btn.gameObject.activeInHierarchy)
                {
                    continue;
                }
                button = btn.GetComponent<SkillButton>();
                if (button == null || button.isCD || button.isTrySkill != 0)
                {
                    continue;
                }
                DoSkillAction(button);
                if (_skillAct.playing)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A skill button was pressed: the firing stops and the skill is played; the button cools
        /// down once the skill has started.
        /// </summary>
        public void DoSkillAction(SkillButton button)
        {
            if (IsDeath || _lockAllInput)
            {
                return;
            }
            if (isInFire)
            {
                StopFire();
                isInFire = false;
            }
            UserSkill(button.SkillId, button.level);
            if (_skillAct.playing && _skillAct.SkillID == button.SkillId)
            {
                button.ShowCD();
            }
        }

        /// <summary>
        /// A skill or an item stops the gun's fire and plays at once.
        /// </summary>
        public override void UserSkill(SkillVo skillVo)
        {
            if (_lockAllInput)
            {
                return;
            }
            if (_skillAct.playing && _skillAct.SkillID == _weaponSkillId)
            {
                _skillAct.Stop();
            }
            base.UserSkill(skillVo);
        }

        /// <summary>
        /// A shot of the gun takes a bullet from the clip; an emptied clip stops the firing and
        /// reloads. Hits of skills take none.
        /// </summary>
        public override void OnFire(float rote)
        {
            if (!isInFire)
            {
                return;
            }
            _currentWeapon.Fire();
            JoyDelegate.Instance.RunCRDDelegate(_currentWeapon.curClip, _currentWeapon.clipSize);
            ShowBulletNum();
            if (_currentWeapon.curClip <= 0)
            {
                StopFire();
                isInFire = false;
                _currentWeapon.Reload();
            }
        }

        /// <summary>
        /// 换弹 (the joystick's reload button).
        /// </summary>
        public override void ResetClip()
        {
            if (_currentWeapon != null && _currentWeapon.Reload() && isInFire)
            {
                StopFire();
                isInFire = false;
            }
        }

        private void MoveBy(Vector3 direction)
        {
            if (direction.magnitude > 1)
            {
                direction = direction.normalized;
            }
            transform.position += direction * moveSpeed * Time.deltaTime;
            if (!isInFire)
            {
                RotateTo(transform.position + direction, transform.position, 1f);
            }
            _isMoving = true;
            if (_animationContrl != null)
            {
                _animationContrl.SetMove(true, moveSpeed * direction.magnitude);
            }
        }

        public override void DoMove(Vector3 target)
        {
            Vector3 direction = target - transform.position;
            direction.y = 0;
            MoveBy(direction.normalized);
        }

        public override void StopMove()
        {
            _isMoving = false;
            if (_animationContrl != null)
            {
                _animationContrl.SetMove(false, 0);
            }
        }

        public override void LookTo(Vector3 point)
        {
            RotateTo(point, transform.position, 1f);
        }

        public override void LockMove(bool isLock, Vector3 newPosition)
        {
            _lockMove = isLock;
            if (isLock)
            {
                StopMove();
            }
        }

        public override void LockPlayerInput(InputType value)
        {
            if (value == InputType.ALL)
            {
                // Stopping the fire releases the input (UnLockEvent), so it comes before the lock.
                if (isInFire)
                {
                    StopFire();
                    isInFire = false;
                }
                _lockAllInput = true;
            }
            else
            {
                _lockMoveInput = true;
            }
            StopMove();
        }

        /// <summary>
        /// ALL releases every lock of the input, MOVE only that of the walking.
        /// </summary>
        public override void UnLockPlayerInput(InputType value)
        {
            if (value == InputType.ALL)
            {
                _lockAllInput = false;
            }
            _lockMoveInput = false;
        }

        /// <summary>
        /// The scene hears of the death once.
        /// </summary>
        public override void OnDie()
        {
            isInFire = false;
            base.OnDie();
            StopMove();
            if (!_isDeathTold)
            {
                _isDeathTold = true;
                SceneManager.Instance.CurrentSence.OnPlayerDeath(Id);
            }
        }
    }
}
