// Stand-in for Unity's built-in components and assets: cameras, animators (they keep their
// parameters), renderers, colliders, audio sources and particle systems keep the values set on them;
// nothing is drawn or played. Textures, clips, materials and controllers are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;
        public float depth;
        public int cullingMask = -1;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public static Camera current
        {
            get { return main; }
        }

        /// <summary>A plain perspective projection from the camera's transform.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            if (orthographic) return new Vector3(Screen.width * 0.5f + v.x * PixelsPerUnit, Screen.height * 0.5f + v.y * PixelsPerUnit, v.z);
            float scale = Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = v.z == 0 ? 0.0001f : v.z;
            return new Vector3(Screen.width * 0.5f + v.x / z * scale, Screen.height * 0.5f + v.y / z * scale, v.z);
        }

        /// <summary>An orthographic camera's scale: orthographicSize is half the screen height in world units.</summary>
        float PixelsPerUnit
        {
            get { return Screen.height * 0.5f / orthographicSize; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            if (orthographic) return transform.TransformPoint(new Vector3((s.x - Screen.width * 0.5f) / PixelsPerUnit, (s.y - Screen.height * 0.5f) / PixelsPerUnit, s.z));
            float scale = Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 v = new Vector3((s.x - Screen.width * 0.5f) / scale * s.z, (s.y - Screen.height * 0.5f) / scale * s.z, s.z);
            return transform.TransformPoint(v);
        }

        /// <summary>An orthographic camera's ray starts on the near plane under the pixel.</summary>
        public Ray ScreenPointToRay(Vector3 s)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), transform.forward);
            Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    /// <summary>Keeps its parameters, layer weights and the last state played.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public string currentState = string.Empty;

        public int layerCount
        {
            get { return runtimeAnimatorController == null ? 0 : 2; }
        }

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetLayerWeight(int layer, float weight) { weights[layer] = weight; }
        public void Play(string state) { currentState = state; }
        public void Play(string state, int layer) { currentState = state; }
        public void Play(string state, int layer, float normalizedTime) { currentState = state; }
        public void CrossFade(string state, float duration) { currentState = state; }
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public float length = 1f;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        public string playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                {
                    s = new AnimationState();
                    s.name = name;
                    states[name] = s;
                }
                return s;
            }
        }

        public bool Play() { playing = clip == null ? string.Empty : clip.name; return true; }
        public bool Play(string name) { playing = name; return true; }
        public void CrossFade(string name) { playing = name; }
        public void Stop() { playing = null; }
        public bool isPlaying { get { return playing != null; } }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Texture : Object
    {
        public int width = 1;
        public int height = 1;
        public WrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text = string.Empty;
        public byte[] bytes = new byte[0];
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = 2000;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
        }

        public void SetFloat(string name, float value) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
        public int sortingOrder;
        Material _material;
        public Material sharedMaterial;

        public Material material
        {
            get
            {
                if (_material == null) _material = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
                return _material;
            }
            set { _material = value; }
        }

        public Material[] materials
        {
            get { return new[] { material }; }
            set { if (value.Length > 0) _material = value[0]; }
        }

        public bool isVisible
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float time;
    }

    public class Collider : Component
    {
        public bool enabled = true;

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.one); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public class Rigidbody : Component
    {
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    /// <summary>Keeps what it is told to play; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = clip != null;
            if (clip != null) played.Add(clip);
        }

        public void Play(ulong delay)
        {
            Play();
        }

        public void PlayOneShot(AudioClip c)
        {
            if (c != null) played.Add(c);
        }

        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            PlayOneShot(c);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop;
        public float duration = 1f;
        public bool playOnAwake = true;

        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void Clear() { }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }
}
