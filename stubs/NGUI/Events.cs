// Stand-in for NGUI's input side: event delegates, UIEventListener, UICamera's touch bookkeeping, and
// the controls that react to the messages NGUI's camera sends (buttons, inputs, sliders).
// The host plays the camera's part: it sets the touch and sends OnClick/OnPress/OnDrag messages.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null) continue;
            del.Execute();
            if (del.oneShot) list.Remove(del);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
        {
            if (del != null && del.mCallback == callback) return del;
        }
        EventDelegate added = new EventDelegate(callback);
        added.oneShot = oneShot;
        list.Add(added);
        return added;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    /// <summary>
    /// Only click, press and drag are relayed here; NGUI's listener also offers onHover, onSelect,
    /// onScroll, onKey, onSubmit and others.
    /// </summary>
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class MouseOrTouch
{
    /// <summary>
    /// Only pos is kept here; NGUI's MouseOrTouch also tracks delta, totalDelta, the pressed object
    /// and more.
    /// </summary>
    public Vector2 pos;
}

public class UICamera : MonoBehaviour
{
    static readonly Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

    public static int currentTouchID = -1;
    public static Camera currentCamera;

    public static MouseOrTouch GetTouch(int id)
    {
        MouseOrTouch touch;
        if (!touches.TryGetValue(id, out touch))
        {
            touch = new MouseOrTouch();
            touches[id] = touch;
        }
        return touch;
    }

    /// <summary>The host's finger: a press lands where go shows on its UI root's camera, as NGUI's camera reports it.</summary>
    public static void Press(GameObject go, bool pressed)
    {
        MouseOrTouch touch = GetTouch(currentTouchID);
        if (pressed)
        {
            UIRoot root = NGUITools.FindInParents<UIRoot>(go);
            UICamera ui = root != null ? root.GetComponentInChildren<UICamera>() : null;
            currentCamera = ui != null ? ui.GetComponent<Camera>() : null;
            if (currentCamera != null) touch.pos = currentCamera.WorldToScreenPoint(go.transform.position);
        }
        go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The pressed finger moves by delta on the screen.</summary>
    public static void Drag(GameObject go, Vector2 delta)
    {
        MouseOrTouch touch = GetTouch(currentTouchID);
        touch.pos += delta;
        go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public GameObject tweenTarget;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField]
    bool mIsEnabled = true;

    void Awake()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
    }

    /// <summary>Follows the collider when there is one, else a flag of its own; off while the button is disabled.</summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            // Without a collider this returns the flag, which is true by default, whereas NGUI's
            // button reports false when it has no enabled collider.
            return col != null ? col.enabled : mIsEnabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else mIsEnabled = value;
        }
    }

    void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public string defaultText;
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    string mValue = string.Empty;

    void Awake()
    {
        if (label != null && defaultText == null) defaultText = label.text;
    }

    /// <summary>Setting it also shows it on the label (the default text when empty) and runs onChange.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? string.Empty;
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (label != null) label.text = v.Length == 0 && defaultText != null ? defaultText : v;
            if (v == mValue) return;
            mValue = v;
            UIInput before = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = before;
            }
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        // Only the clamped value and onChange are handled here; NGUI's bar also snaps to
        // numberOfSteps and redraws its foreground and thumb.
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            UIProgressBar before = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = before;
            }
        }
    }
}

/// <summary>
/// Empty here, so a drag never changes the value; NGUI's slider sets it from presses and drags on
/// its background and thumb.
/// </summary>
public class UISlider : UIProgressBar
{
}
