using System.Collections.Generic;
using UnityEngine;
using SDK.TalkingData;
using SDK.UMeng;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.Animations;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Map;
using BrateLix.Scene.Monster;
using BrateLix.Scene.Skill;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.map;
using BrateLix.Scene.VO.Player;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Global;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene.Characters.Player;
using BralaVio.FightCorpse.Scene.Drop;
using BralaVio.FightCorpse.Scene.State;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.drop;

namespace BralaVio.FightCorpse.Scene
{
    /// <summary>
    /// 副本场景: the stage SceneManager.CurCityId / CurMapId at CurFubenLevel. Once loaded it shows
    /// the joystick, the control panel, the player's health bar and the kill/blood panel, puts the
    /// player at the area's playerPos and the area's monsters at their places. A killed monster
    /// counts towards the stage's goal (mapCompleteTypeVO); reaching it clears the stage, which is
    /// submitted (15305) and then shown (the card pick DRemakeWindow, TongGuanWindow, then
    /// FightOverPanel); running out of time
    /// fails it. BackHome leaves for the home scene.
    /// </summary>
    public class NGameSence : GameScene
    {
        /// <summary>
        /// 场景相机 (with CameraFollow)
        /// </summary>
        private const string CAMERA_PATH = "Scene/MainCamera";

        /// <summary>
        /// 模型目录: monsters by modleId, the player by career (Role_&lt;career&gt;).
        /// </summary>
        private const string MODEL_PATH = "Models/";

        private const string HOME_LEVEL = "Home";

        /// <summary>
        /// 武器模型目录 (Weapons/&lt;modelId&gt;)
        /// </summary>
        private const string WEAPON_PATH = "Weapons/";

        /// <summary>
        /// 试用武器的掉落: its priced offer (DOverZJ), the weapon first.
        /// </summary>
        private const int TRY_WEAPON_DROP_ID = 10014;

        protected Joystick mJoystick;

        protected ControlPanelWindow mControlPanelWindow;

        private HealthBarWindow _healthBarWindow;

        private KillBoldPanel _killBoldPanel;

        /// <summary>
        /// 连杀: kills each within killTime of the one before.
        /// </summary>
        private int _killCount;
        private float _lastKillTime;

        /// <summary>
        /// The player's hp at the last frame; a drop shows the blood screen.
        /// </summary>
        private int _lastHp;

        /// <summary>
        /// The last id given to a monster of this stage.
        /// </summary>
        private int _monsterIndex;

        /// <summary>
        /// Monsters whose death has been counted, until they are removed.
        /// </summary>
        private List<int> _deathList = new List<int>();

        /// <summary>
        /// The stage is cleared or failed.
        /// </summary>
        private bool _isOver;

        /// <summary>
        /// 试用武器, lent by the trial weapon gift; its model lies where the player starts.
        /// </summary>
        private WeaponDropVO _tryWeapon;

        public NGameSence()
            : base()
        {
        }

        /// <summary>
        /// The stage's name in the analytics: "mapId_level".
        /// </summary>
        private string LevelName
        {
            get { return SceneManager.Instance.CurMapId + "_" + SceneManager.Instance.CurFubenLevel; }
        }

        /// <summary>
        /// Takes the stage's data from the map tables and puts up the camera.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            int cityId = SceneManager.Instance.CurCityId;
            int mapId = SceneManager.Instance.CurMapId;
            _curCityVO = MapManager.Instance.GetCityVOById(cityId);
            _curMapVO = MapManager.Instance.GetMapVOById(cityId, mapId);
            _curArea = _curMapVO.area;
            _mapCompleteTypeVO = MapManager.Instance.GetMapCompleteTypeVO(mapId);
            _sceneType = SceneManager.Instance.CurSceneInfoVo.type;
            DropManager.Instance.ClearDrop();
            AddSenceItem(CAMERA_PATH, Vector3.zero, Vector3.zero, Vector3.one);
        }

        public override void OnSceneLoaded()
        {
            base.OnSceneLoaded();

            mJoystick = ShowWindow("Joystick").GetComponent<Joystick>();
            mJoystick.DoAttackActionDelegateEvent = OnDoAttackAction;
            mJoystick.ResetClipDelegateEvent = OnResetClip;
            mControlPanelWindow = ShowWindow("ControlPanelWindow").GetComponent<ControlPanelWindow>();
            _healthBarWindow = ShowWindow("HealthBarWindow").GetComponent<HealthBarWindow>();
            _killBoldPanel = ShowWindow("KillBoldPanel").GetComponent<KillBoldPanel>();

            AddMainPlayer();
            SCMD30012 tryWeapon = LocalManager.Instance.GetTryWeapon();
            if (tryWeapon != null)
            {
                ShowTryWeapon(tryWeapon);
            }
            StopAllAI(false);
            InitInfo();

            AnalysisManager.Instance.StartLevel(LevelName);
            TalkingDataManager.Instance.OnBeginLevel(LevelName);
        }

