// Stand-in for the Unity engine's player loop: it runs frames with a fixed time step (Awake, OnEnable,
// Start, FixedUpdate, Update, coroutines, Invoke timers, LateUpdate, then pending destroys and level
// loads). Nothing is drawn or played. Engine.RunFrames is the one call that hosts and tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<Object, float>> timedDestroy = new List<KeyValuePair<Object, float>>();
        internal static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
        internal static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        internal static string pendingLevel;
        internal static int pendingLevelFrame;
        internal static AsyncOperation pendingLevelOp;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs count frames of the player loop.</summary>
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        /// <summary>Runs frames until the condition holds or max frames have run; says whether it holds.</summary>
        public static bool RunUntil(Func<bool> condition, int max)
        {
            for (int i = 0; i < max; i++)
            {
                if (condition()) return true;
                RunFrame();
            }
            return condition();
        }

        /// <summary>Destroys every object and clears the clock, PlayerPrefs cache and resources: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in sceneObjects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            sceneObjects.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingLevel = null;
            pendingLevelOp = null;
            Time.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Application.Reset();
            Object.dontDestroy.Clear();
        }

        static void RunFrame()
        {
            Time.Advance();
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.started && IsRunning(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame, unlike Unity, which runs it zero or more
            // times per frame to keep pace with its fixed time step.
            foreach (MonoBehaviour mb in live) if (mb.started && IsRunning(mb)) Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in live) if (mb.started && IsRunning(mb)) Call(mb, "Update");
            RunCoroutines();
            RunInvokes();
            foreach (MonoBehaviour mb in live) if (mb.started && IsRunning(mb)) Call(mb, "LateUpdate");
            FlushDestroy();
            RunLevelLoad();
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed && mb.enabled) list.Add(mb);
                }
            }
            return list;
        }

        internal static bool IsRunning(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name + args), out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethod)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            methods[(type, name + args)] = found;
            return found;
        }

        /// <summary>Calls a Unity message on a component by name, as the engine does; says whether it had one.</summary>
        internal static bool Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), name, args.Length);
            if (m == null) return false;
            object result = Invoke(m, c, args);
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = c as MonoBehaviour;
            if (routine != null && mb != null) mb.StartCoroutine(routine);
            return true;
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // The inner exception is rethrown, so it leaves RunFrames and skips the rest of
                // the frame. Unity instead logs a script's exception and goes on calling the other
                // behaviours.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        internal static void Awaken(GameObject root)
        {
            foreach (GameObject go in root.Tree())
            {
                if (!go.inScene || !go.activeInHierarchy || go.destroyed) continue;
                foreach (Component c in go.components.ToArray()) Wake(c);
            }
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed || !mb.gameObject.inScene || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Sleep(GameObject root)
        {
            foreach (GameObject go in root.Tree())
            {
                foreach (Component c in go.components.ToArray()) Disable(c as MonoBehaviour);
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb == null || !mb.onEnabled) return;
            mb.onEnabled = false;
            // Coroutines stop here on every disable, including enabled = false. Unity keeps a
            // disabled behaviour's coroutines running and stops them only when its object is
            // deactivated or destroyed.
            StopCoroutines(mb, null);
            Call(mb, "OnDisable");
        }

        internal static void StopCoroutines(MonoBehaviour owner, object which)
        {
            foreach (CoroutineState cs in coroutines)
            {
                if (cs.owner != owner) continue;
                if (which == null || which == cs.handle || which == cs.root || (which is string && (string)which == cs.methodName))
                    cs.done = true;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            CoroutineState cs = new CoroutineState();
            cs.owner = owner;
            cs.root = routine;
            cs.methodName = methodName;
            cs.handle = new Coroutine(cs);
            cs.stack.Push(routine);
            coroutines.Add(cs);
            Step(cs);
            return cs.handle;
        }

        static void RunCoroutines()
        {
            foreach (CoroutineState cs in coroutines.ToArray())
            {
                if (cs.done) continue;
                if (cs.owner.destroyed || !cs.owner.gameObject.activeInHierarchy)
                {
                    cs.done = true;
                    continue;
                }
                if (cs.resumeFrame > Time.frameCount || !Ready(cs.wait)) continue;
                Step(cs);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(object wait)
        {
            if (wait == null) return true;
            if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).until;
            if (wait is Coroutine) return ((Coroutine)wait).state.done;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            // Any other yielded value passes at once, so it waits only for the next frame. Unity
            // resumes a WaitForEndOfFrame at the end of the same frame.
            return true;
        }

        static void Step(CoroutineState cs)
        {
            cs.wait = null;
            while (cs.stack.Count > 0 && !cs.done)
            {
                IEnumerator top = cs.stack.Peek();
                if (!top.MoveNext())
                {
                    cs.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    cs.stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds) ((WaitForSeconds)y).until = Time.time + ((WaitForSeconds)y).seconds;
                cs.wait = y;
                cs.resumeFrame = Time.frameCount + 1;
                if (y is Coroutine || y is AsyncOperation) cs.resumeFrame = Time.frameCount;
                return;
            }
            cs.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            InvokeTimer t = new InvokeTimer();
            t.owner = owner;
            t.method = method;
            t.due = Time.time + delay;
            t.repeat = repeat;
            invokes.Add(t);
        }

        static void RunInvokes()
        {
            foreach (InvokeTimer t in invokes.ToArray())
            {
                if (t.cancelled) continue;
                if (t.owner.destroyed)
                {
                    t.cancelled = true;
                    continue;
                }
                if (Time.time + 0.0001f < t.due) continue;
                if (t.repeat > 0) t.due += t.repeat;
                else t.cancelled = true;
                MethodInfo m = Find(t.owner.GetType(), t.method, 0);
                if (m != null) Invoke(m, t.owner, new object[0]);
                else Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
            }
            invokes.RemoveAll(t => t.cancelled);
        }

        internal static void FlushDestroy()
        {
            foreach (KeyValuePair<Object, float> d in timedDestroy.ToArray())
            {
                if (Time.time + 0.0001f < d.Value) continue;
                timedDestroy.Remove(d);
                pendingDestroy.Add(d.Key);
            }
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.transform.parentTransform = null;
                List<GameObject> tree = go.Tree();
                foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) Disable(c as MonoBehaviour);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.awoken) Call(mb, "OnDestroy");
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                    sceneObjects.Remove(g);
                }
                return;
            }
            Component comp = o as Component;
            if (comp != null)
            {
                // A Transform is skipped silently, unlike Unity, which logs an error that a
                // Transform cannot be destroyed.
                if (comp is Transform) return;
                MonoBehaviour mb = comp as MonoBehaviour;
                Disable(mb);
                if (mb != null && mb.awoken) Call(mb, "OnDestroy");
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
                return;
            }
            o.destroyed = true;
        }

        static void RunLevelLoad()
        {
            if (pendingLevel == null || pendingLevelFrame >= Time.frameCount) return;
            pendingLevel = null;
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (go.transform.parent == null && !Object.dontDestroy.Contains(go)) DestroyNow(go);
            }
            // Nothing of the named level is built: only roots outside DontDestroyOnLoad are
            // destroyed, and the index just counts up. Unity sets loadedLevel to the index of the
            // level it loaded.
            Application.loadedLevel++;
            Time.levelLoadTime = Time.time;
            if (pendingLevelOp != null)
            {
                pendingLevelOp.progress = 1f;
                pendingLevelOp.isDone = true;
                pendingLevelOp = null;
            }
            foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, "OnLevelWasLoaded", Application.loadedLevel);
        }

        /// <summary>Sends a message to every live behaviour (OnApplicationPause, OnApplicationQuit, ...).</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, message, args);
        }
    }

    internal class CoroutineState
    {
        public MonoBehaviour owner;
        public IEnumerator root;
        public string methodName;
        public Coroutine handle;
        public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        public object wait;
        public int resumeFrame;
        public bool done;
    }

    internal class InvokeTimer
    {
        public MonoBehaviour owner;
        public string method;
        public float due;
        public float repeat;
        public bool cancelled;
    }
}
