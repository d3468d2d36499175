using UnityEngine;
using SDK.TalkingData;
using SDK.UMeng;
using SDK.Utils;
using BralaVio.FightCorpse.Common;
using BrateLix.Net;
using BrateLix.Resources;

namespace BrateLix.Scene
{
    /// <summary>
    /// The first scene's object: runs the start-up and hands Unity's updates to the scenes.
    /// </summary>
    public class MainManager : MonoBehaviour
    {
        private static MainManager _instance;
        public static MainManager Instance
        {
            get { return _instance; }
        }

        public event DelegateEvent OnUpdateDelegateEvent;

        public event DelegateEvent OnFixedUpdateDelegateEvent;

        /// <summary>
        /// 延时调用
        /// </summary>
        public DelegateEvent OnDelayCallDelegateEvent;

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
            DontDestroyOnLoad(gameObject);

            GameUtils.Instance.Init();
            TalkingDataManager.Instance.Init();
            TalkingDataManager.Instance.SetAccount();
            AnalysisManager.Instance.Init();
        }

        void Start()
        {
            LanguageManager.Instance.InitData();

            if (GamePrefsManager.Instance.isOpenGame)
            {
                GamePrefsManager.Instance.SaveOpenGame();
            }
        }

        void Update()
        {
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
            Time.timeScale = 0;
        }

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
            TalkingDataManager.Instance.OnApplicationQuit();
            AnalysisManager.Instance.OnExit();
            GameUtils.Instance.OnExit();
        }
    }
}
