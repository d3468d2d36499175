// Stand-in for Unity's services: Time (a fixed step a frame, so a run repeats exactly), Application
// (paths set by the host, a desktop platform, levels loaded a frame later without scene files),
// PlayerPrefs (written to a file in persistentDataPath on Save), Debug (to standard error), Screen,
// WWW (reads files), coroutine yields, attributes and enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float _time, _real;
        static int _frames;
        static float _scale = 1f;
        internal static float levelLoadTime;

        internal static void Advance()
        {
            _frames++;
            _real += Engine.FrameTime;
            _time += Engine.FrameTime * _scale;
        }

        internal static void Reset()
        {
            _time = _real = levelLoadTime = 0f;
            _frames = 0;
            _scale = 1f;
        }

        public static float time { get { return _time; } }
        public static float deltaTime { get { return Engine.FrameTime * _scale; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float realtimeSinceStartup { get { return _real; } }
        public static float timeSinceLevelLoad { get { return _time - levelLoadTime; } }
        public static int frameCount { get { return _frames; } }
        public static float timeScale { get { return _scale; } set { _scale = value; } }
    }

    public enum RuntimePlatform
    {
        Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        static string _dataPath = Directory.GetCurrentDirectory();
        static string _persistent = Path.Combine(Path.GetTempPath(), "BralaVio");

        public static string dataPath { get { return _dataPath; } set { _dataPath = value; } }
        public static string streamingAssetsPath { get { return Path.Combine(_dataPath, "StreamingAssets"); } }
        public static string persistentDataPath
        {
            get { return _persistent; }
            set
            {
                _persistent = value;
                PlayerPrefs.Reset();
            }
        }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int loadedLevel { get; internal set; }
        public static bool isQuitting { get; private set; }

        public static bool isLoadingLevel
        {
            get { return Engine.pendingLevel != null; }
        }

        internal static void Reset()
        {
            loadedLevel = 0;
            isQuitting = false;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.pendingLevel = name;
            Engine.pendingLevelFrame = Time.frameCount;
            Engine.pendingLevelOp = new AsyncOperation();
            Engine.pendingLevelOp.progress = 0.9f;
            return Engine.pendingLevelOp;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        /// <summary>Quits as Unity does: OnApplicationQuit reaches every live behaviour.</summary>
        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            Engine.Broadcast("OnApplicationQuit");
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        internal static void Reset()
        {
            values = null;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in Values)
                sb.Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(kv.Value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; standard error, so that the host's display stays on standard output.</summary>
        public static TextWriter Out = Console.Error;

        public static void Log(object message) { Out.WriteLine(message); }
        public static void LogWarning(object message) { Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Out.WriteLine("Error: " + message); }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;

        public static Resolution currentResolution
        {
            get
            {
                Resolution r = new Resolution();
                r.width = width;
                r.height = height;
                return r;
            }
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public sealed class Coroutine
    {
        internal readonly CoroutineState state;

        internal Coroutine(CoroutineState state)
        {
            this.state = state;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Reads local files and file:// URLs at once; anything else fails, as there is no network.</summary>
    public class WWW : IDisposable
    {
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (path.Contains("://")) error = "no network";
            else if (!File.Exists(path)) error = "file not found: " + path;
            else bytes = File.ReadAllBytes(path);
        }

        public void Dispose()
        {
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>Java bridge: only reached on Android, which this never is.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
