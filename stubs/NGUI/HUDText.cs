// Stand-in for the HUD Text add-on: HUDText keeps the floating texts it is given until they have
// stayed and faded, HUDRoot marks the object they hang under, and UIFollowTarget keeps its target.
// Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public const float FadeTime = 1f;

    public class Entry
    {
        public string text;
        public float time;
        public float stay;
    }

    public readonly List<Entry> entries = new List<Entry>();

    /// <summary>The project's form: a direction, font size and font type.</summary>
    public void Add(object text, Color color, float stayDuration, float dir, int fontSize, int fontType)
    {
        Entry e = new Entry();
        e.text = text == null ? string.Empty : text.ToString();
        e.time = Time.time;
        e.stay = stayDuration;
        entries.Add(e);
    }

    void Update()
    {
        float now = Time.time;
        entries.RemoveAll(e => now > e.time + e.stay + FadeTime);
    }
}

public class HUDRoot : MonoBehaviour
{
    public static GameObject go;

    void Awake()
    {
        go = gameObject;
    }

    void OnDestroy()
    {
        if (go == gameObject) go = null;
    }
}

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;

    /// <summary>Read by the game; nothing is drawn, so a followed target always counts as visible.</summary>
    public bool mIsVisible = true;

    void Update()
    {
        if (target != null) mIsVisible = true;
    }
}
