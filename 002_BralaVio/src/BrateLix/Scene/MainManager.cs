/*
 * Runs the game's start-up from a persistent object and then relays Unity callbacks. Awake
 * registers the singleton and starts the utility and analytics services. Start loads the config
 * tables, logs into the local store and chooses the first scene. A role with no name goes through
 * the create-role scene, whose window callback saves the role and then joins the same
 * EnterFirstScene path. After that, Update and FixedUpdate go to the subscribed delegates, one
 * delayed call runs through Invoke, and pause, resume and quit go to the analytics services.
 */
using UnityEngine;
using SDK.TalkingData;
using SDK.UMeng;
using SDK.Utils;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.Global;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Scene.NewStep;
using BralaVio.FightCorpse.Scene.OpenFunction;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Resources;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.DialyCheck;
using BrateLix.Scene.Map;
using BrateLix.Scene.Monster;
using BrateLix.Scene.Shop;
using BrateLix.Scene.Skill;
using BrateLix.Scene.Task;
using BrateLix.Scene.VO;

namespace BrateLix.Scene
{
    /// <summary>
    /// The first scene's object: runs the start-up and hands Unity's updates to the scenes.
    /// </summary>
    public class MainManager : MonoBehaviour
    {
        /// <summary>
        /// Unity level names that SceneManager.EnterScene passes to Application.LoadLevelAsync, so
        /// they must match scenes included in the build.
        /// </summary>
        private const string CREATE_ROLE_LEVEL = "CreateRole";
        private const string NEW_STEP_LEVEL = "NewStep";
        private const string HOME_LEVEL = "Home";
        /// <summary>
        /// The tutorial runs with city 0 and map 100, which are set on SceneManager before its
        /// level starts loading.
        /// </summary>
        private const int NEW_STEP_CITY = 0;
        private const int NEW_STEP_MAP = 100;

        /// <summary>
        /// The tutorial battle's last step, the only one of its steps reported (newstep.txt), so a
        /// quit before it plays the battle again from its start.
        /// </summary>
        private const string NEW_STEP_BATTLE_END = "5";

        /// <summary>
        /// Assigned in Awake, so Instance is null for any code that reads it before this object has
        /// awoken.
        /// </summary>
        private static MainManager _instance;
        public static MainManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Any object can subscribe to get one call per frame; SceneManager.EnterScene adds each
        /// new scene's OnSenceLoading here.
        /// </summary>
        public event DelegateEvent OnUpdateDelegateEvent;

        public event DelegateEvent OnFixedUpdateDelegateEvent;

        /// <summary>
        /// 延时调用
        /// </summary>
        public DelegateEvent OnDelayCallDelegateEvent;

        /// <summary>
        /// Created together with this manager; it only turns a numeric action string into a
        /// NetManager send.
        /// </summary>
        private NetworkEngine _networkEngine = new NetworkEngine();

        /// <summary>
        /// HTTP数据, from the same local server as NetManager
        /// </summary>
        public NetworkEngine NetworkEngine
        {
            get { return _networkEngine; }
        }

        public ResourcesManager ResourcesManager
        {
            get { return ResourcesManager.Instance; }
        }

        void Awake()
        {
            _instance = this;
            // Keeping this object alive across every level load keeps the Update relay and the
            // singleton valid after each scene change.
            DontDestroyOnLoad(gameObject);

            // The utility and analytics services are started before Start runs, so the start-up
            // code below can already use them.
            GameUtils.Instance.Init();
            TalkingDataManager.Instance.Init();
            TalkingDataManager.Instance.SetAccount();
            AnalysisManager.Instance.Init();
        }

        void Start()
        {
            // The config tables are loaded before Login and before the scene choice, because
            // EnterFirstScene asks NewStepManager about the tutorial.
            LanguageManager.Instance.InitData();
            EquipManager.Instance.InitData();
            GoodsListManage.Instance.InitData();
            SkillManager.Instance.InitData();
            TaskManager.Instance.InitData();
            MapManager.Instance.InitData();
            MonsterManager.Instance.InitData();
            NPCManager.Instance.InitData();
            Type2SkillIdManager.Instance.InitData();
            SociatyManager.Instance.InitData();
            BetGoodsConfig.Instance.InitData();
            NewStepManager.Instance.InitData();
            OpenFunctionManager.Instance.InitData();
            RoleBasicConfig.Instance.InitData();
            DropManager.Instance.InitData();
            ShopManager.Instance.InitData();
            DialyCheckManager.Instance.InitData();
            SoundsManager.Instance.InitData();
            Coefficient.Instance.InitData();
            WordFilter.Instance.InitData();

            if (GamePrefsManager.Instance.isOpenGame)
            {
                GamePrefsManager.Instance.SaveOpenGame();
            }

            LocalManager.Instance.Login();
            // The role name decides the route: a null or empty name means no role exists yet.
            if (string.IsNullOrEmpty(RoleManager.Instance.roleBaseInfo.name))
            {
                ShowCreateRole();
            }
            else
            {
                EnterFirstScene();
            }
        }

