// Stand-in for the iTween plug-in's few calls the game makes: ScaleTo runs linearly over
// frames to its exact target and then removes itself; Stop removes them early.
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static class Defaults
    {
        public static float cameraFadeDepth = 999999f;
    }

    public string type;
    public Vector3 from;
    public Vector3 to;
    public float time;
    public float elapsed;

    void Update()
    {
        elapsed += Time.deltaTime;
        // Progress is linear in time, unlike iTween, whose ScaleTo eases out by default.
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(from * (1f - t) + to * t);
        if (t < 1f) return;
        enabled = false;
        Destroy(this);
    }

    void Apply(Vector3 v)
    {
        if (type == "scale") transform.localScale = v;
        else transform.position = v;
    }

    /// <summary>A blank 1 x 1 texture for a camera fade.</summary>
    public static Texture2D CameraTexture(Color color)
    {
        // The colour argument is ignored, unlike iTween, which fills the texture's one pixel with
        // that colour.
        Texture2D tex = new Texture2D(1, 1);
        tex.name = "iTweenCameraTexture";
        return tex;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, "scale", target.transform.localScale, scale, time);
    }

    static void Launch(GameObject target, string type, Vector3 from, Vector3 to, float time)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.type == type) Kill(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.from = from;
        tween.to = to;
        tween.time = time;
        if (time > 0f) return;
        tween.Apply(to);
        Kill(tween);
    }

    static void Kill(iTween tween)
    {
        tween.enabled = false;
        Destroy(tween);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) Kill(tween);
    }
}
