// Stand-in for NGUI's tweens: each one moves a value (alpha, position, scale, rotation, colour)
// over frames, ends exactly on its target, then turns itself off and calls its finish callbacks.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Update moves a factor toward 1, or toward 0 in reverse, by amountPerDelta each frame, wrapping
/// it for Loop and bouncing it for PingPong. Sample eases the factor and passes it to each
/// subclass's OnUpdate, which writes its lerped value. A Once tween snaps to its end and calls
/// Finish. Each static Begin helper resets the tween through Begin&lt;T&gt;, takes the current
/// value as from, and finishes at once when the duration is not positive.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mStartTime;
    float mFactor;
    float mDirection = 1f;

    /// <summary>Factor change per second; negative while playing in reverse.</summary>
    public float amountPerDelta
    {
        get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; }
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;
        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mDirection = -mDirection;
            }
        }
        if (style == Style.Once && (duration <= 0f || (mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f)))
        {
            mFactor = mDirection > 0f ? 1f : 0f;
            Finish();
        }
        else Sample(mFactor, false);
    }

    /// <summary>Applies the end value, turns the tween off, then runs onFinished and callWhenFinished.</summary>
    internal void Finish()
    {
        Sample(mFactor, true);
        enabled = false;
        UITweener before = current;
        current = this;
        try
        {
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
        finally
        {
            current = before;
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (val > 0f && val < 1f)
        {
            switch (method)
            {
                case Method.EaseIn:
                    val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
                    break;
                case Method.EaseOut:
                    val = Mathf.Sin(0.5f * Mathf.PI * val);
                    break;
                case Method.EaseInOut:
                    val = val - Mathf.Sin(2f * Mathf.PI * val) / (2f * Mathf.PI);
                    break;
                case Method.BounceIn:
                    val = 1f - Bounce(1f - val);
                    break;
                case Method.BounceOut:
                    val = Bounce(val);
                    break;
            }
        }
        OnUpdate(val, isFinished);
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>Back to the start of the current direction (factor 0, or 1 in reverse), value included.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>The tween of type T on go (added if absent), set to run once from factor 0 over duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    /// <summary>With no duration the target applies at once and the tween finishes now.</summary>
    internal void FinishIfInstant()
    {
        if (duration > 0f) return;
        mFactor = 1f;
        // With a zero duration, NGUI's Begin helpers only sample the end value and disable the
        // tween, so no finish callback runs. Here Finish also runs onFinished and
        // callWhenFinished, and Begin<T> leaves both of them as they were.
        Finish();
    }

    internal static float Lerp(float from, float to, float t)
    {
        return from * (1f - t) + to * t;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float mAlpha = 1f;

    /// <summary>The alpha of the widget or panel on the same object, else a value of the tween's own.</summary>
    public float value
    {
        get
        {
            UIRect rect = GetComponent<UIRect>();
            return rect != null ? rect.alpha : mAlpha;
        }
        set
        {
            UIRect rect = GetComponent<UIRect>();
            if (rect != null) rect.alpha = value;
            else mAlpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.FinishIfInstant();
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set
        {
            if (worldSpace) transform.position = value;
            else transform.localPosition = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        return Begin(go, duration, pos, false);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.worldSpace = worldSpace;
        comp.from = comp.value;
        comp.to = pos;
        comp.FinishIfInstant();
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        comp.FinishIfInstant();
        return comp;
    }
}

/// <summary>Goes between two sets of Euler angles, so a turn from 0 to 359 degrees goes the long way.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(from * (1f - factor) + to * factor);
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        comp.FinishIfInstant();
        return comp;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    Color mColor = Color.white;

    /// <summary>The colour of the widget on the same object, else of its renderer's material or light, else the tween's own.</summary>
    public Color value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.color;
            Renderer r = GetComponent<Renderer>();
            if (r != null) return r.material.color;
            Light l = GetComponent<Light>();
            return l != null ? l.color : mColor;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            Renderer r = GetComponent<Renderer>();
            Light l = GetComponent<Light>();
            if (w != null) w.color = value;
            else if (r != null) r.material.color = value;
            else if (l != null) l.color = value;
            else mColor = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        comp.FinishIfInstant();
        return comp;
    }
}
