// Stand-in for NGUI's layout helpers: grids and tables that place their children in rows, scroll views
// that move their content, and the springs that ease a panel to a position.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();

    public enum Arrangement
    {
        Horizontal,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;
    public OnReposition onReposition;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public List<Transform> GetChildList()
    {
        return NGUITools.ChildList(transform, hideInactive, sorted);
    }

    /// <summary>Cell i goes to column i % maxPerLine, row i / maxPerLine (one line when maxPerLine is 0).</summary>
    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            Transform t = list[i];
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
        }
        if (onReposition != null) onReposition();
    }
}

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();

    public enum Direction
    {
        Down,
    }

    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;
    public OnReposition onReposition;

    void Start()
    {
        Reposition();
    }

    void LateUpdate()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public List<Transform> GetChildList()
    {
        return NGUITools.ChildList(transform, hideInactive, sorted);
    }

    /// <summary>
    /// Places the children in rows of `columns` (one row when 0), each column as wide and each row as tall
    /// as its largest child (the widgets under it, or a 100 x 100 cell), with padding on every side.
    /// </summary>
    public void Reposition()
    {
        List<Transform> list = GetChildList();
        int n = list.Count;
        if (n > 0)
        {
            int cols = columns > 0 ? columns : n;
            int rows = (n + cols - 1) / cols;
            Bounds[] cells = new Bounds[n];
            float[] colWidth = new float[cols];
            float[] rowHeight = new float[rows];
            for (int i = 0; i < n; i++)
            {
                Transform t = list[i];
                Bounds b;
                if (NGUITools.WidgetBounds(transform, t, out b)) b.center -= t.localPosition;
                else b = new Bounds(Vector3.zero, new Vector3(100f, 100f, 0f));
                cells[i] = b;
                colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
                rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
            }
            for (int i = 0; i < n; i++)
            {
                int c = i % cols, r = i / cols;
                float x = padding.x, y = padding.y;
                for (int k = 0; k < c; k++) x += colWidth[k] + padding.x * 2f;
                for (int k = 0; k < r; k++) y += rowHeight[k] + padding.y * 2f;
                Bounds b = cells[i];
                Transform t = list[i];
                float py = direction == Direction.Down ? -y - b.max.y : y - b.min.y;
                t.localPosition = new Vector3(x - b.min.x, py, t.localPosition.z);
            }
        }
        if (onReposition != null) onReposition();
    }
}

/// <summary>
/// The content is the scroll view's children; dragging moves the scroll view's own transform, which
/// starts where it was on Awake. The content may move as far as it overflows the panel's clip size.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;

    [SerializeField]
    Vector3 mStartPos;
    [SerializeField]
    bool mStartSet;

    void Awake()
    {
        if (mStartSet) return;
        mStartPos = transform.localPosition;
        mStartSet = true;
    }

    bool canMoveHorizontally
    {
        get { return movement != Movement.Vertical; }
    }

    bool canMoveVertically
    {
        get { return movement != Movement.Horizontal; }
    }

    Vector2 Overflow()
    {
        Bounds b;
        if (!NGUITools.WidgetBounds(transform, transform, out b)) return Vector2.zero;
        UIPanel panel = GetComponent<UIPanel>();
        Vector4 clip = panel != null ? panel.baseClipRegion : new Vector4(0f, 0f, 0f, 0f);
        return new Vector2(Mathf.Max(0f, b.size.x - clip.z), Mathf.Max(0f, b.size.y - clip.w));
    }

    /// <summary>Content back to its start (drag amount 0, 0).</summary>
    public void ResetPosition()
    {
        StopSpring();
        transform.localPosition = mStartPos;
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
    }

    /// <summary>Brings the content back within its range: at once, or with a SpringPanel. Says whether it moved.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        Vector2 over = Overflow();
        Vector3 pos = transform.localPosition;
        Vector3 clamped = pos;
        if (canMoveHorizontally) clamped.x = Mathf.Clamp(pos.x, mStartPos.x - over.x, mStartPos.x);
        if (canMoveVertically) clamped.y = Mathf.Clamp(pos.y, mStartPos.y, mStartPos.y + over.y);
        if (clamped == pos) return false;
        if (instant) transform.localPosition = clamped;
        else SpringPanel.Begin(gameObject, clamped, 13f);
        return true;
    }

    void StopSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    internal void Press(bool pressed)
    {
        if (pressed) StopSpring();
        else if (restrictWithinPanel) RestrictWithinBounds(false);
    }

    internal void Drag(Vector2 delta)
    {
        Vector3 move = Vector3.zero;
        if (canMoveHorizontally) move.x = delta.x;
        if (canMoveVertically) move.y = delta.y;
        MoveRelative(move);
    }
}

/// <summary>Passes presses and drags on its object to a scroll view (its own, else the nearest above).</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    UIScrollView Find()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        return scrollView;
    }

    void OnPress(bool pressed)
    {
        UIScrollView sv = Find();
        if (enabled && sv != null) sv.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        UIScrollView sv = Find();
        if (enabled && sv != null) sv.Drag(delta);
    }
}

/// <summary>Eases its object's localPosition to target, then turns itself off and calls onFinished.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 next = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
        bool done = (next - target).magnitude < 0.01f;
        transform.localPosition = done ? target : next;
        if (!done) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
