// Stand-in for Unity's built-in components and assets: cameras, animators,
// renderers, colliders, audio sources and particle systems keep the values set on them;
// nothing is drawn or played. Textures, clips, materials and controllers are blank placeholders.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;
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

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        public int layerCount
        {
            // Any assigned controller reports exactly 2 layers, unlike Unity, which reports the
            // controller's own layer count.
            get { return runtimeAnimatorController == null ? 0 : 2; }
        }

        /// <summary>
        /// These setters ignore their arguments; Unity stores the parameter on the controller.
        /// </summary>
        public void SetInteger(string name, int value) { }
        public void SetFloat(string name, float value) { }
        public void SetBool(string name, bool value) { }
        public void SetLayerWeight(int layer, float weight) { }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Always reports success, unlike Unity, which returns false when there is no default clip
        /// to play.
        /// </summary>
        public bool Play() { return true; }
        public void Stop() { }
    }

    public class Shader : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The size is ignored, unlike Unity, which creates a texture of that width and height.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue = 2000;

        public Material(Shader shader)
        {
        }

        /// <summary>
        /// Only the colour and render queue are copied; Unity's copy also takes the shader and
        /// every other property.
        /// </summary>
        public Material(Material source)
        {
            color = source.color;
            renderQueue = source.renderQueue;
        }
    }

    public class Renderer : Component
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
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
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool mute;

        public void PlayOneShot(AudioClip c)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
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
