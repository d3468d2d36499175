using System.Collections.Generic;
using UnityEngine;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.Fight;
using BrateLix.Scene.VO.Player;
using BrateLix.Scene.VO.Skill;
using BralaVio.FightCorpse.Global;

namespace BralaVio.FightCorpse.Scene.Flight
{
    /// <summary>
    /// 战斗计算: the damage of a hit, the targets around a character, and the statistics of the
    /// current battle.
    /// </summary>
    public static class FightCalculate
    {
        /// <summary>
        /// 本场战斗杀怪数
        /// </summary>
        public static int killNum;

        /// <summary>
        /// 本场战斗玩家造成的伤害
        /// </summary>
        public static int hurtNum;

        /// <summary>
        /// 本场战斗玩家受到的伤害
        /// </summary>
        public static int beHurtNum;

        /// <summary>
        /// A battle starts: the statistics go back to 0.
        /// </summary>
        public static void Start()
        {
            killNum = 0;
            hurtNum = 0;
            beHurtNum = 0;
        }

        /// <summary>
        /// The hit of attacker's skill on target. Rates (hit, dodge, crit, crit_hurt) are in parts
        /// of DataTran.BASE_PER: the dodge chance is target dodge minus attacker hit, the crit
        /// chance attacker crit minus target anti-crit and toughness, each with its buffs and
        /// percentage buffs. Damage is attack minus defence (penetration lowers the defence), at
        /// least attack * "minHurt"; a crit multiplies it by "critHurt" plus crit_hurt. An
        /// invincible or dodging target takes 0, which shows as a dodge.
        /// </summary>
        public static HitedVo Calculate(LiveThingVo attacker, LiveThingVo target, SkillVo skill)
        {
            HitedVo hitedVo = new HitedVo();
            hitedVo.hitedId = target.id;

            LevelVo levelVo = (skill != null && skill.levs != null) ? skill.levelVo() : null;

            float attack = GetAttack(attacker) + attacker.TotalBuff(2);
            float preHurt = attacker.TotalBuff(12);
            if (levelVo != null)
            {
                attack += levelVo.hurt;
                preHurt += levelVo.pre_hurt;
            }
            attack = attack * (1 + preHurt);

            float def = (GetDef(target) + target.TotalBuff(3)) * (1 + target.TotalBuff(13)) - attacker.TotalBuff(10);
            if (def < 0)
            {
                def = 0;
            }

            float dodgeRate = (GetDodge(target) + target.TotalBuff(6) - GetHit(attacker) - attacker.TotalBuff(5)) / DataTran.BASE_PER
                + target.TotalBuff(15) - attacker.TotalBuff(14);
            if (target.invincible || UnityEngine.Random.value < dodgeRate)
            {
                hitedVo.damage = 0;
                hitedVo.hitedhp = target.hp;
                return hitedVo;
            }

            float critRate = (GetCrit(attacker) + attacker.TotalBuff(9) - GetAntiCrit(target) - target.TotalBuff(7)) / DataTran.BASE_PER
                + attacker.TotalBuff(17) - target.TotalBuff(16);
            hitedVo.isBaoji = UnityEngine.Random.value < critRate;

            float damage = attack - def;
            float minHurt = attack * Coefficient.Instance.GetCfct("minHurt");
            if (damage < minHurt)
            {
                damage = minHurt;
            }
            if (hitedVo.isBaoji)
            {
                damage = damage * (Coefficient.Instance.GetCfct("critHurt") + (GetCritHurt(attacker) + attacker.TotalBuff(4)) / DataTran.BASE_PER);
            }

            hitedVo.damage = Mathf.Max(1, Mathf.RoundToInt(damage));
            hitedVo.hitedhp = target.hp - hitedVo.damage;
            if (hitedVo.hitedhp < 0)
            {
                hitedVo.hitedhp = 0;
            }

            if (attacker is PlayerBaseVo)
            {
                hurtNum += hitedVo.damage;
                if (hitedVo.hitedhp <= 0)
                {
                    killNum++;
                }
            }
            else if (target is PlayerBaseVo)
            {
                beHurtNum += hitedVo.damage;
            }
            return hitedVo;
        }

