using System.Collections.Generic;
using UnityEngine;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Skill;
using BrateLix.Scene.State;
using BrateLix.Scene.VO;
using BralaVio.FightCorpse.Scene.Flight;
using BralaVio.FightCorpse.Scene.Skill;

namespace BralaVio.FightCorpse.Scene.State
{
    /// <summary>
    /// 怪物AI: a monster stands until the player comes within trace_area, then walks to it at
    /// speed; within att_area it stops and plays its skills in turn, one every att_speed seconds.
    /// It neither walks nor attacks while its act plays, and does not walk while stopRun is set or
    /// a buff holds it. isStop pauses every monster.
    /// </summary>
    public class BaseAIController : BaseCharacterState
    {
        /// <summary>
        /// 暂停所有怪物AI
        /// </summary>
        public static bool isStop;

        private MonsterVo _monsterVo;
        private BaseAct _act;
        private List<MstSkillVO> _skillList = new List<MstSkillVO>();
        private int _skillIndex;
        private float _nextAttackTime;
        private bool _isMoving;

        void Start()
        {
            _monsterVo = (MonsterVo)owner.DataVo;
            _skillList.AddRange(_monsterVo.skillDic.Values);
        }

        void Update()
        {
            if (owner.IsDeath || isStop)
            {
                StopMove();
                return;
            }
            if (_act == null)
            {
                _act = owner.GetComponent<BaseAct>();
            }
            Character target = FightCalculate.GetNearestEnemy(owner, _monsterVo.trace_area);
            if (target == null || (_act != null && _act.playing))
            {
                StopMove();
                return;
            }
            owner.RotateTo(target.transform.position, owner.transform.position, 1f);
            if (FightCalculate.GroundDistance(owner.transform.position, target.transform.position) <= _monsterVo.att_area)
            {
                StopMove();
                if (Time.time >= _nextAttackTime)
                {
                    Attack();
                }
            }
            else if (!stopRun && !owner.DataVo.HasStopMove())
            {
                Vector3 targetPos = target.transform.position;
                targetPos.y = owner.transform.position.y;
                owner.transform.position = Vector3.MoveTowards(owner.transform.position, targetPos, _monsterVo.speed * Time.deltaTime);
                if (!_isMoving && owner.AnimationCtrl != null)
                {
                    owner.AnimationCtrl.SetMove(true, _monsterVo.speed);
                }
                _isMoving = true;
            }
            else
            {
                StopMove();
            }
        }

        /// <summary>
        /// The next of the monster's skills (skillDic) that the skill table knows.
        /// </summary>
        private void Attack()
        {
            if (_skillList.Count == 0)
            {
                return;
            }
            MstSkillVO skill = _skillList[_skillIndex % _skillList.Count];
            _skillIndex++;
            _nextAttackTime = Time.time + _monsterVo.att_speed;
            if (SkillManager.Instance.GetSkillVOByTypeId(skill.id) != null)
            {
                owner.UserSkill(skill.id, skill.level);
            }
        }

        private void StopMove()
        {
            if (!_isMoving)
            {
                return;
            }
            _isMoving = false;
            if (owner.AnimationCtrl != null)
            {
                owner.AnimationCtrl.SetMove(false, 0);
            }
        }
    }
}