        /// <summary>
        /// The area's monsters: monsterIds "101,101,102" with monsterPos "x,y,z|x,y,z|x,y,z", at
        /// the stage's difficulty as their level. Each gets an id of this stage.
        /// </summary>
        public override void InitInfo()
        {
            if (_curArea.monsterIds.Trim() == string.Empty)
            {
                return;
            }
            string[] ids = _curArea.monsterIds.Split(',');
            string[] poses = _curArea.monsterPos.Split('|');
            string[] pos;
            MonsterVo monsterVo;
            for (int i = 0; i < ids.Length; i++)
            {
                monsterVo = MonsterManager.Instance.GetMonsterVo(int.Parse(ids[i]), SceneManager.Instance.CurFubenLevel);
                pos = poses[i].Split(',');
                monsterVo.id = ++_monsterIndex;
                monsterVo.x = float.Parse(pos[0]);
                monsterVo.y = float.Parse(pos[2]);
                SceneManager.Instance.AddMonster(monsterVo);
            }
        }

        /// <summary>
        /// The player of the role, with its fighting values (base plus attributes) and passive
        /// skills, at pos. A player already there is replaced.
        /// </summary>
        public override void AddMainPlayer(Vector3 pos)
        {
            PlayerBaseVo roleVo = RoleManager.Instance.roleBaseInfo;
            if (_player != null)
            {
                _playerDic.Remove(_player.Id);
                _player.Destroy();
            }

            PlayerBaseVo playerVo = RoleManager.Instance.CloneMainProperties();
            playerVo.id = roleVo.id;
            playerVo.name = roleVo.name;
            playerVo.LType = LiveThingType.Player;
            playerVo.AddPassiveSkill(SkillManager.Instance.bdSkills());

            GameObject go = ResourcesManager.Instance.InstantiateGameObject(MODEL_PATH + "Role_" + roleVo.career);
            go.tag = Tags.PLAYER;
            go.layer = LayerMask.NameToLayer(Layers.PLAYER);
            go.transform.position = pos;

            PlayerCharacter player = go.AddComponent<PlayerCharacter>();
            player.Id = playerVo.id;
            player.CharacterType = CharacterType.PLAYER;
            player.NickName = playerVo.name;
            player.DataVo = playerVo;
            player.AnimationCtrl = go.AddComponent<BaseAnimationCtrl>();
            player.joystick = mJoystick;

            _player = player;
            _playerDic[player.Id] = player;
            _lastHp = playerVo.hp;
            _healthBarWindow.owner = player;
            mControlPanelWindow.PlayerShow();
        }

        /// <summary>
        /// 试用武器: the player fights with the lent gun (the player's Start takes it) and its
        /// skills as trial skills, while the control panel's TryWeaponTimer runs and its button
        /// offers the weapon.
        /// </summary>
        private void ShowTryWeapon(SCMD30012 tryWeapon)
        {
            RoleManager.Instance.roleBaseInfo.gunBodyId = tryWeapon.goods_id;
            _tryWeapon = new WeaponDropVO();
            _tryWeapon.DropItem = DropUtils.GetDropVO(TRY_WEAPON_DROP_ID, 30);
            _tryWeapon.weaponTr = AddSenceItem(WEAPON_PATH + GoodsListManage.Instance.getBasicGood(tryWeapon.goods_id).modelId,
                _player.transform.position, Vector3.zero, Vector3.one).transform;
            mControlPanelWindow.ShowTryTempWeapon(_tryWeapon);
            foreach (int skillId in tryWeapon.skillIdList)
            {
                mJoystick.TryTempSkill(skillId);
            }
        }

        /// <summary>
        /// TryWeaponTimer at 00:00: the lent weapon goes back to the server, and unless it was
        /// bought meanwhile, the player takes up its own again and the weapon's offer opens.
        /// </summary>
        public override void CheckTryEquip()
        {
            LocalManager.Instance.EndTryWeapon();
            if (GoodsListManage.Instance.GetMainWeapon().goods_id != _tryWeapon.DropItem.items[0].goods_id)
            {
                ReStoreWeapon();
                mControlPanelWindow.OnShowWeaponTryWindow(null);
            }
        }

