/*
 * Reading Instance creates the UIRoot prefab whenever mRoot is null, and DontDestroyOnLoad keeps
 * it across scene loads. The other members parent their views to mRoot, so Instance must be read
 * before them. The loading view is made once and then only shown or hidden. Windows and alert
 * boxes are new instances on every call.
 */
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Resources;
using BralaVio.FightCorpse.Common;

namespace BrateLix.HUD
{
    /// <summary>
    /// The UI root, kept across levels: windows, the loading view and alert boxes go under it.
    /// </summary>
    public class HUDManager
    {
        public static UIRoot mRoot;

        private static readonly HUDManager _instance = new HUDManager();
        public static HUDManager Instance
        {
            get
            {
                // This also re-creates the root after it was destroyed, because a destroyed Unity
                // object compares equal to null.
                if (mRoot == null)
                {
                    GameObject root = ResourcesManager.Instance.InstantiateGameObject("UIRoot");
                    Object.DontDestroyOnLoad(root);
                    mRoot = root.GetComponent<UIRoot>();
                }
                return _instance;
            }
        }

        private GameObject _loading;

        public void ShowLoading(bool isShow)
        {
            ShowLoading(isShow, string.Empty);
        }

        public void ShowLoading(bool isShow, string msg)
        {
            if (_loading == null)
            {
                // Made on the first call, whether showing or hiding; later calls reuse it.
                _loading = NGUITools.AddChild(mRoot.gameObject, ResourcesManager.Instance.LoadGameObject(ResourcesManager.HUD_Prefab_Path + "/Loading"));
                _loading.name = "Loading";
            }
            if (isShow)
            {
                // An empty msg shows MessageManager's default loading text instead.
                _loading.transform.FindChild("labMessage").GetComponent<UILabel>().text = msg == string.Empty ? MessageManager.LOADING_TEXT_DEFAULT : msg;
                NGUITools.BringForward(_loading);
            }
            _loading.SetActive(isShow);
        }

        /// <summary>
        /// The window is named after its prefab, so the scene can find it again by that name.
        /// </summary>
        public GameObject ShowWindow(string name, bool isCache, WindowShowType showType)
        {
            // Each call instantiates a new copy under the root, even if a window of this name is
            // already open.
            GameObject win = NGUITools.AddChild(mRoot.gameObject, ResourcesManager.Instance.LoadGameObject("Windows/" + name));
            win.name = name;
            NGUITools.BringForward(win);
            return win;
        }

        public GameObject AlertMessageBox(AlertMessageType type, string msg, DelegateEvent onOKEvent)
        {
            GameObject win = ShowWindow("AlertWindow", false, WindowShowType.SHOW);
            AlertWindow alert = win.GetComponent<AlertWindow>();
            alert.OnOKEvent = onOKEvent;
            alert.Show(type, msg);
            return win;
        }
    }
}
