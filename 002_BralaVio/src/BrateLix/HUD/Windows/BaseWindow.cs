/*
 * Shared behavior for HUD windows: lifecycle hooks that subclasses override, a close that runs
 * only once, helpers that forward to the current scene, the network and the resource managers, and
 * an optional currency title bar. mTitleInfo must be filled after the base OnAwake creates it and
 * before Start, or no title bar is built.
 */
using System.Collections.Generic;
using UnityEngine;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.Configs;

namespace BrateLix.HUD.Windows
{
    /// <summary>
    /// Base of the HUD windows. Awake runs OnAwake then Initialize; Start runs OnStart, which plays
    /// the show animation and then OnShowAnimationEnd. Close and the close button go through
    /// OnClose, which takes the window out of the scene, raises OnCloseEvent and destroys it.
    /// </summary>
    public class BaseWindow : MonoBehaviour
    {
        /// <summary>
        /// Seconds the opening scale tween takes to go from 0.9 to full size.
        /// </summary>
        private const float SHOW_TIME = 0.2f;
        /// <summary>
        /// Above Unity's Transparent queue of 3000, so effect materials draw after most of the UI.
        /// </summary>
        private const int EFFECT_RENDER_QUEUE = 3100;

        public bool isModle;
        public bool isFullWin;
        public GameObject bgmask;
        public GameObject closeBtn;
        /// <summary>
        /// Hidden in the inspector because OnAwake replaces it with a new empty list anyway.
        /// </summary>
        [HideInInspector]
        public List<TitleType> mTitleInfo;

        /// <summary>
        /// OnOKEvent is raised only by subclasses such as AlertWindow; OnCloseEvent fires from
        /// OnClose just before the object is destroyed.
        /// </summary>
        public DelegateEvent OnOKEvent;
        public DelegateEvent OnCloseEvent;
        /// <summary>
        /// Raised by ShopManager when a gift pack opened with ShowLiBaoWin is bought.
        /// </summary>
        public DelegateEvent OnBuySuccessEvent;

        private GameObject _titleBar;
        /// <summary>
        /// _isClosing lets OnClose run only once even when Close and the close button both fire;
        /// _isDispose skips the scene bookkeeping.
        /// </summary>
        private bool _isClosing;
        private bool _isDispose;

        void Awake()
        {
            OnAwake();
            // Initialize runs after OnAwake, so an override can rely on mTitleInfo and anything
            // else OnAwake sets.
            Initialize();
        }

        void Start()
        {
            OnStart();
        }

        public virtual void OnAwake()
        {
            mTitleInfo = new List<TitleType>();
        }

        public virtual void Initialize()
        {
            if (closeBtn != null)
            {
                // OnClose ignores the button argument; Close passes null.
                UIEventListener.Get(closeBtn).onClick = OnClose;
            }
        }

        public virtual void OnStart()
        {
            ShowTitle();
            // The window starts at 90% size; the final true makes OnShowAnimationEnd a one-shot
            // callback on the tween's finish.
            transform.localScale = Vector3.one * 0.9f;
            EventDelegate.Add(TweenScale.Begin(gameObject, SHOW_TIME, Vector3.one).onFinished, OnShowAnimationEnd, true);
        }

        public virtual void OnShowAnimationEnd()
        {
        }

        public virtual void OnTabClick(GameObject button)
        {
        }

        public void InitTab(GameObject[] tabs)
        {
            // Every tab shares the one OnTabClick override, which tells them apart by the button
            // it is passed.
            foreach (GameObject tab in tabs)
            {
                UIEventListener.Get(tab).onClick = OnTabClick;
            }
        }

        public void Close()
        {
            Close(false);
        }

        /// <summary>
        /// isDispose is set when the scene itself is being torn down and drops its window lists.
        /// </summary>
        public void Close(bool isDispose)
        {
            // Returning early keeps a second call from overwriting _isDispose while a close is
            // already under way.
            if (_isClosing)
            {
                return;
            }
            _isDispose = isDispose;
            OnClose(null);
        }

