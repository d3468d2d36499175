/*
 * Holds the current GameScene and its map, city and difficulty ids. It re-raises NetManager
 * replies and monster events as C# events that the scenes subscribe to. EnterScene disposes the
 * old scene, pauses reply delivery and starts an async level load. It also hooks the new scene's
 * OnSenceLoading into MainManager's Update, so the scene drives its own load to completion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrateLix.HUD;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.map;

namespace BrateLix.Scene
{
    /// <summary>
    /// Loads the scenes and hands them the server replies and the monster and NPC events.
    /// </summary>
    public class SceneManager
    {
        private static SceneManager _instance;
        public static SceneManager Instance
        {
            get
            {
                // The instance is created on first access, and that construction is what
                // subscribes it to NetManager replies.
                if (_instance == null)
                {
                    _instance = new SceneManager();
                }
                return _instance;
            }
        }

        public GameScene CurrentSence;

        public SceneVO CurSceneInfoVo = new SceneVO();

        public int CurMapId;
        public int CurCityId;
        public int CurFubenLevel;

        /// <summary>
        /// 是否从副本返回
        /// </summary>
        public bool isBack;

        /// <summary>
        /// 副本结束时的掉落包
        /// </summary>
        public List<TDropVO> overDropList = new List<TDropVO>();

        /// <summary>
        /// 正在构建的场景
        /// </summary>
        public string buildScence;

        /// <summary>
        /// Replaced on every EnterScene call by the newest async load.
        /// </summary>
        public AsyncOperation LoadingSenceAsync;

        public event Action<int, BaseCommand> OnReceiveServerDataDelegate;
        public event Action<MonsterVo> OnAddMonsterDelegateEvent;
        public event Action<NPCVo> OnAddNPCDelegateEvent;
        public event Action<int> OnMonsterBeginDeathDelegateEvent;
        public event Action<int> OnRemoveMonsterDelegateEvent;
        public event Action<MonsterVo> OnPlayerConjureDelegateEvent;

        public SceneManager()
        {
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            if (OnReceiveServerDataDelegate != null)
            {
                OnReceiveServerDataDelegate(cmd, data);
            }
        }

        /// <summary>
        /// Disposes the current scene, then loads the level and hands its loading to the new scene.
        /// Server replies wait until the new scene is built.
        /// </summary>
        public void EnterScene(GameScene scene, string levelName, int sceneType)
        {
            if (CurrentSence != null)
            {
                // The old scene is disposed first, while CurrentSence still points at it.
                CurrentSence.Dispose();
            }
            // This class only sets the flag and never clears it.
            NetManager.Instance.StopReciveData = true;
            // A fresh SceneVO drops the previous scene's data; only type is filled in here.
            CurSceneInfoVo = new SceneVO();
            CurSceneInfoVo.type = sceneType;
            CurrentSence = scene;
            buildScence = levelName;
            ShowLoading(true);
            LoadingSenceAsync = Application.LoadLevelAsync(levelName);
            // EnterScene never removes this handler, so each scene that is entered adds its own
            // Update subscriber.
            MainManager.Instance.OnUpdateDelegateEvent += scene.OnSenceLoading;
        }

        public void LoadingSenceProgres(string sceneName, int percent)
        {
            // The loading screen stays up while percent is below 100; for example, 42 shows "42%"
            // and 100 hides it.
            HUDManager.Instance.ShowLoading(percent < 100, percent + "%");
        }

        public void ShowLoading(bool isShow)
        {
            HUDManager.Instance.ShowLoading(isShow);
        }

        public void AddMonster(MonsterVo monsterVo)
        {
            // With no subscribers the call does nothing; the same holds for MonsterBeginDeath and
            // RemoveMonster.
            if (OnAddMonsterDelegateEvent != null)
            {
                OnAddMonsterDelegateEvent(monsterVo);
            }
        }

        public void MonsterBeginDeath(int id)
        {
            if (OnMonsterBeginDeathDelegateEvent != null)
            {
                OnMonsterBeginDeathDelegateEvent(id);
            }
        }

        public void RemoveMonster(int id)
        {
            if (OnRemoveMonsterDelegateEvent != null)
            {
                OnRemoveMonsterDelegateEvent(id);
            }
        }
    }
}
