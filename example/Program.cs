// The host's part: what Unity does at launch (the data paths, the first scene's one object holding
// MainManager, frames), and the host's input and display. Each line of standard input is one of:
//   click <path> | press <path> | release <path> | drag <path> <dx> <dy> | type <path> <text>
//   frames <n> | pause | resume | quit
// where <path> starts with the name of any active object ("SettingWindow/Anchor/btnMusic"), and name#n
// is the n-th of the children of that name ("ShopItem#3"). pause and resume send OnApplicationPause as
// the app goes to the background and comes back. After each
// line it prints what is on the screen: the open windows, tips and loading view with the texts of their
// active labels, their buttons' (paths) and their inputs' <paths>.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using BrateLix.Scene;

class Program
{
    static int Main(string[] args)
    {
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "002_BralaVio", "StreamingAssets"))) root = Path.GetDirectoryName(root);
        Application.dataPath = Path.Combine(root, "002_BralaVio");
        Application.persistentDataPath = args.Length > 0 ? Path.GetFullPath(args[0])
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BralaVio");

        new GameObject("MainManager").AddComponent<MainManager>();
        Engine.RunFrames(10);
        Show();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit") break;
            if (words[0] == "pause" || words[0] == "resume")
            {
                Engine.Broadcast("OnApplicationPause", words[0] == "pause");
                Engine.RunFrames(5);
                Show();
                continue;
            }
            if (words[0] == "frames")
            {
                Engine.RunFrames(int.Parse(words[1]));
                Show();
                continue;
            }
            GameObject target = words.Length > 1 ? Find(words[1]) : null;
            if (target == null || !Touchable(target))
            {
                Console.WriteLine("no active object " + (words.Length > 1 ? words[1] : ""));
                continue;
            }
            switch (words[0])
            {
                case "click": target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); break;
                case "press": UICamera.Press(target, true); break;
                case "release": UICamera.Press(target, false); break;
                case "drag":
                    string[] d = words[2].Split(' ');
                    UICamera.Drag(target, new Vector2(float.Parse(d[0]), float.Parse(d[1])));
                    break;
                case "type": target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty; break;
                default: Console.WriteLine("unknown command " + words[0]); continue;
            }
            Engine.RunFrames(5);
            Show();
        }
        Application.Quit();
        return 0;
    }

    /// <summary>
    /// NGUI's camera reaches no object whose collider or button is switched off, nor one on a layer
    /// it does not see (a window sent back behind a modal one).
    /// </summary>
    static bool Touchable(GameObject go)
    {
        Collider c = go.GetComponent<Collider>();
        UIButton b = go.GetComponent<UIButton>();
        UIRoot root = UnityEngine.Object.FindObjectOfType<UIRoot>();
        bool seen = root == null || (root.GetComponentInChildren<Camera>().cullingMask & (1 << go.layer)) != 0;
        return seen && (c == null || c.enabled) && (b == null || b.isEnabled);
    }

    static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject first = GameObject.Find(parts[0]);
        if (first == null) return null;
        Transform t = first.transform;
        for (int i = 1; i < parts.Length && t != null; i++)
        {
            string[] nth = parts[i].Split('#');
            int n = nth.Length > 1 ? int.Parse(nth[1]) : 1;
            Transform next = null;
            foreach (Transform c in t)
            {
                if (c != null && c.name == nth[0] && --n == 0) { next = c; break; }
            }
            t = next;
        }
        return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    /// <summary>Prints what is on the screen: each active object under the UI root (windows, tips, loading).</summary>
    static void Show()
    {
        UIRoot root = UnityEngine.Object.FindObjectOfType<UIRoot>();
        if (root == null) return;
        foreach (Transform ui in root.transform)
        {
            if (!ui.gameObject.activeInHierarchy || ui.GetComponent<Camera>() != null || ui.GetComponent<HUDRoot>() != null) continue;
            Console.WriteLine("[" + ui.name + "]");
            Walk(ui, ui.name);
        }
    }

    static void Walk(Transform t, string path)
    {
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeInHierarchy) continue;
            string p = path + "/" + child.name;
            UILabel label = child.GetComponent<UILabel>();
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) Console.WriteLine("  " + label.text.Replace("\n", " | "));
            if (child.GetComponent<UIButton>() != null || child.GetComponent<UIEventListener>() != null) Console.WriteLine("  (" + p + ")");
            if (child.GetComponent<UIInput>() != null) Console.WriteLine("  <" + p + ">");
            Walk(child, p);
        }
    }
}
