// Stand-in for NGUI's NGUITools helpers: adding children, layers, depth
// ordering of widgets and panels, finding parents.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of the prefab (named "...(Clone)") under parent, keeping the prefab's local values, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (parent == null) return (GameObject)Object.Instantiate(prefab);
        // NGUI's AddChild resets the new child's local position, rotation and scale to zero,
        // identity and one. This stub keeps the prefab's own local values, so any offset in the
        // prefab shows up under the parent.
        GameObject go = Object.Instantiate(prefab, parent.transform);
        go.layer = parent.layer;
        return go;
    }

    /// <summary>Sets the layer of go and of everything under it.</summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        SetChildLayer(go.transform, layer);
    }

    /// <summary>Sets the layer of everything under t, not of t itself.</summary>
    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }

    /// <summary>Raises the widgets and panels under go above all the other live ones, keeping their order.</summary>
    public static void BringForward(GameObject go)
    {
        Restack(go, true);
    }

    static void Restack(GameObject go, bool forward)
    {
        UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
        List<int> own = new List<int>();
        List<int> others = new List<int>();
        foreach (UIPanel p in panels) own.Add(p.depth);
        foreach (UIPanel p in Object.FindObjectsOfType<UIPanel>())
        {
            if (!IsChild(go.transform, p.transform)) others.Add(p.depth);
        }
        int shift = Shift(own, others, forward);
        foreach (UIPanel p in panels) p.depth += shift;

        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        own.Clear();
        others.Clear();
        foreach (UIWidget w in widgets) own.Add(w.depth);
        foreach (UIWidget w in Object.FindObjectsOfType<UIWidget>())
        {
            if (!IsChild(go.transform, w.transform)) others.Add(w.depth);
        }
        shift = Shift(own, others, forward);
        foreach (UIWidget w in widgets) w.depth += shift;
    }

    static int Shift(List<int> own, List<int> others, bool forward)
    {
        if (own.Count == 0 || others.Count == 0) return 0;
        if (forward)
        {
            int shift = Max(others) + 1 - Min(own);
            return shift > 0 ? shift : 0;
        }
        int back = Min(others) - 1 - Max(own);
        return back < 0 ? back : 0;
    }

    static int Max(List<int> list)
    {
        int m = int.MinValue;
        foreach (int v in list) m = Mathf.Max(m, v);
        return m;
    }

    static int Min(List<int> list)
    {
        int m = int.MaxValue;
        foreach (int v in list) m = Mathf.Min(m, v);
        return m;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>Whether child is parent or under it.</summary>
    public static bool IsChild(Transform parent, Transform child)
    {
        if (parent == null || child == null) return false;
        for (Transform t = child; t != null; t = t.parent)
        {
            if (t == parent) return true;
        }
        return false;
    }

    internal static List<Transform> ChildList(Transform parent, bool hideInactive, bool sorted)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = parent.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    /// <summary>The box round the active widgets at and under content (centred on their objects), in relativeTo's space.</summary>
    internal static bool WidgetBounds(Transform relativeTo, Transform content, out Bounds bounds)
    {
        bounds = new Bounds();
        bool found = false;
        Vector3 rs = relativeTo.lossyScale;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            Vector3 c = relativeTo.InverseTransformPoint(w.transform.position);
            Vector3 ws = w.transform.lossyScale;
            float hx = w.width * 0.5f * (rs.x == 0f ? 0f : ws.x / rs.x);
            float hy = w.height * 0.5f * (rs.y == 0f ? 0f : ws.y / rs.y);
            Vector3 a = new Vector3(c.x - Mathf.Abs(hx), c.y - Mathf.Abs(hy), c.z);
            Vector3 b = new Vector3(c.x + Mathf.Abs(hx), c.y + Mathf.Abs(hy), c.z);
            min = found ? Vector3.Min(min, a) : a;
            max = found ? Vector3.Max(max, b) : b;
            found = true;
        }
        if (found) bounds = new Bounds((min + max) * 0.5f, max - min);
        return found;
    }
}
