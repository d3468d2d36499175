/*
 * Base class for one game scene: it owns the scene's characters, tracked windows and spawned
 * objects, and connects them to the global managers. Loading runs OnSenceLoading every frame until
 * the level has finished loading. OnSceneLoaded then subscribes to the manager events and starts
 * BuildScene, which calls Initialize and raises OnBuildSceneCompleted. Dispose reverses all of
 * this, closing windows, destroying characters and objects and releasing assets. Windows are split
 * into non-modal ones, kept in _winDic by name, and a stack of modal ones in modelWinList, whose
 * render layers SetWinModel recomputes after each change. Many gameplay hooks here are empty
 * virtuals, while removal and death bookkeeping and the payment callback have base
 * implementations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SDK.Pay;
using SDK.UMeng;
using UnityEngine;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.Scene.Drop;
using BrateLix;
using BrateLix.HUD;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Common;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.map;
using BrateLix.Scene.VO.Player;

namespace BrateLix.Scene
{
    public class GameScene
    {
        /// <summary>
        /// Cleared by Dispose.
        /// </summary>
        public bool IsAlive { get; private set; }

        /// <summary>
        /// Scene kind read by AddSceneEventListent and RemoveSceneEventListent: only the value 1
        /// subscribes the monster, NPC and conjure handlers, and both methods must see the same
        /// value or handlers stay attached. It is separate from _sceneType, which backs SceneType.
        /// </summary>
        protected int senceType = 1;

        protected CityVO _curCityVO;

        protected MapVO _curMapVO;

        protected MapCompleteTypeVO _mapCompleteTypeVO;
        /// <summary>
        /// 当前地区
        /// </summary>
        protected AreaVO _curArea;


        /// <summary>
        /// 当前技能杀怪数量(只对玩家有效,AI使用技能不会计算)
        /// </summary>
        protected int _skill_monster_num;

        public bool CanNextArea { get; set; }

        private SenceData senceData;

        /// <summary>
        /// Modal windows in opening order; SetWinModel treats the last entry as the top one.
        /// Destroyed entries are pruned by SetWinModel, not when the window closes.
        /// </summary>
        public List<GameObject> modelWinList = new List<GameObject>();

        /// <summary>
        /// Set once by OnSenceLoading so OnSceneLoaded runs a single time.
        /// </summary>
        public bool Loaded;


        /// <summary>
        /// Lookup of scene objects by ObjectGuid, read and trimmed through TryGetSenceObject and
        /// RemoveSenceObject.
        /// </summary>
        private SenceItemCache senceCache;

        /// <summary>
        /// Objects instantiated through AddSenceItem; Dispose destroys each one that still exists.
        /// </summary>
        private List<GameObject> gameObjectLists;

        /// <summary>
        /// 当前打开的窗口列表
        /// </summary>
        protected Dictionary<string, GameObject> _winDic;

        /// <summary>
        /// 玩家列表
        /// </summary>
        protected Dictionary<int, Character> _playerDic;
        /// <summary>
        /// 怪物列表
        /// </summary>
        protected Dictionary<int, Character> _monsterDic;
        /// <summary>
        /// NPC列表
        /// </summary>
        protected Dictionary<int, Character> _npcDic;
        /// <summary>
        /// 机器人列表
        /// </summary>
        protected Dictionary<int, Character> _robotDic;

        /// <summary>
        /// 主玩家
        /// </summary>
        protected Character _player;


        protected int _sceneType;
        public int SceneType
        {
            get { return _sceneType; }
        }

        public Character Player
        {
            get { return _player; }
        }

        public Dictionary<int, Character> PlayerDic
        {
            get { return _playerDic; }
        }

        public Dictionary<int, Character> MonsterDic
        {
            get { return _monsterDic; }
        }

        public Dictionary<int, Character> NPCDic
        {
            get { return _npcDic; }
        }
        public Dictionary<int, Character> RobotDic
        {
            get { return _robotDic; }
        }

        public Dictionary<string, GameObject> WinDic
        {
            get { return _winDic; }
            set { _winDic = value; }
        }

        public CityVO CurCityVO
        {
            get { return _curCityVO; }
            set { _curCityVO = value; }
        }

        public MapVO CurMapVO
        {
            get { return _curMapVO; }
            set { _curMapVO = value; }
        }

        public MapCompleteTypeVO mapCompleteTypeVO
        {
            get { return _mapCompleteTypeVO; }
            set { _mapCompleteTypeVO = value; }
        }

        public AreaVO CurArea
        {
            get { return _curArea; }
            set { _curArea = value; }
        }

        public int SkillMonsterNum
        {
            get { return _skill_monster_num; }
        }

        public float SceneWidth = 0;
        public float SceneHeight = 0;

        /// <summary>
        /// 寻找子物体
        /// </summary>
        /// <param name="check"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public GameObject GetChildrenObject(Transform check, string name)
        {
            // GetComponentsInChildren includes check itself and, with the default argument, only
            // active descendants; the first name match wins and null means no active match.
            foreach (Transform tran in check.GetComponentsInChildren<Transform>())
            {
                if (tran.name == name)
                {
                    return tran.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates every collection up front so the dictionary properties and Dispose can iterate
        /// them before the scene has loaded.
        /// </summary>
        public GameScene()
        {
            senceCache = new SenceItemCache();
            gameObjectLists = new List<GameObject>();

            _winDic = new Dictionary<string, GameObject>();
            _playerDic = new Dictionary<int, Character>();
            _monsterDic = new Dictionary<int, Character>();
            _npcDic = new Dictionary<int, Character>();
            _robotDic = new Dictionary<int, Character>();
        }

        /// <summary>
        /// Empty hook; BuildScene calls it just before raising OnBuildSceneCompleted.
        /// </summary>
        public virtual void Initialize()
        {

        }

        /// <summary>
        /// 添加场景事件监听
        /// </summary>
        public virtual void AddSceneEventListent()
        {
            // From here Update and OnFixedUpdate run on the manager's frame events;
            // RemoveSceneEventListent must undo each subscription or a disposed scene keeps
            // receiving calls.
            MainManager.Instance.OnUpdateDelegateEvent += Update;
            MainManager.Instance.OnFixedUpdateDelegateEvent += OnFixedUpdate;

            SceneManager.Instance.OnReceiveServerDataDelegate += OnReceiveServerData;

            RoleManager.Instance.OnMainRoleInfoUpdateDelegateEvent += OnMainRoleInfoUpdate;

            //如果是主场景，添加怪物
            if (senceType == 1)
            {
                ///添加怪物
                SceneManager.Instance.OnAddMonsterDelegateEvent += OnAddMonster;
                ///添加NPC
                SceneManager.Instance.OnAddNPCDelegateEvent += OnAddNPC;
                ///怪物开始死亡
                SceneManager.Instance.OnMonsterBeginDeathDelegateEvent += OnMonsterBeginDeath;
                ///删除怪物
                SceneManager.Instance.OnRemoveMonsterDelegateEvent += OnRemoveMonster;
                SceneManager.Instance.OnPlayerConjureDelegateEvent += OnPlayerConjure;

            }
        }

        public virtual void RemoveSceneEventListent()
        {
            // Also drops OnSenceLoading in case the scene is torn down before OnSenceLoading
            // removed itself; removing a handler that is not attached does nothing.
            MainManager.Instance.OnUpdateDelegateEvent -= OnSenceLoading;
            MainManager.Instance.OnUpdateDelegateEvent -= Update;
            MainManager.Instance.OnFixedUpdateDelegateEvent -= OnFixedUpdate;

            SceneManager.Instance.OnReceiveServerDataDelegate -= OnReceiveServerData;

            RoleManager.Instance.OnMainRoleInfoUpdateDelegateEvent -= OnMainRoleInfoUpdate;

            // Must test the same senceType as AddSceneEventListent so each subscription made there
            // has its matching removal.
            if (senceType == 1)
            {
                ///添加怪物
                SceneManager.Instance.OnAddMonsterDelegateEvent -= OnAddMonster;
                ///添加NPC
                SceneManager.Instance.OnAddNPCDelegateEvent -= OnAddNPC;
                ///怪物开始死亡
                SceneManager.Instance.OnMonsterBeginDeathDelegateEvent -= OnMonsterBeginDeath;
                ///删除怪物
                SceneManager.Instance.OnRemoveMonsterDelegateEvent -= OnRemoveMonster;
                SceneManager.Instance.OnPlayerConjureDelegateEvent -= OnPlayerConjure;

            }
        }

        public virtual void Initialized()
        {

        }

        /// <summary>
        /// 添加场景脚本到一个物体上
        /// </summary>
        /// <param name="name"></param>
        /// <param name="scriptName"></param>
        public GameObject AddScriptToObject(string name, string scriptName)
        {
            // GameObject.Find sees only active objects, so an inactive target yields null and no
            // component is added.
            GameObject go = GetSenceObjectByName(name);
            if (go != null)
            {
                // The string overload resolves the script type by name at runtime.
                go.AddComponent(scriptName);
            }
            return go;
        }

        /// <summary>
        /// 显示 Loading
        /// </summary>
        public void ShowLoading(bool isShow)
        {
            ShowLoading(isShow, string.Empty);
        }

        /// <summary>
        /// 显示 Loading
        /// </summary>
        public void ShowLoading(bool isShow, string msg)
        {
            HUDManager.Instance.ShowLoading(isShow, msg);
        }

        /// <summary>
        /// 提示MessageBox
        /// </summary>
        /// <param name="msg"></param>
        public void AlertMessageTip(string msg)
        {
            FontTipsManager.Instance.ShowTip(msg);
        }


        /// <summary>
        /// 提示MessageBox
        /// </summary>
        /// <param name="msg"></param>
        public void AlertMessageBox(string msg)
        {
            AlertMessageBox(AlertMessageType.TIP, msg);
        }

        public void AlertMessageBox(string msg, DelegateEvent onOKEvent)
        {
            AlertMessageBox(AlertMessageType.TIP, msg, onOKEvent);
        }

        public void AlertMessageBox(AlertMessageType type, string msg)
        {
            AlertMessageBox(type, msg, null);
        }

        public void AlertMessageBox(AlertMessageType type, string msg, DelegateEvent onOKEvent)
        {

            // Every message box, of any type, goes on the modal stack and is put on top by
            // SetWinModel; the overloads above all end here, with TIP as the default type and a
            // null callback.
            GameObject win = HUDManager.Instance.AlertMessageBox(type, msg, onOKEvent);
            modelWinList.Add(win);
            // Layering is recomputed on whichever scene SceneManager reports as current, not
            // necessarily this instance.
            SceneManager.Instance.CurrentSence.SetWinModel();

        }

        public void AlertConfirm(string msg, DelegateEvent onOKEvent)
        {
            // Same path as AlertMessageBox, with the OKAndCancel type.
            AlertMessageBox(AlertMessageType.OKAndCancel, msg, onOKEvent);
        }

        /// <summary>
        ///  显示窗口
        /// </summary>
        /// <param name="name">窗口名称</param>
        public GameObject ShowWindow(string name)
        {
            return ShowWindow(name, WindowShowType.SHOW);
        }

        /// <summary>
        ///  显示窗口
        /// </summary>
        /// <param name="name">窗口名称</param>
        public GameObject ShowWindow(string name, WindowShowType showType)
        {
            // Windows are sorted by BaseWindow.isModle: non-modal ones are stored in _winDic under
            // the requested name, a repeated name replacing the old reference, while modal ones
            // are pushed on modelWinList and layering is recomputed. A window without BaseWindow
            // is returned but tracked by neither collection, so Dispose will not close it.
            GameObject win = HUDManager.Instance.ShowWindow(name, false, showType);
            BaseWindow baseWindow = win.GetComponent<BaseWindow>();
            if (baseWindow != null)
            {
                if (!baseWindow.isModle)
                {
                    if (!_winDic.ContainsKey(name))
                    {
                        _winDic.Add(name, win);
                    }
                    else
                    {
                        _winDic[name] = win;
                    }
                }
                else
                {
                    modelWinList.Add(win);
                    SceneManager.Instance.CurrentSence.SetWinModel();
                }
            }
            return win;
        }

        public void DelWin(GameObject win)
        {

            // List.Remove does nothing when win was not modal. The _winDic entry is matched by the
            // GameObject's own name, so it is removed only if that name equals the key ShowWindow
            // used.
            modelWinList.Remove(win);
            if (_winDic.ContainsKey(win.name))
            {
                _winDic.Remove(win.name);
            }

        }

        /// <summary>
        /// Recomputes render layers for all tracked windows. With modal windows open, every
        /// non-modal window and every modal window but the top one go to layer 18, and the top
        /// modal one to layer 8. With none open, non-modal windows return to LayerType.LayerGUI.
        /// Example: modelWinList [A, B] puts A on 18, B on 8 and each _winDic window on 18.
        /// </summary>
        public void SetWinModel()
        {

            GameObject win = null;

            int count;
            for (count = 0; count < modelWinList.Count; count++)
            {
                win = modelWinList[count];
                // Unity's overloaded == reports destroyed objects as null, so closed windows are
                // pruned here before the layer pass.
                if (win == null || win.transform == null)
                {
                    modelWinList.RemoveAt(count);
                    // RemoveAt shifts later entries down by one, so the index steps back to
                    // recheck the slot; for [A, dead, B] the loop removes dead at index 1, returns
                    // to index 1 and then checks B.
                    count--;
                }
            }

            int layer = LayerType.LayerGUI;

            if (modelWinList.Count > 0)
            {
                layer = 18;
                // Home-object buttons stay locked while at least one modal window survives
                // pruning.
                LockHomeObjectButton(true);
            }
            else
            {
                LockHomeObjectButton(false);
            }

            foreach (GameObject tempWin in _winDic.Values)
            {
                if (tempWin != null && tempWin.transform != null)
                {
                    tempWin.layer = layer;
                    NGUITools.SetChildLayer(tempWin.transform, layer);
                }
            }

            for (int i = 0; i < modelWinList.Count; i++)
            {
                win = modelWinList[i];
                if (i == modelWinList.Count - 1)
                {
                    win.layer = 8;
                    NGUITools.SetChildLayer(win.transform, 8);
                    // A full-screen top window pulls the MainInfoWindow entry up to layer 8 with
                    // it and brings that entry forward after the window so it stays drawn above;
                    // the indexer requires the key in _winDic and throws KeyNotFoundException
                    // otherwise.
                    if (win.GetComponent<BaseWindow>().isFullWin)
                    {
                        _winDic["MainInfoWindow"].layer = 8;
                        NGUITools.SetChildLayer(_winDic["MainInfoWindow"].transform, 8);
                        NGUITools.BringForward(win.gameObject);
                        NGUITools.BringForward(_winDic["MainInfoWindow"].gameObject);
                    }
                }
                else
                {
                    win.layer = 18;
                    NGUITools.SetChildLayer(win.transform, 18);
                }
            }
        }

        /// <summary>
        /// Empty hook that SetWinModel calls with true while modal windows are open and with false
        /// when none remain.
        /// </summary>
        public virtual void LockHomeObjectButton(bool isLock)
        {
        }

        /// <summary>
        ///  取场景物体
        /// </summary>
        /// <param name="name">物体名称</param>        
        public GameObject GetSenceObjectByName(string name)
        {
            // Scene-wide GameObject.Find: active objects only, first match by name.
            return GameObject.Find(name);
        }

        /// <summary>
        /// 添加场景物体
        /// </summary>
        /// <param name="path"></param>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        public GameObject AddSenceItem(string path, Vector3 position, Vector3 rotation, Vector3 scale)
        {
            GameObject gameObject = null;
            // Instantiated through ResourcesManager and recorded so Dispose destroys it with the
            // scene.
            gameObject = MainManager.Instance.ResourcesManager.InstantiateGameObject(
                    path, position, rotation, scale);

            gameObjectLists.Add(gameObject);
            return gameObject;
        }

        /// <summary>
        /// Uses the bounds of the SenceBackground renderer when that object exists and has one;
        /// otherwise a flat 300 by 300 box centred on (150, 0, 150), spanning x and z from 0 to
        /// 300.
        /// </summary>
        public virtual Bounds GetSenceBounds()
        {
            GameObject bg = GameObject.Find("SenceBackground");
            if (bg && bg.renderer != null)
            {
                return bg.renderer.bounds;
            }
            return new Bounds(new Vector3(150, 0, 150),
                                            new Vector3(300, 0, 300));
        }

        /// <summary>
        /// Subscribes before BuildScene starts, so events and OnUpdate forwarding are live when
        /// Initialize runs.
        /// </summary>
        public virtual void OnSceneLoaded()
        {
            AddSceneEventListent();
            // Coroutines need a MonoBehaviour to run on, so the build is started on MainManager.
            MainManager.Instance.StartCoroutine(BuildScene());
        }

        /// <summary>
        /// 玩家拾取其他玩家怪物掉落的装备 用于通知主界面
        /// </summary>
        /// <param name="character"></param>
        public virtual void OtherDrop(Character character)
        {

        }

        public virtual void OnPickupObject(DropItem dropItem)
        {

        }

        public virtual void ReStoreWeapon()
        {

        }

        public virtual void InitInfo()
        {

        }

        public virtual void StartShowMonster()
        {

        }

        /// <summary>
        /// 构建场景
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerator BuildScene()
        {
            // Reports 0 and then 99 at once; everything up to the yield runs synchronously inside
            // StartCoroutine, so no frame passes between these updates and Initialize.
            SceneManager.Instance.LoadingSenceProgres(SceneManager.Instance.buildScence, 0);
            SceneManager.Instance.LoadingSenceProgres(SceneManager.Instance.buildScence, 99);
            Initialize();

            // Subscribers run after Initialize, so they see the initialized scene.
            if (OnBuildSceneCompleted != null)
            {
                OnBuildSceneCompleted();
            }

            // 等待停止读取服务器 。。断开连接之后会重启
            NetManager.Instance.StopReciveData = false;

            // 100 is reported only after network receiving has been switched back on above.
            SceneManager.Instance.LoadingSenceProgres(SceneManager.Instance.buildScence, 100);

            yield return 1;
        }

        /// <summary>
        /// Per-frame handler while the level loads; reports async progress as a percentage, e.g.
        /// progress 0.5 gives (int)(100 * 0.5) = 50, the cast truncating any fraction.
        /// </summary>
        public virtual void OnSenceLoading()
        {
            SceneManager.Instance.LoadingSenceProgres(SceneManager.Instance.buildScence,
                            (int)(100 * SceneManager.Instance.LoadingSenceAsync.progress));

            //如果正在加载场景,返回
            if (Application.isLoadingLevel) return;

            //加载场景完成
            if (Loaded == false)
            {

                // Loaded is set and the handler removed before OnSceneLoaded, so no later frame
                // can start a second build.
                Loaded = true;

                MainManager.Instance.OnUpdateDelegateEvent -= OnSenceLoading;

                OnSceneLoaded();
            }
        }

        /// <summary>
        /// Runs each frame once AddSceneEventListent hooks it to MainManager, forwarding to
        /// OnUpdate subscribers.
        /// </summary>
        public virtual void Update()
        {
            if (OnUpdate != null)
            {
                OnUpdate();
            }
        }

        public virtual void OnFixedUpdate()
        {

        }

        #region 事件
        /// <summary>
        /// 构建场景完成
        /// </summary>
        public event DelegateEvent OnBuildSceneCompleted;

        /// <summary>
        /// 更新
        /// </summary>
        public event DelegateEvent OnUpdate;

        #endregion

        /// <summary>
        /// Teardown order matters: listeners are removed first so no frame or server callback
        /// reaches the scene mid-teardown. Windows are then closed, characters destroyed and
        /// collections cleared. Only after the references are gone are unused assets unloaded and a
        /// GC forced.
        /// </summary>
        public virtual void Dispose()
        {
            RemoveSceneEventListent();

            IsAlive = false;

            foreach (GameObject win in modelWinList)
            {
                if (win != null && win.transform != null)
                {
                    BaseWindow tempWin = win.GetComponent<BaseWindow>();
                    if (tempWin != null)
                    {
                        // Callbacks are cleared before Close(true) so closing during teardown runs
                        // no OK or close handlers.
                        tempWin.OnCloseEvent = null;
                        tempWin.OnOKEvent = null;
                        tempWin.Close(true);
                    }
                    else
                    {
                        // Windows without BaseWindow have no Close path and are destroyed
                        // directly.
                        GameObject.Destroy(win);
                    }
                }
            }

            modelWinList.Clear();

            foreach (GameObject win in _winDic.Values)
            {
                if (win != null && win.transform != null)
                {
                    BaseWindow tempWin = win.GetComponent<BaseWindow>();
                    if (tempWin != null)
                    {
                        tempWin.OnCloseEvent = null;
                        tempWin.OnOKEvent = null;
                        tempWin.Close(true);
                    }
                    else
                    {
                        GameObject.Destroy(win);
                    }
                }
            }

            foreach (Character obj in _playerDic.Values)
            {
                obj.Destroy();
            }

            foreach (Character obj in _monsterDic.Values)
            {
                if (obj != null)
                {
                    obj.Destroy();
                }
            }

            foreach (Character obj in _npcDic.Values)
            {
                if (obj != null)
                {
                    obj.Destroy();
                }
            }

            foreach (Character obj in _robotDic.Values)
            {
                if (obj != null)
                {
                    obj.Destroy();
                }
            }
            // Dictionaries are cleared after the destroy loops, since clearing inside a foreach
            // over them would throw InvalidOperationException.
            _playerDic.Clear();
            _monsterDic.Clear();
            _npcDic.Clear();
            _robotDic.Clear();


            _winDic.Clear();

            foreach (GameObject go in gameObjectLists)
            {
                if (go != null && go.transform != null)
                {
                    GameObject.DestroyObject(go);
                }
            }

            ShowLoading(false);

            ResourcesManager.Instance.ClearPrefab();

            // Unloading runs after ClearPrefab and the clears above so the released assets are no
            // longer referenced.
            UnityEngine.Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        /// <summary>
        /// 尝试取场景物体
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool TryGetSenceObject(ObjectGuid guid, out SenceObject item)
        {
            return senceCache.TryGetItem(guid, out item);
        }

        /// <summary>
        /// 移除场景物体
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool RemoveSenceObject(ObjectGuid guid)
        {
            return senceCache.RemoveItem(guid);
        }

        /// <summary>
        /// 获取游戏对象
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual Character GetCharacter(CharacterType type, int id)
        {
            // PLAYER and FRIEND_PLAYER share _playerDic, MONSTER and OTHER_ELEMENT share
            // _monsterDic; NPCs and robots are not searched here, so any other type or an unknown
            // id yields null.
            Character characterObj = null;

            if (type == CharacterType.PLAYER || type == CharacterType.FRIEND_PLAYER)
            {
                if (_playerDic.ContainsKey(id))
                {
                    characterObj = _playerDic[id];
                }
            }
            else if (type == CharacterType.MONSTER || type == CharacterType.OTHER_ELEMENT)
            {
                if (_monsterDic.ContainsKey(id))
                {
                    characterObj = _monsterDic[id];
                }
            }

            return characterObj;
        }

        /// <summary>
        /// 显示副本BOSS特效
        /// </summary>
        /// <param name="isShow"></param>
        public virtual void ShowBossEffect(bool isShow)
        {

        }

        /// <summary>
        /// 重新进入场景
        /// </summary>
        public virtual void ReEnterScence()
        {

        }

        /// <summary>
        /// 设置自动飞行
        /// </summary>
        /// <param name="isAuto"></param>
        public virtual void SetAutoFlight(bool isAuto)
        {

        }

        public virtual Vector3 GetNextAreaPos()
        {
            return Vector3.zero;
        }

        /// <summary>
        /// 停止其他玩家AI
        /// </summary>
        /// <param name="isStop"></param>
        public virtual void StopAllAI(bool isStop)
        {

        }

        public virtual void CheckTryEquip()
        {

        }

        public virtual void OnGameTimeEnd()
        {

        }

        public virtual void OnFinishTask()
        {

        }

        /// <summary>
        /// 从服务器获取数据(HTTP)
        /// </summary>
        /// <param name="action"></param>
        public void GetHttpData(string action)
        {
            // HTTP requests go through MainManager's NetworkEngine, while SendDataToServer uses
            // NetManager.
            MainManager.Instance.NetworkEngine.GetData(action);
        }

        public void SendDataToServer(ushort cmd)
        {
            // Sends the command with a null body.
            SendDataToServer(cmd, null);
        }

        public void SendDataToServer(ushort cmd, BaseCommand data)
        {
            NetManager.Instance.SendData(cmd, data);
        }

        /// <summary>
        /// 接收服务端发送过来的数据
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        public virtual void OnReceiveServerData(int cmd, BaseCommand data)
        {

        }



        /// <summary>
        /// 创建玩家
        /// </summary>
        public virtual void AddMainPlayer()
        {
            // _curArea.playerPos must hold at least three comma-separated numbers, e.g.
            // "12.5,0,-3" becomes (12.5, 0, -3); fewer parts throw IndexOutOfRangeException, and
            // float.Parse follows the current culture's number format.
            String[] pp = _curArea.playerPos.Split(',');
            AddMainPlayer(new Vector3(float.Parse(pp[0]), float.Parse(pp[1]), float.Parse(pp[2])));
        }

        public virtual void AddMainPlayer(Vector3 pos)
        {

        }

        /// <summary>
        /// 玩家死亡
        /// </summary>
        /// <param name="id"></param>
        public virtual void OnPlayerDeath(int id)
        {
        }

        /// <summary>
        /// 添加玩家
        /// </summary>
        /// <param name="playerVo"></param>
        public virtual void OnAddPlayer(PlayerBaseVo playerVo)
        {
        }

        /// <summary>
        /// 添加怪物
        /// </summary>
        /// <param name="monsterVo"></param>
        public virtual void OnAddMonster(MonsterVo monsterVo)
        {
        }

        /// <summary>
        /// 怪物开始死亡
        /// </summary>
        /// <param name="id"></param>
        public virtual void OnMonsterBeginDeath(int id)
        {

        }

        /// <summary>
        /// 删除怪物
        /// </summary>
        /// <param name="id"></param>
        public virtual void OnRemoveMonster(int id)
        {
            // The same id is looked up in both _monsterDic and _robotDic; a match is destroyed
            // before its entry is removed, and a null entry is just removed.
            if (_monsterDic.ContainsKey(id))
            {
                if (_monsterDic[id] != null)
                {
                    _monsterDic[id].Destroy();
                }

                _monsterDic.Remove(id);
            }

            if (_robotDic.ContainsKey(id))
            {
                if (_robotDic[id] != null)
                {
                    _robotDic[id].Destroy();
                }

                _robotDic.Remove(id);
            }
        }

        /// <summary>
        /// 怪物死亡
        /// </summary>
        /// <param name="id"></param>
        public virtual void OnMonsterDeath(int id)
        {
            // Unlike OnRemoveMonster, the character gets OnDie and leaves _monsterDic without
            // Destroy being called here.
            if (_monsterDic.ContainsKey(id))
            {
                _monsterDic[id].OnDie();
                _monsterDic.Remove(id);
            }
        }

        /// <summary>
        /// 添加NPC
        /// </summary>
        /// <param name="nPCVo"></param>
        public virtual void OnAddNPC(NPCVo nPCVo)
        {

        }

        /// <summary>
        /// NPC开始死亡
        /// </summary>
        /// <param name="id"></param>
        public virtual void OnNPCBeginDeath(int id)
        {

        }

        /// <summary>
        /// NPC死亡
        /// </summary>
        /// <param name="id"></param>
        public virtual void OnNPCDeath(int id)
        {
            // NPC death runs OnDie, then Destroy, then removes the entry.
            if (_npcDic.ContainsKey(id))
            {
                _npcDic[id].OnDie();
                _npcDic[id].Destroy();
                _npcDic.Remove(id);
            }
        }

        /// <summary>
        /// 玩家召唤
        /// </summary>
        public virtual void OnPlayerConjure(MonsterVo monsterVo)
        {

        }

        /// <summary>
        /// 玩家升级
        /// </summary>
        /// <param name="oldLevel"></param>
        /// <param name="newLevel"></param>
        public virtual void OnPlayerLevelUp(int oldLevel, int newLevel)
        {

        }

        /// <summary>
        /// 购买商品
        /// </summary>
        /// <param name="payId"></param>
        public virtual void PayMentCheck(string payId, DelegateEvent onOKEvent)
        {
            // Defaults isCash to true.
            PayMentCheck(payId, onOKEvent, true);
        }

        /// <summary>
        /// 购买商品
        /// </summary>
        /// <param name="payId"></param>
        public virtual void PayMentCheck(string payId, DelegateEvent onOKEvent, bool isCash)
        {
            // Only one success callback is held, so a second PayMentCheck before the first result
            // replaces it. int.Parse throws FormatException for a non-numeric payId, after the
            // loading indicator has been shown.
            AnalysisManager.Instance.Event("purchase");
            OnPaySuccessEvent = onOKEvent;
            SceneManager.Instance.ShowLoading(true);

            PayManager.Instance.Pay(int.Parse(payId));
        }

        DelegateEvent OnPaySuccessEvent;

        /// <summary>
        /// The loading indicator is hidden for every result; only flag 1 runs the stored success
        /// callback.
        /// </summary>
        public void OnPayCallBack(int flag)
        {
            SceneManager.Instance.ShowLoading(false);
            if (flag == 1)
            {
                if (OnPaySuccessEvent != null)
                {
                    OnPaySuccessEvent();
                }
            }
        }

        /// <summary>
        /// 检查购买钻石
        /// </summary>
        public virtual void CheckBuyCash()
        {

        }

        /// <summary>
        /// 检查购买金币
        /// </summary>
        public virtual void CheckBuyGold()
        {
        }

        /// <summary>
        /// 当玩家信息发生改变
        /// </summary>
        public virtual void OnMainRoleInfoUpdate()
        {
        }

        /// <summary>
        /// 显示限时礼包
        /// </summary>
        /// <param name="isShowVip"></param>
        public virtual void OnShowLiBao(bool isShowVip, bool isShowDialyCheck)
        {
        }
    }
}