        public virtual void OnClose(GameObject button)
        {
            if (_isClosing)
            {
                return;
            }
            _isClosing = true;
            // Removing a handler that was never added does nothing, so this is fine without a
            // title bar; it stops RefreshTitle from reaching a destroyed bar.
            RoleManager.Instance.OnMainRoleInfoUpdateDelegateEvent -= RefreshTitle;
            GameScene scene = SceneManager.Instance.CurrentSence;
            // A scene being disposed drops its window lists itself, so DelWin and SetWinModel are
            // skipped, as they are when there is no scene.
            if (!_isDispose && scene != null)
            {
                scene.DelWin(gameObject);
                scene.SetWinModel();
            }
            // Runs before Destroy, which Unity carries out at the end of the frame.
            if (OnCloseEvent != null)
            {
                OnCloseEvent();
            }
            Destroy(gameObject);
        }

        public GameObject ShowWindow(string name)
        {
            // Assumes the current scene is non-null.
            return SceneManager.Instance.CurrentSence.ShowWindow(name);
        }

        public void AlertMessageTip(string msg)
        {
            SceneManager.Instance.CurrentSence.AlertMessageTip(msg);
        }

        public void SendDataToServer(ushort cmd, BaseCommand data)
        {
            NetManager.Instance.SendData(cmd, data);
        }

        public void ShowOnTop()
        {
            // NGUITools.BringForward raises the depth of the window's panels so it draws above
            // other windows.
            NGUITools.BringForward(gameObject);
        }

        /// <summary>
        /// Effects under go are drawn after the UI, so they show on top of the window.
        /// </summary>
        public void SetEeffctRenderQueue(GameObject go)
        {
            // The true argument also reaches inactive children; reading material gives each
            // renderer its own material instance.
            foreach (Renderer render in go.GetComponentsInChildren<Renderer>(true))
            {
                render.material.renderQueue = EFFECT_RENDER_QUEUE;
            }
        }

        public GameObject AddUIEffect(string name)
        {
            GameObject effect = ResourcesManager.Instance.InstantiateEffect(name, Vector3.zero);
            // A newly parented object keeps its world transform, so position and scale are reset
            // to the window's origin and unit size.
            effect.transform.parent = transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            NGUITools.SetLayer(effect, LayerType.LayerUIEffect);
            SetEeffctRenderQueue(effect);
            return effect;
        }

        public GameObject InstantiateHUDObject(string name)
        {
            GameObject go = ResourcesManager.Instance.InstantiateHUDObject(name);
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            // The object and all its children take the window's layer so they render with it.
            go.layer = gameObject.layer;
            NGUITools.SetChildLayer(go.transform, gameObject.layer);
            return go;
        }

        /// <summary>
        /// The title bar shows the currencies listed in mTitleInfo and follows the role's changes.
        /// </summary>
        private void ShowTitle()
        {
            // With no currencies listed there is no title bar and no subscription.
            if (mTitleInfo.Count == 0)
            {
                return;
            }
            _titleBar = InstantiateHUDObject("TitleInfo");
            _titleBar.name = "TitleInfo";
            // Keeps the bar in step with the role's info; OnClose removes the handler.
            RoleManager.Instance.OnMainRoleInfoUpdateDelegateEvent += RefreshTitle;
            RefreshTitle();
        }

        private void RefreshTitle()
        {
            // Each currency entry is found by a child named after the enum value, e.g.
            // TitleType.Gold finds child "Gold"; entries not in mTitleInfo are hidden but still
            // get their value.
            foreach (TitleType type in new[] { TitleType.Gold, TitleType.Cash, TitleType.Hounor })
            {
                Transform item = _titleBar.transform.FindChild(type.ToString());
                item.gameObject.SetActive(mTitleInfo.Contains(type));
                // Hounor falls through to the last branch and reads honour.
                int value = type == TitleType.Gold ? RoleManager.Instance.roleBaseInfo.gold
                    : type == TitleType.Cash ? RoleManager.Instance.roleBaseInfo.cash : RoleManager.Instance.roleBaseInfo.honour;
                item.FindChild("labValue").GetComponent<UILabel>().text = value.ToString();
            }
        }
    }
}