        /// <summary>
        /// The player's own gun and skills again.
        /// </summary>
        public override void ReStoreWeapon()
        {
            RoleManager.Instance.roleBaseInfo.gunBodyId = GoodsListManage.Instance.GetMainWeapon().goods_id;
            _player.InitWeaponData();
            mJoystick.ResetSkill();
        }

        /// <summary>
        /// A trial left before its end is lent again in the next battle; the role keeps its own gun.
        /// </summary>
        public override void Dispose()
        {
            if (_tryWeapon != null)
            {
                RoleManager.Instance.roleBaseInfo.gunBodyId = GoodsListManage.Instance.GetMainWeapon().goods_id;
            }
            base.Dispose();
        }

        /// <summary>
        /// A monster of the stage, with its AI, at (x, 0, y). A boss (type 1) shows its hp bar.
        /// </summary>
        public override void OnAddMonster(MonsterVo monsterVo)
        {
            GameObject go = ResourcesManager.Instance.InstantiateGameObject(MODEL_PATH + monsterVo.modleId);
            go.tag = Tags.MONSTER;
            go.layer = LayerMask.NameToLayer(Layers.MONSTER);
            go.transform.position = new Vector3(monsterVo.x, 0, monsterVo.y);
            go.transform.localScale = Vector3.one * monsterVo.scale;

            Character monster = go.AddComponent<Character>();
            monster.Id = monsterVo.id;
            monster.CharacterType = CharacterType.MONSTER;
            monster.NickName = monsterVo.name;
            monster.Height = monsterVo.height;
            monster.isEnmeny = true;
            monster.DataVo = monsterVo;
            monster.AnimationCtrl = go.AddComponent<BaseAnimationCtrl>();
            monster.AddState<BaseAIController>();

            _monsterDic[monsterVo.id] = monster;

            if (monsterVo.type == 1)
            {
                mControlPanelWindow.ShowBossBlood(monsterVo);
            }
        }

        public override void Update()
        {
            base.Update();
            CheckMonsterDeath();
            CheckPlayerHurt();
            if (!_isOver && _player != null && mControlPanelWindow != null)
            {
                mControlPanelWindow.UPdateTaskTip();
            }
        }

        /// <summary>
        /// Each monster that has died begins its death once (SceneManager.MonsterBeginDeath).
        /// </summary>
        private void CheckMonsterDeath()
        {
            List<int> deadList = null;
            foreach (Character monster in _monsterDic.Values)
            {
                if (monster != null && monster.IsDeath && !_deathList.Contains(monster.Id))
                {
                    if (deadList == null)
                    {
                        deadList = new List<int>();
                    }
                    deadList.Add(monster.Id);
                }
            }
            if (deadList == null)
            {
                return;
            }
            foreach (int id in deadList)
            {
                SceneManager.Instance.MonsterBeginDeath(id);
            }
        }

        /// <summary>
        /// 血屏: the player lost hp since the last frame.
        /// </summary>
        private void CheckPlayerHurt()
        {
            if (_player == null || _player.DataVo == null)
            {
                return;
            }
            int hp = _player.DataVo.hp;
            if (hp < _lastHp)
            {
                _killBoldPanel.ShowBlod(hp, _player.DataVo.maxHp);
            }
            _lastHp = hp;
        }

        /// <summary>
        /// The kill counts: the kill streak, the player's kill buffs, the stage's goal. The body is
        /// removed after the monster's deathTime (OnEndDie).
        /// </summary>
        public override void OnMonsterBeginDeath(int id)
        {
            if (!_monsterDic.ContainsKey(id) || _deathList.Contains(id))
            {
                return;
            }
            _deathList.Add(id);
            Character monster = _monsterDic[id];
            MonsterVo monsterVo = (MonsterVo)monster.DataVo;
            _killCount = Time.time - _lastKillTime <= Coefficient.Instance.GetCfct("killTime") ? _killCount + 1 : 1;
            _lastKillTime = Time.time;
            if (_killCount > 1)
            {
                _killBoldPanel.ShowKill(_killCount);
            }
            if (_player != null && !_player.IsDeath)
            {
                _player.DataVo.AddKillMstBuff();
            }
            CheckCompleteTask(monsterVo);
            monster.Invoke("OnEndDie", monsterVo.deathTime);
        }

