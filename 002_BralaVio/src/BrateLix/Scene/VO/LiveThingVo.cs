/*
 * Holds the runtime state of a creature in a scene: position, level, hp and maxHp stored with a
 * random offset, timed buffs and passive skills. Timed buffs live in a dictionary keyed by skill
 * id. TotalBuff sums their stat values on demand, and CheckBuff is polled to expire them and apply
 * periodic hp changes. Buffs with time 0 change hp once and are never stored. Results leave
 * through handlers the owner assigns: removeEvent receives the SkillVo of an expired, interrupted
 * or dying buff, hitEvent a shared HitedVo for damage, and addHpEvent a heal amount. Call Die
 * before Clean, because Clean drops the handler Die reports through.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO.Fight;
using BrateLix.Scene.VO.Skill;

namespace BrateLix.Scene.VO
{
    public class LiveThingVo
    {


        public LiveThingType LType;
        public int id;
        /** 等级 */
        private int _lev;
        /** X坐标 */
        public float x;
        /** Y坐标 */
        public float y;

        public float r;

        /// <summary>
        /// 随机数
        /// </summary>
        private int _randNum = UnityEngine.Random.Range(1, 1000);

        private int _maxHp;
        private int _mp;
        private int _maxMp;
        /** 名称 */
        private string _name = string.Empty;
        /** 是否可攻击 */
        private bool _canHit = true;


        /// <summary>
        /// These are set through the write-only properties below, and every call site checks them
        /// for null, so an unset handler silences that result. In CheckBuff, an unset hitEvent also
        /// skips the damage itself.
        /// </summary>
        private RemoveBuffEvent _removeEvent;
        private HitByBuffEvent _hitEvent;
        private AddHpByBuffEvent _addHpEvent;

        /// <summary>
        /// Keyed by skillid, so a new buff of the same skill replaces the old one. Expired entries
        /// stay until something removes them. Clean sets this to null, after which the buff methods
        /// return early.
        /// </summary>
        private Dictionary<int, BufferVO> _buff = new Dictionary<int, BufferVO>();
        private int _buffHp;

        /// <summary>
        /// One object is reused for every damage report, so hitEvent handlers get the same object
        /// each time, with only damage and hitedhp updated. A handler that keeps it will see later
        /// values.
        /// </summary>
        HitedVo hitedVo;
        /// <summary>
        /// An accumulator shared by TotalBuff and AddValue. TotalBuff resets it to 0 at the start
        /// of each call.
        /// </summary>
        private float total;

        /// <summary>
        /// The offset mixed into the stored _maxHp and _hp. It starts as a random int from 1 to
        /// 999, because the int overload of Random.Range excludes 1000. It is virtual, so a
        /// subclass may supply its own value. Changing it after hp was set shifts what hp reads
        /// back: hp set to 500 with offset 37 stores 537, and once the offset becomes 40, hp reads
        /// 497.
        /// </summary>
        public virtual int randNum
        {
            get { return _randNum; }
            set { _randNum = value; }
        }

        /// <summary>
        /// 当前人物或BOss的总血量
        /// </summary>
        public int maxHp
        {
            // The setter stores the value plus randNum and the getter subtracts it, so callers see
            // the plain number as long as randNum has not changed in between.
            get { return _maxHp - randNum; }
            set { _maxHp = value + randNum; }
        }

        /// <summary>
        /// 当前人物或BOss所剩的血量
        /// </summary>
        public int hp
        {

            // Uses the same offset scheme over the public _hp field, so reading _hp directly is
            // off by randNum: hp 100 with offset 37 leaves _hp at 137.
            get { return _hp - randNum; }
            set { _hp = value + randNum; }
        }


        private Character _character;

        public Character character
        {
            get { return _character; }
            set { _character = value; }
        }

        public RemoveBuffEvent removeEvent
        {
            set { _removeEvent = value; }
        }

        public HitByBuffEvent hitEvent
        {
            set { _hitEvent = value; }
        }

        public AddHpByBuffEvent addHpEvent
        {
            set { _addHpEvent = value; }
        }

        /** 等级 */
        public int level
        {
            get { return _lev; }
            set { _lev = value; }
        }

        /** 名称 */
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /** 是否可攻击 */
        public bool CanHit
        {
            get { return _canHit; }
            set { _canHit = value; }
        }

        public int exp;
        public int maxExp;

        public int _hp;

        public float anti_1;

        public float anti_2;

        public float anti_3;

        public float anti_4;

        public float anti_5;

        public float anti_6;

        /// <summary>
        /// buff处理，包括伤害，移动等
        /// </summary>
        /// <param name="item"></param>
        public void AddBuff(BufferVO item)
        {
            if (item == null) return;

            // A time of 0 marks an instant effect that changes hp once and is never stored. While
            // a type-24 buff is active, the whole instant effect is skipped.
            if (item.time == 0)
            {
                if (HasBuffer(24))
                {
                    return;
                }
                // Type 25 enters both this flat branch and the percentage branch below, so it
                // applies levelVo.hp and then maxHp * pre_hp.
                if (item.type == 1 || item.type == 25)
                {
                    if (item.levelVo != null)
                    {
                        _buffHp = item.levelVo.hp;
                        // AddHp caps at maxHp but sets no floor, so a negative levelVo.hp lowers
                        // hp here and fires no handler.
                        AddHp(_buffHp);
                        if (_addHpEvent != null && _buffHp > 0)
                            _addHpEvent(_buffHp);
                    }
                }
                if (item.type == 11 || item.type == 25)
                {
                    if (item.levelVo != null)
                    {
                        // The cast truncates toward zero: maxHp 1000 with pre_hp 0.05 gives 50,
                        // and with pre_hp -0.015625 it gives -15.
                        _buffHp = (int)(maxHp * item.levelVo.pre_hp);
                        AddHp(_buffHp);
                        if (_addHpEvent != null && _buffHp > 0)
                            _addHpEvent(_buffHp);
                    }
                }
                return;
            }
            if (_buff == null) return;

            // The newer item's time and gettime then decide when this skill's buff expires.
            if (_buff.ContainsKey(item.skillid))
                _buff[item.skillid] = item;
            else
                _buff.Add(item.skillid, item);
        }


        /// <summary>
        /// The integer form of TotalBuff. The cast drops the fraction, so 12.9 becomes 12.
        /// </summary>
        public int TotalBuffi(int type)
        {
            return (int)TotalBuff(type);
        }

        /// <summary>
        /// Sums one stat over the active buffs. When a buff's type equals the query code, or is 25,
        /// AddValue picks the matching levelVo field. Types 18, 19, 20, 22 and 23 each feed fixed
        /// query codes instead. For example, active buffs of type 18 (def 20) and type 3 (def 10)
        /// give TotalBuff(3) = 30.
        /// </summary>
        public float TotalBuff(int type)
        {
            if (_buff == null) return 0;

            total = 0;

            BufferVO item = null;
            foreach (int key in _buff.Keys)
            {
                item = _buff[key];
                if (item == null) continue;
                // A buff is active while Time.time <= time + gettime. Expired entries are skipped
                // here but stay in the dictionary.
                if (Time.time > item.time + item.gettime) continue;

                // Because this is an else-if chain, a buff of type 18, 19 or 20 never reaches the
                // item.type == type case, so querying 18, 19 or 20 directly gets nothing from it.
                if (item.type == 18)
                {
                    if (type == 3)
                    {
                        total += item.levelVo.def;
                    }
                    else if (type == 7)
                    {
                        total += item.levelVo.ten;
                    }
                }
                else if (item.type == 19)
                {
                    if (type == 9)
                    {
                        total += item.levelVo.crit;
                    }
                    else if (type == 5)
                    {
                        total += item.levelVo.hit;
                    }
                }
                else if (item.type == 20)
                {
                    if (type == 9)
                    {
                        total += item.levelVo.crit;
                    }
                    else if (type == 2)
                    {
                        total += item.levelVo.hurt;
                    }
                }
                else if (item.type == 25)
                {
                    // A type-25 buff adds to every query code that AddValue handles.
                    AddValue(type, item);
                }
                else if (item.type == type)
                {
                    AddValue(type, item);
                }
                else if (item.type == 22 && type == 3)
                {
                    total += item.levelVo.def;
                }
                else if (item.type == 23 && type == 6)
                {
                    total += item.levelVo.dodge;
                }
            }
            return total;
        }

        /// <summary>
        /// Adds the levelVo field that matches the query code to total. Codes with no case, such as
        /// 1, 8 and 11, add nothing. The result only means something inside TotalBuff, after total
        /// has been reset.
        /// </summary>
        private void AddValue(int type, BufferVO item)
        {
            switch (type)
            {
                case 2:

                    total += item.levelVo.hurt;
                    break;
                case 3:

                    total += item.levelVo.def;
                    break;
                case 4:

                    total += item.levelVo.crit_hurt;
                    break;
                case 5:

                    total += item.levelVo.hit;
                    break;
                case 6:

                    total += item.levelVo.dodge;
                    break;
                case 7:

                    total += item.levelVo.ten;
                    break;
                case 9:

                    total += item.levelVo.crit;
                    break;
                case 10:

                    total += item.levelVo.penetration;
                    break;
                case 12:

                    total += item.levelVo.pre_hurt;
                    break;
                case 13:

                    total += item.levelVo.pre_def;
                    break;
                case 14:

                    total += item.levelVo.pre_hit;
                    break;
                case 15:

                    total += item.levelVo.pre_dodge;
                    break;
                case 16:

                    total += item.levelVo.pre_ten;
                    break;
                case 17:

                    total += item.levelVo.pre_crit;
                    break;
                default:
                    break;
            }
        }

        //检擦被点燃等buff
        public void BeHitBy(int skillId)
        {

            // For every buff whose skill lists the incoming skillId among its itrptIds, reports
            // that skill through removeEvent. This method does not remove the buff from the
            // dictionary.
            if (_buff == null) return;
            BufferVO item = null;
            foreach (int key in _buff.Keys)
            {
                item = _buff[key];

                if (item == null || item.skillvo == null || item.skillvo.itrptIds == null || item.skillvo.itrptIds.Length < 1) continue;
                foreach (string str in item.skillvo.itrptIds)
                {
                    // Matches by exact text: skill 1203 matches "1203" but not " 1203" or "01203".
                    // Each matching entry raises the handler once, so an id listed twice raises it
                    // twice.
                    if (str == skillId.ToString())
                    {
                        if (_removeEvent != null)
                            _removeEvent(item.skillvo);
                    }
                }
            }
        }


        /**
		 * 超时检查 
		 * 
		 */
        public void CheckBuff()
        {
            // Each call expires buffs and applies one tick of periodic hp change, so the interval
            // between calls sets the tick rate.
            if (_buff == null)
                return;
            if (hitedVo == null)
                hitedVo = new BrateLix.Scene.VO.Fight.HitedVo();
            BufferVO item = null;
            //先检查buff是否超时
            //再检查持续伤害
            foreach (int key in _buff.Keys)
            {
                item = _buff[key];
                if (item == null)
                    continue;
                // Once past time + gettime, the buff's skill is reported through removeEvent and
                // skipped. The entry is not deleted here, so it is reported again on every later
                // call while it stays in the dictionary.
                if (item.time + item.gettime < Time.time)
                {
                    if (_removeEvent != null)
                        _removeEvent(item.skillvo);
                    continue;
                }

                // Type 25 runs both this flat tick and the percentage tick below in the same call.
                if (item.type == 1 || item.type == 25)
                {
                    _buffHp = item.levelVo.hp;
                    if (_buffHp < 0)
                    {
                        // Without a hitEvent handler, the negative tick is skipped entirely,
                        // including the hp change.
                        if (_hitEvent != null)
                        {
                            //1秒伤害
                            hitedVo.damage = -_buffHp;
                            // Example: hp 500 and levelVo.hp -20 give damage 20 and hp 480. The
                            // next line keeps hp from going below 0.
                            hp += _buffHp;
                            if (hp < 0) hp = 0;
                            hitedVo.hitedhp = hp;
                            _hitEvent(hitedVo);
                        }
                    }
                    else
                    {
                        // An active type-24 buff blocks only the healing tick; damage ticks still
                        // apply.
                        if (!HasBuffer(24))
                        {
                            //1秒回血
                            AddHp(_buffHp);
                            if (_addHpEvent != null && _buffHp > 0)
                                _addHpEvent(_buffHp);
                        }
                    }
                }
                if (item.type == 11 || item.type == 25)
                {
                    // The percentage tick: maxHp 2000 with pre_hp -0.015625 gives -31.25, which
                    // truncates to -31.
                    _buffHp = (int)(maxHp * item.levelVo.pre_hp);
                    if (_buffHp < 0)
                    {
                        if (_hitEvent != null)
                        {
                            //1秒伤害
                            hitedVo.damage = -_buffHp;
                            hp += _buffHp;
                            if (hp < 0) hp = 0;
                            hitedVo.hitedhp = hp;
                            _hitEvent(hitedVo);
                        }
                    }
                    else
                    {
                        if (!HasBuffer(24))
                        {
                            //1秒回血
                            AddHp(_buffHp);
                            if (_addHpEvent != null && _buffHp > 0)
                                _addHpEvent(_buffHp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True while a buff of this type is active. Type 24 here suppresses healing, and type 8
        /// drives invincible.
        /// </summary>
        private bool HasBuffer(int type)
        {
            if (_buff == null) return false;
            BufferVO item = null;
            foreach (int key in _buff.Keys)
            {
                item = _buff[key];
                if (item.type == type && Time.time <= item.time + item.gettime)
                    return true;
            }
            return false;
        }

        /** 是否眩晕或无法行动 */
        public bool HasStopMove()
        {
            // Types 21, 22 and 23 stop movement while active. Types 22 and 23 also add def and
            // dodge in TotalBuff.
            if (_buff == null) return false;
            BufferVO item = null;
            foreach (int key in _buff.Keys)
            {
                item = _buff[key];
                if (item == null) continue;
                if (item.type == 21 || item.type == 22 || item.type == 23)
                {
                    if (Time.time <= item.time + item.gettime) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Goes through the hp property, so the randNum offset is kept. It caps at maxHp but not at
        /// 0: hp 990, maxHp 1000 and num 25 end at 1000.
        /// </summary>
        private void AddHp(int num)
        {
            hp += num;
            if (hp > maxHp)
                hp = maxHp;
        }

        /** 是否无敌 */
        public bool invincible
        {
            get { return HasBuffer(8); }
        }

        /// <summary>
        /// Creates the list on first use and ignores null skills.
        /// </summary>
        public void AddPassiveSkill(SkillVo skillvo)
        {
            if (_psvList == null)
            {
                _psvList = new List<SkillVo>();
            }

            if (skillvo != null)
            {
                _psvList.Add(skillvo);
            }
        }

        public void AddPassiveSkill(List<SkillVo> skills)
        {
            // Keeps the caller's list itself, not a copy. Later single adds go into that list, and
            // Die clears it, which empties it for the caller as well.
            _psvList = skills;
        }



        private List<SkillVo> _psvList;
        private List<SkillVo> _result;
        private SkillVo _skillvo;


        /// <summary>
        /// Returns null when no passive list exists. Otherwise it returns the reused _result list,
        /// which is cleared and refilled on every call, so a caller that needs it past the next
        /// call must copy it.
        /// </summary>
        public List<SkillVo> GetPsvSkillsByType(int type)
        {
            if (_psvList == null)
                return null;
            if (_result == null)
                _result = new List<SkillVo>();
            _result.Clear();
            for (int i = 0; i < _psvList.Count; i++)
            {
                _skillvo = _psvList[i];
                if (_skillvo != null && _skillvo.type == type)
                {
                    _result.Add(_skillvo);
                }
            }
            return _result;
        }

        public void AddKillMstBuff()
        {
            // Takes the passive skills of type 105 and hands each one to the character's
            // AddBuffer. Nothing happens when no character is attached or no such skill exists.
            _result = GetPsvSkillsByType(105);
            if (_result != null && _result.Count > 0)
            {
                for (int i = 0; i < _result.Count; i++)
                {
                    _skillvo = _result[i];
                    if (_character != null)
                    {
                        _character.AddBuffer(_skillvo);
                    }
                }
            }
        }

        //技能增加减少自己身上的hp
        public void ChangeHp(int num, bool isplus)
        {

            // Turns a zero amount into one point in the given direction, so the skill always moves
            // hp by at least 1.
            if (num == 0)
                num = isplus ? 1 : -1;
            ChangeHp(num);
        }

        public void ChangeHp(int num)
        {

            // Applies the change first, then reports it. A positive amount goes to addHpEvent as
            // requested, even when the maxHp cap reduced the real gain.
            if (num == 0) return;
            AddHp(num);

            if (num > 0)
            {
                if (_addHpEvent != null)
                    _addHpEvent(num);
            }
            else
            {
                if (_hitEvent != null)
                {
                    if (hitedVo == null)
                        hitedVo = new BrateLix.Scene.VO.Fight.HitedVo();
                    hitedVo.damage = -num;
                    // hp is floored at 0 only when a hitEvent handler is set; without one, a large
                    // negative amount can leave hp below 0.
                    if (hp < 0) hp = 0;
                    hitedVo.hitedhp = hp;
                    _hitEvent(hitedVo);
                }
            }
        }

        /// <summary>
        /// Reports every stored buff, expired or not, through removeEvent and drops the passive
        /// skills. The buff table itself is left for Clean.
        /// </summary>
        public void Die()
        {
            if (_buff != null)
            {
                BufferVO item = null;
                foreach (int key in _buff.Keys)
                {
                    item = _buff[key];
                    if (item != null && _removeEvent != null)
                        _removeEvent(item.skillvo);
                }
            }


            if (_psvList != null)
            {
                _psvList.Clear();
                _psvList = null;
            }

            if (_result != null)
            {
                _result.Clear();
                _result = null;
            }
        }

        /// <summary>
        /// Detaches the character and all handlers and discards the buff table. Afterwards timed
        /// buffs are no longer stored, TotalBuff returns 0, and HasStopMove and invincible return
        /// false, but instant AddBuff effects still change hp.
        /// </summary>
        public void Clean()
        {
            _character = null;
            _addHpEvent = null;
            _hitEvent = null;
            _removeEvent = null;
            if (_buff != null) _buff.Clear();
            _buff = null;
        }
    }
}