        /// <summary>
        /// The characters owner fights: the scene's players for a monster, its monsters for anyone
        /// else. Dead and removed characters are left out.
        /// </summary>
        public static List<Character> GetEnemies(Character owner)
        {
            List<Character> list = new List<Character>();
            GameScene scene = SceneManager.Instance.CurrentSence;
            if (scene == null)
            {
                return list;
            }
            Dictionary<int, Character> dic = owner.CharacterType == CharacterType.MONSTER ? scene.PlayerDic : scene.MonsterDic;
            foreach (Character item in dic.Values)
            {
                if (item != null && item != owner && !item.IsDeath)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// The nearest enemy of owner within range on the ground, or null.
        /// </summary>
        public static Character GetNearestEnemy(Character owner, float range)
        {
            Character nearest = null;
            float nearestDis = 0;
            float dis;
            foreach (Character item in GetEnemies(owner))
            {
                dis = GroundDistance(owner.transform.position, item.transform.position);
                if (dis > range)
                {
                    continue;
                }
                if (nearest == null || dis < nearestDis)
                {
                    nearest = item;
                    nearestDis = dis;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Every enemy of owner within range and within angle degrees either side of its forward.
        /// </summary>
        public static List<Character> GetEnemiesInFront(Character owner, float range, float angle)
        {
            List<Character> list = new List<Character>();
            Vector3 offset;
            foreach (Character item in GetEnemies(owner))
            {
                offset = item.transform.position - owner.transform.position;
                offset.y = 0;
                if (offset.magnitude > range)
                {
                    continue;
                }
                if (offset != Vector3.zero && Vector3.Angle(offset, owner.transform.forward) > angle)
                {
                    continue;
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Distance on the ground, heights left out.
        /// </summary>
        public static float GroundDistance(Vector3 from, Vector3 to)
        {
            from.y = 0;
            to.y = 0;
            return Vector3.Distance(from, to);
        }

        private static float GetAttack(LiveThingVo vo)
        {
            if (vo is PlayerBaseVo)
            {
                return ((PlayerBaseVo)vo).attack;
            }
            if (vo is MonsterVo)
            {
                return ((MonsterVo)vo).attack;
            }
            return 0;
        }

        private static float GetDef(LiveThingVo vo)
        {
            if (vo is PlayerBaseVo)
            {
                return ((PlayerBaseVo)vo).def;
            }
            if (vo is MonsterVo)
            {
                return ((MonsterVo)vo).def;
            }
            return 0;
        }

        private static float GetHit(LiveThingVo vo)
        {
            if (vo is PlayerBaseVo)
            {
                return ((PlayerBaseVo)vo).hit;
            }
            if (vo is MonsterVo)
            {
                return ((MonsterVo)vo).hit;
            }
            return 0;
        }

        private static float GetDodge(LiveThingVo vo)
        {
            if (vo is PlayerBaseVo)
            {
                return ((PlayerBaseVo)vo).dodge;
            }
            if (vo is MonsterVo)
            {
                return ((MonsterVo)vo).dodge;
            }
            return 0;
        }

        private static float GetCrit(LiveThingVo vo)
        {
            if (vo is PlayerBaseVo)
            {
                return ((PlayerBaseVo)vo).crit;
            }
            if (vo is MonsterVo)
            {
                return ((MonsterVo)vo).crit;
            }
            return 0;
        }

        /// <summary>
        /// Only monsters have an anti-crit rate.
        /// </summary>
        private static float GetAntiCrit(LiveThingVo vo)
        {
            if (vo is MonsterVo)
            {
                return ((MonsterVo)vo).anti_crit;
            }
            return 0;
        }

        /// <summary>
        /// Only players have a crit bonus.
        /// </summary>
        private static float GetCritHurt(LiveThingVo vo)
        {
            if (vo is PlayerBaseVo)
            {
                return ((PlayerBaseVo)vo).crit_hurt;
            }
            return 0;
        }
    }
}
