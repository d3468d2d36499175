// Stand-in for Unity's object model: Object (a destroyed object compares equal to null), GameObject,
// Component, Behaviour and MonoBehaviour. The life cycle itself runs in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal static readonly HashSet<Object> dontDestroy = new HashSet<Object>();
        internal bool destroyed;
        readonly int id = ++nextId;
        string _name = string.Empty;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if (t > 0f)
            {
                Engine.timedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
                return;
            }
            if (!Engine.pendingDestroy.Contains(obj)) Engine.pendingDestroy.Add(obj);
            if (go != null && !go.inScene) Engine.DestroyNow(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Component c = target as Component;
            dontDestroy.Add(c != null ? c.gameObject : target);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Prefab.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Prefab.Clone(original, null, null, parent);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.sceneObjects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                {
                    Behaviour b = c as Behaviour;
                    if (type.IsInstanceOfType(c) && !c.destroyed && (b == null || b.enabled)) found.Add(c);
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool inScene;
        Transform _transform;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            inScene = scene;
            _transform = new Transform();
            _transform.go = this;
            components.Add(_transform);
            if (scene) Engine.sceneObjects.Add(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t.parent)
                {
                    if (!t.go.activeSelfValue) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!inScene || destroyed) return;
            if (!was && activeInHierarchy) Engine.Awaken(this);
            if (was && !activeInHierarchy) Engine.Sleep(this);
        }

        internal List<GameObject> Tree()
        {
            List<GameObject> list = new List<GameObject>();
            Collect(this, list);
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go._transform.children.ToArray()) Collect(child.go, list);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Wake(c);
            return c;
        }

        /// <summary>Unity 4's AddComponent by class name.</summary>
        public Component AddComponent(string className)
        {
            Type type = Prefab.FindType(className);
            if (type == null)
            {
                Debug.LogError("AddComponent asking for invalid class name '" + className + "'");
                return null;
            }
            return AddComponent(type);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T) list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in Tree())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                list.AddRange(go.GetComponents(type));
            }
            return list.ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options, false);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            SendMessage(methodName, value, options, true);
        }

        void SendMessage(string methodName, object value, SendMessageOptions options, bool hasValue)
        {
            if (destroyed || !activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (hasValue && Engine.Call(mb, methodName, value)) received = true;
                else if (Engine.Call(mb, methodName)) received = true;
            }
            // A missing receiver gives a warning here, unlike Unity, which logs an error.
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogWarning("SendMessage " + methodName + " has no receiver on " + name);
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public GUITexture guiTexture
        {
            get { return GetComponent<GUITexture>(); }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in Engine.sceneObjects)
                {
                    if (go.destroyed || go.transform.parent != null || go.name != rootName || !go.activeInHierarchy) continue;
                    if (slash < 0) return go;
                    Transform t = go.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.sceneObjects)
            {
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.sceneObjects.FindAll(go => !go.destroyed && go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go == null ? null : go.transform; }
        }

        public override string name
        {
            get { return go == null ? base.name : go.name; }
            set { if (go != null) go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb == null || go == null) return;
                if (value) Engine.Wake(mb);
                else Engine.Disable(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool onEnabled;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, 0f);
        }

        public void CancelInvoke(string methodName)
        {
            foreach (InvokeTimer t in Engine.invokes) if (t.owner == this && t.method == methodName) t.cancelled = true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine starts and runs to its first yield even when the object is inactive.
            // Unity refuses to start it then and logs an error.
            return Engine.StartCoroutine(this, routine, null);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }
    }
}
