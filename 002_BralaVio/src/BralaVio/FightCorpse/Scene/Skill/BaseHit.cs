using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ProtoBuf;
using BrateLix.LocalData;
using BrateLix.Scene.Skill;
using BrateLix.Scene.VO.Fight;
using BrateLix.Scene.VO.Skill;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene.Effect;

namespace BralaVio.FightCorpse.Scene.Skill
{
    /// <summary>
    /// 受击: plays the hit reaction (cHit.txt, keyed by the skill's hitid) of a character struck
    /// by a skill, one step after another: a step waits wait seconds, sets its animator parameter,
    /// shows its effect, then lasts time seconds.
    /// </summary>
    public class BaseHit : BaseSkill
    {
        private static Dictionary<int, HitVO> _hitDic;

        public static void InitData()
        {
            using (Stream fs = LocalDataManager.Instance.LoadProtoBufFile("cHit.txt"))
            {
                _hitDic = Serializer.Deserialize<Dictionary<int, HitVO>>(fs);
                fs.Close();
                fs.Dispose();
            }
        }

        /// <summary>
        /// The table is read on first use; null for an unknown id.
        /// </summary>
        public static HitVO GetHitVO(int id)
        {
            if (_hitDic == null)
            {
                InitData();
            }
            if (_hitDic.ContainsKey(id))
            {
                return _hitDic[id];
            }
            return null;
        }

        public override bool IsInSkill
        {
            get { return playing; }
        }

        /// <summary>
        /// A skill without a hit reaction plays nothing.
        /// </summary>
        public override void UseSkill(SkillVo skillVO)
        {
            base.UseSkill(skillVO);
            if (skillVO == null)
            {
                return;
            }
            HitVO hitVO = GetHitVO(skillVO.hitid);
            if (hitVO == null || hitVO.hitSteps == null)
            {
                return;
            }
            StopAllCoroutines();
            playing = true;
            _isstop = false;
            StartCoroutine(PlayHit(hitVO));
        }

        private IEnumerator PlayHit(HitVO hitVO)
        {
            List<int> keys = new List<int>(hitVO.hitSteps.Keys);
            keys.Sort();
            HitStepVO stepVO;
            for (int i = 0; i < keys.Count; i++)
            {
                step = keys[i];
                stepVO = hitVO.hitSteps[step];
                if (stepVO.wait > 0)
                {
                    yield return new WaitForSeconds(stepVO.wait);
                }
                if (stepVO.hitKey != string.Empty)
                {
                    SetAnimator(stepVO.hitKey, stepVO.hitValue);
                }
                if (stepVO.effect != string.Empty)
                {
                    _effObj = EffectManager.Instance.CreateEffect(transform, stepVO.effect, stepVO.effectPos, stepVO.isworld == 1, stepVO.effectlife);
                    _effect = _effObj.GetComponent<BasicEffect>();
                }
                if (stepVO.time > 0)
                {
                    yield return new WaitForSeconds(stepVO.time);
                }
            }
            Stop();
        }

        /// <summary>
        /// Ends the reaction; the hurt parameter goes back to 0.
        /// </summary>
        public override void Stop()
        {
            StopAllCoroutines();
            SetAnimator("hurt", "0");
            base.Stop();
        }

        public override void OnDie()
        {
            StopAllCoroutines();
            playing = false;
            _isstop = true;
        }
    }
}