        /// <summary>
        /// A new player creates a role first, in a scene of its own.
        /// </summary>
        private void ShowCreateRole()
        {
            GameScene scene = new GameScene();
            // The window can only be shown once the level is built, so showing it waits for
            // OnBuildSceneCompleted.
            scene.OnBuildSceneCompleted += OnCreateRoleSceneBuilt;
            SceneManager.Instance.EnterScene(scene, CREATE_ROLE_LEVEL, (int)SceneVO.SceneType.CittySence);
        }

        private void OnCreateRoleSceneBuilt()
        {
            CreateRoleWindow win = SceneManager.Instance.CurrentSence.ShowWindow("CreateRoleWindow").GetComponent<CreateRoleWindow>();
            // This is an assignment rather than +=, so OnCreateRole is the only handler the window
            // calls.
            win.OnCreateRoleDelegateEvent = OnCreateRole;
        }

        private void OnCreateRole(BaseRoleVo role)
        {
            // The role and the first-login flag are saved before leaving; EnterScene then disposes
            // the create-role scene.
            LocalManager.Instance.CreateRole(role);
            GamePrefsManager.Instance.SaveFirstLogin();
            EnterFirstScene();
        }

        /// <summary>
        /// The tutorial while its battle is not done, else the home scene.
        /// </summary>
        private void EnterFirstScene()
        {
            if (NewStepManager.Instance.CheckNewStep(NEW_STEP_BATTLE_END))
            {
                // City, map and normal difficulty are set before EnterScene, so they are already
                // in place while the tutorial level loads.
                SceneManager.Instance.CurCityId = NEW_STEP_CITY;
                SceneManager.Instance.CurMapId = NEW_STEP_MAP;
                SceneManager.Instance.CurFubenLevel = FUBEN_LEVEL.NORMAL;
                SceneManager.Instance.EnterScene(new NewStepScene(), NEW_STEP_LEVEL, (int)SceneVO.SceneType.NormalSence);
            }
            else
            {
                // The home scene passes type 0 directly instead of a SceneVO.SceneType member.
                SceneManager.Instance.EnterScene(new HomeScene(), HOME_LEVEL, 0);
            }
        }

        void Update()
        {
            // An event with no subscribers is null, so without this check the relay would throw on
            // every frame.
            if (OnUpdateDelegateEvent != null)
            {
                OnUpdateDelegateEvent();
            }
        }

        void FixedUpdate()
        {
            if (OnFixedUpdateDelegateEvent != null)
            {
                OnFixedUpdateDelegateEvent();
            }
        }

        /// <summary>
        /// Only one target exists. Each call runs whatever OnDelayCallDelegateEvent holds when its
        /// timer fires, so two calls give two runs. Invoke counts scaled time, so after PauseGame
        /// the call waits until timeScale is above 0 again.
        /// </summary>
        public void DelayCall(float time)
        {
            Invoke("OnDelayCall", time);
        }

        private void OnDelayCall()
        {
            if (OnDelayCallDelegateEvent != null)
            {
                OnDelayCallDelegateEvent();
            }
        }

        /// <summary>
        /// 暂停游戏: game time stands still until Time.timeScale is set back to 1.
        /// </summary>
        public void PauseGame()
        {
            // With timeScale at 0, FixedUpdate relays and Invoke timers also stop; nothing in this
            // class sets it back.
            Time.timeScale = 0;
        }

        /// <summary>
        /// Only the analytics service hears about pause and resume; game time is not changed here.
        /// </summary>
        void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                AnalysisManager.Instance.OnPause();
            }
            else
            {
                AnalysisManager.Instance.OnResume();
            }
        }

        void OnApplicationQuit()
        {
            // The analytics services are told first and the utilities last.
            TalkingDataManager.Instance.OnApplicationQuit();
            AnalysisManager.Instance.OnExit();
            GameUtils.Instance.OnExit();
        }
    }
}
