using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ProtoBuf;
using BrateLix.LocalData;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Skill;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.Fight;
using BrateLix.Scene.VO.Skill;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene.Effect;
using BralaVio.FightCorpse.Scene.Flight;

namespace BralaVio.FightCorpse.Scene.Skill
{
    /// <summary>
    /// 出招: plays a skill's act (cAct.txt, keyed by skill type id) one step after another. A step
    /// waits wait seconds, sets its animator parameter, shows its effect, hits hitwait seconds
    /// later when ishit is 1, and lasts time seconds from its start. The steps from loopStart to loopEnd repeat while the
    /// character keeps firing. An act not fired on the move locks the character until it ends.
    /// </summary>
    public class BaseAct : BaseSkill
    {
        /// <summary>
        /// A hit reaches the enemies this many degrees either side of the character's forward.
        /// </summary>
        private const float HIT_ANGLE = 60f;

        private static Dictionary<int, ActVO> _actDic;

        /// <summary>
        /// Effects of steps with effectStop, removed when the act stops.
        /// </summary>
        private List<GameObject> _stopEffects = new List<GameObject>();

        public static void InitData()
        {
            using (Stream fs = LocalDataManager.Instance.LoadProtoBufFile("cAct.txt"))
            {
                _actDic = Serializer.Deserialize<Dictionary<int, ActVO>>(fs);
                fs.Close();
                fs.Dispose();
            }
        }

        /// <summary>
        /// The table is read on first use; null for an unknown id.
        /// </summary>
        public static ActVO GetActVO(int id)
        {
            if (_actDic == null)
            {
                InitData();
            }
            if (_actDic.ContainsKey(id))
            {
                return _actDic[id];
            }
            return null;
        }

        public override bool IsInSkill
        {
            get { return playing; }
        }

        /// <summary>
        /// A skill without an act does nothing.
        /// </summary>
        public override void UseSkill(SkillVo skillVO)
        {
            base.UseSkill(skillVO);
            if (skillVO == null)
            {
                return;
            }
            ActVO actVO = GetActVO(skillVO.skill_id);
            if (actVO == null || actVO.actSteps == null)
            {
                return;
            }
            StopAllCoroutines();
            ClearEffects();
            if (character == null)
            {
                character = GetComponent<Character>();
            }
            playing = true;
            _isstop = false;
            if (!_moving)
            {
                LockCharacter();
            }
            StartCoroutine(PlayAct(actVO));
        }

        private IEnumerator PlayAct(ActVO actVO)
        {
            List<int> keys = new List<int>(actVO.actSteps.Keys);
            keys.Sort();
            start = actVO.loopStart;
            end = actVO.loopEnd;
            int index = 0;
            float rest;
            ActStepVO stepVO;
            while (index < keys.Count)
            {
                step = keys[index];
                stepVO = actVO.actSteps[step];
                if (stepVO.wait > 0)
                {
                    yield return new WaitForSeconds(stepVO.wait);
                }
                DoStep(stepVO);
                rest = stepVO.time;
                if (stepVO.ishit == 1)
                {
                    if (stepVO.hitwait > 0)
                    {
                        yield return new WaitForSeconds(stepVO.hitwait);
                        rest -= stepVO.hitwait;
                    }
                    DoHit(stepVO);
                    if (_isstop)
                    {
                        yield break;
                    }
                }
                if (rest > 0)
                {
                    yield return new WaitForSeconds(rest);
                }
                if (step == end && end > start && character.isInFire && keys.Contains(start))
                {
                    index = keys.IndexOf(start);
                    yield return null;
                }
                else
                {
                    index++;
                }
            }
            Stop();
        }

        private void DoStep(ActStepVO stepVO)
        {
            if (stepVO.actKey != string.Empty)
            {
                SetAnimator(stepVO.actKey, stepVO.actValue);
            }
            if (stepVO.islook == 1)
            {
                Character target = FightCalculate.GetNearestEnemy(character, GetRange());
                if (target != null)
                {
                    character.RotateTo(target.transform.position, transform.position, 1f);
                }
            }
            string effectName = (character.isVip() && stepVO.vipeffect != string.Empty) ? stepVO.vipeffect : stepVO.effect;
            if (effectName != string.Empty)
            {
                _effObj = EffectManager.Instance.CreateEffect(transform, effectName, stepVO.effectPos, stepVO.isworld == 1, stepVO.effectlife);
                _effect = _effObj.GetComponent<BasicEffect>();
                if (stepVO.effectStop == 1)
                {
                    _stopEffects.Add(_effObj);
                }
            }
        }

        /// <summary>
        /// The step's type picks the targets: a self skill (8, 9) is a buff on the character, a
        /// shot (1, 7) hits the nearest enemy in range, anything else every enemy in range in front.
        /// The character is then told of the shot (OnFire).
        /// </summary>
        private void DoHit(ActStepVO stepVO)
        {
            if (character.IsDeath)
            {
                return;
            }
            switch (stepVO.type)
            {
                case ActtingType.TYPE8:
                case ActtingType.TYPE9:
                    character.AddBuffer(_skillVO);
                    return;
                case ActtingType.TYPE1:
                case ActtingType.TYPE7:
                    Character target = FightCalculate.GetNearestEnemy(character, GetRange());
                    if (target != null)
                    {
                        HitTarget(target);
                    }
                    break;
                default:
                    foreach (Character item in FightCalculate.GetEnemiesInFront(character, GetRange(), HIT_ANGLE))
                    {
                        HitTarget(item);
                    }
                    break;
            }
            character.OnFire(stepVO.speed);
        }

        private void HitTarget(Character target)
        {
            HitedVo hitedVo = FightCalculate.Calculate(character.DataVo, target.DataVo, _skillVO);
            target.OnBeHiter(_skillVO, hitedVo);
        }

        /// <summary>
        /// A monster reaches att_area; anyone else the range of the gun.
        /// </summary>
        private float GetRange()
        {
            MonsterVo monsterVo = character.DataVo as MonsterVo;
            if (monsterVo != null)
            {
                return monsterVo.att_area;
            }
            return goodBasic != null ? goodBasic.range : 0;
        }

        private void ClearEffects()
        {
            foreach (GameObject effect in _stopEffects)
            {
                if (effect != null)
                {
                    Destroy(effect);
                }
            }
            _stopEffects.Clear();
        }

        /// <summary>
        /// Ends the act; the attack parameter goes back to 0.
        /// </summary>
        public override void Stop()
        {
            StopAllCoroutines();
            ClearEffects();
            _moving = false;
            SetAnimator("attack", "0");
            base.Stop();
        }

        public override void OnDie()
        {
            StopAllCoroutines();
            ClearEffects();
            playing = false;
            _isstop = true;
            _islock = false;
            SetAnimator("move", "0");
            SetAnimator("die", "1");
        }
    }
}
