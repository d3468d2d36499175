using System;
using System.IO;
using UnityEngine;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BrateLix.Scene.VO;

namespace BralaVio.Tests
{
    /// <summary>
    /// Starts the game as the example does, and drives it as a player: clicks, presses, drags and
    /// typed text arrive as NGUI sends them.
    /// </summary>
    static class Game
    {
        public static string Root
        {
            get
            {
                string dir = AppContext.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "002_BralaVio", "StreamingAssets"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public static string NewSaveDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bralavio-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Starts the game on the given save folder (a fresh one when null).</summary>
        public static void Start(string saveDir = null)
        {
            // A restart leaves no window of the last run hooked into the game's singletons.
            if (SceneManager.Instance.CurrentSence != null)
            {
                SceneManager.Instance.CurrentSence.Dispose();
                SceneManager.Instance.CurrentSence = null;
            }
            Engine.Reset();
            Application.dataPath = Path.Combine(Root, "002_BralaVio");
            Application.persistentDataPath = saveDir ?? NewSaveDir();
            new GameObject("MainManager").AddComponent<MainManager>();
            Engine.RunFrames(10);
        }

        /// <summary>Starts a new player whose career-1 role "Tester" is past the tutorial battle (its step "5").</summary>
        public static void NewRole()
        {
            Start();
            BaseRoleVo role = new BaseRoleVo();
            role.Name = "Tester";
            role.Career = 1;
            LocalManager.Instance.CreateRole(role);
            CCMD30001 step = new CCMD30001();
            step.step = "5";
            NetManager.Instance.SendData(NetCommand.CMD_30001, step);
        }

        /// <summary>A saved role 小明 past the tutorial battle: the game starts at home.</summary>
        public static string StartAtHome()
        {
            Start();
            string save = Application.persistentDataPath;
            LocalManager.Instance.CreateRole(new BaseRoleVo { Name = "小明" });
            NetManager.Instance.SendData(30001, new CCMD30001 { step = "5" });
            Engine.RunFrames(5);
            Start(save);
            return save;
        }

        public static GameObject Find(string path)
        {
            int slash = path.IndexOf('/');
            GameObject first = GameObject.Find(slash < 0 ? path : path.Substring(0, slash));
            if (first == null || slash < 0) return first;
            Transform t = first.transform.Find(path.Substring(slash + 1));
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }

        /// <summary>
        /// Clicks as NGUI's camera does: an object whose collider or button is off, or on a layer the
        /// UI camera does not see (behind a modal window), gets nothing.
        /// </summary>
        public static void Click(string path)
        {
            GameObject go = Find(path);
            Collider c = go.GetComponent<Collider>();
            UIButton b = go.GetComponent<UIButton>();
            bool seen = (UnityEngine.Object.FindObjectOfType<UIRoot>().GetComponentInChildren<Camera>().cullingMask & (1 << go.layer)) != 0;
            if (seen && (c == null || c.enabled) && (b == null || b.isEnabled)) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Engine.RunFrames(5);
        }

        public static void Type(string path, string text)
        {
            Find(path).GetComponent<UIInput>().value = text;
            Engine.RunFrames(1);
        }

        public static string Text(string path)
        {
            return Find(path).GetComponent<UILabel>().text;
        }
    }
}
