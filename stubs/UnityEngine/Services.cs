// Stand-in for Unity's services: Time (a fixed step a frame, so a run repeats exactly), Application
// (paths set by the host, a desktop platform, levels loaded a frame later without scene files),
// PlayerPrefs (written to a file in persistentDataPath on Save), Debug (to standard error), Screen,
// Input (values the host sets), WWW (reads files), coroutine yields, attributes and enums.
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
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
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
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }
        public static string version { get { return "1.0"; } }
        public static bool isQuitting { get; private set; }

        /// <summary>The pages Application.OpenURL was asked to open, in order (nothing is opened).</summary>
        public static readonly List<string> openedUrls = new List<string>();

        public static bool isLoadingLevel
        {
            get { return Engine.pendingLevel != null; }
        }

        internal static void Reset()
        {
            loadedLevelName = null;
            loadedLevel = 0;
            isQuitting = false;
            openedUrls.Clear();
        }

        public static void LoadLevel(string name)
        {
            LoadLevelAsync(name);
        }

        public static void LoadLevel(int index)
        {
            LoadLevelAsync(index.ToString());
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.pendingLevel = name;
            Engine.pendingLevelFrame = Time.frameCount;
            Engine.pendingLevelOp = new AsyncOperation();
            Engine.pendingLevelOp.progress = 0.9f;
            return Engine.pendingLevelOp;
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return LoadLevelAsync(index.ToString());
        }

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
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

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v;
            float f;
            return Values.TryGetValue(key, out v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }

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
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Out.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Out.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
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
                r.refreshRate = 60;
                return r;
            }
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>The host's input: values that the host sets, read back by the game.</summary>
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch GetTouch(int i) { return touches[i]; }
        public static bool GetKeyDown(KeyCode k) { return keys.Contains(k); }
        public static bool GetKeyDown(string k) { return false; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319, Home = 278 }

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

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>Reads local files and file:// URLs at once; anything else fails, as there is no network.</summary>
    public class WWW : IDisposable
    {
        public readonly string url;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (path.Contains("://")) error = "no network";
            else if (!File.Exists(path)) error = "file not found: " + path;
            else bytes = File.ReadAllBytes(path);
        }

        public string text
        {
            get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); }
        }

        public void Dispose()
        {
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type a, Type b)
        {
            m_Type0 = a;
            m_Type1 = b;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    /// <summary>Java bridge: only reached on Android, which this never is.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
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