        public override void OnRemoveMonster(int id)
        {
            base.OnRemoveMonster(id);
            _deathList.Remove(id);
        }

        /// <summary>
        /// A kill towards the goal: all kills (MAP_COMPLETE, objId of them; MONSTER_NUM_CONDITION,
        /// objNum) or kills of monster objId (MONSTER, objNum of them). For MAP_END_STORY the kills
        /// open the way to the end point, which ControlPanelWindow watches, as it does the time.
        /// </summary>
        private void CheckCompleteTask(MonsterVo monsterVo)
        {
            MapCompleteTypeVO cvo = _mapCompleteTypeVO;
            if (cvo == null || _isOver)
            {
                return;
            }
            switch (cvo.type)
            {
                case SceneVO.MAP_COMPLETE_TIP_TYPE:
                    cvo.curNum++;
                    if (cvo.curNum >= cvo.objId)
                    {
                        OnFinishTask();
                    }
                    break;
                case SceneVO.MONSTER_TIP_TYPE:
                    if (monsterVo.mid == cvo.objId)
                    {
                        cvo.curNum++;
                        if (cvo.curNum >= cvo.objNum)
                        {
                            OnFinishTask();
                        }
                    }
                    break;
                case SceneVO.MONSTER_NUM_CONDITION_TIP_TYPE:
                    cvo.curNum++;
                    if (cvo.curNum >= cvo.objNum)
                    {
                        OnFinishTask();
                    }
                    break;
                case SceneVO.MAP_END_STORY_TIP_TYPE:
                    cvo.curNum++;
                    break;
            }
        }

        /// <summary>
        /// 通关: the fight stops, the player holds still in its victory pose, and the stage is
        /// submitted. Only the first end of the stage counts.
        /// </summary>
        public override void OnFinishTask()
        {
            if (_isOver)
            {
                return;
            }
            _isOver = true;
            mControlPanelWindow.UPdateTaskTip();
            StopFight();
            _player.OnVictory();
            AnalysisManager.Instance.FinishLevel(LevelName);
            TalkingDataManager.Instance.OnCompletedLevel(LevelName);
            SubmitFuben();
        }

        /// <summary>
        /// 超时, or the dead player gives up (ReLifePanel): the stage is failed.
        /// </summary>
        public override void OnGameTimeEnd()
        {
            if (_isOver)
            {
                return;
            }
            _isOver = true;
            StopFight();
            AnalysisManager.Instance.FailLevel(LevelName);
            mControlPanelWindow.TaskFailed();
        }

        private void StopFight()
        {
            StopAllAI(true);
            SetAutoFlight(false);
            _player.LockPlayerInput(InputType.ALL);
        }

        /// <summary>
        /// 提交副本信息: the stage is SceneManager's CurCityId, CurMapId and CurFubenLevel.
        /// </summary>
        protected virtual void SubmitFuben()
        {
            SendDataToServer(NetCommand.CMD_15305);
        }

        public override void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case NetCommand.CMD_15305:
                    SCMD15305 result = (SCMD15305)data;
                    FuBenEndTimerWin.Instance.resultData = result;
                    // the card pick first; its close has FuBenEndTimerWin show the caption and the result
                    ShowWindow("DRemakeWindow");
                    break;
            }
        }

        /// <summary>
        /// 返回主城. A stage left before its end counts as failed.
        /// </summary>
        public void BackHome()
        {
            if (!_isOver)
            {
                AnalysisManager.Instance.FailLevel(LevelName);
            }
            SceneManager.Instance.isBack = true;
            SceneManager.Instance.EnterScene(new HomeScene(), HOME_LEVEL, 0);
        }

        public override void OnPlayerDeath(int id)
        {
            SetAutoFlight(false);
            mControlPanelWindow.OnPlayerDeath();
        }

        public override void OnPickupObject(DropItem dropItem)
        {
            DropManager.Instance.AddDrop(dropItem.itemVo);
        }

        public override void StopAllAI(bool isStop)
        {
            BaseAIController.isStop = isStop;
        }

        public override void SetAutoFlight(bool isAuto)
        {
            mControlPanelWindow.SetAutoFlight(isAuto);
        }

        private void OnDoAttackAction(SkillButton button)
        {
            PlayerCharacter player = _player as PlayerCharacter;
            if (player != null)
            {
                player.DoSkillAction(button);
            }
        }

        private void OnResetClip()
        {
            if (_player != null)
            {
                _player.ResetClip();
            }
        }
    }
}
