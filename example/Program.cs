// The host's part: what Unity does at launch (the data paths, the first scene's one object holding
// MainManager, frames), and the host's input and display. Each line of standard input is one of:
//   click <path> | press <path> | release <path> | drag <path> <dx> <dy> | type <path> <text>
//   frames <n> | quit
// where <path> starts with the name of any active object ("SettingWindow/Anchor/btnMusic"). After each
// line it prints the open windows with their active labels' texts and active buttons.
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
            if (words[0] == "frames")
            {
                Engine.RunFrames(int.Parse(words[1]));
                Show();
                continue;
            }
            GameObject target = words.Length > 1 ? Find(words[1]) : null;
            if (target == null)
            {
                Console.WriteLine("no active object " + (words.Length > 1 ? words[1] : ""));
                continue;
            }
            switch (words[0])
            {
                case "click": target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); break;
                case "press": target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver); break;
                case "release": target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver); break;
                case "drag":
                    string[] d = words[2].Split(' ');
                    target.SendMessage("OnDrag", new Vector2(float.Parse(d[0]), float.Parse(d[1])), SendMessageOptions.DontRequireReceiver);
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

    static GameObject Find(string path)
    {
        int slash = path.IndexOf('/');
        GameObject first = GameObject.Find(slash < 0 ? path : path.Substring(0, slash));
        if (first == null || slash < 0) return first;
        Transform t = first.transform.Find(path.Substring(slash + 1));
        return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
    }

    static void Show()
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            if (!IsWindow(go)) continue;
            Console.WriteLine("[" + go.name + "]");
            Walk(go.transform, go.name);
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
            if (!IsWindow(child.gameObject)) Walk(child, p);
        }
    }

    static bool IsWindow(GameObject go)
    {
        foreach (Component c in go.GetComponents<MonoBehaviour>())
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                if (t.Name == "BaseWindow") return true;
            }
        }
        return false;
    }
}
