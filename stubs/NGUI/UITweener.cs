/*
 * Stand-in for NGUI's tweens: UITweener and the three the game uses (TweenAlpha, TweenPosition,
 * TweenScale). An enabled tween plays by itself in Update on unscaled time: it waits `delay`,
 * runs for `duration`, then disables itself and calls onFinished with `current` set to it; a
 * PingPong tween turns back instead.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }

    /* The tween whose onFinished callbacks are running. */
    public static UITweener current;

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    int mDirection = 1;
    bool mStarted;
    float mWait;

    public void PlayForward()
    {
        mDirection = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        mDirection = -1;
        enabled = true;
    }

    /* Back to the start of the current direction; the delay is waited again. */
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection > 0 ? 0f : 1f;
        OnUpdate(mFactor);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        onFinished.Add(new EventDelegate(del));
    }

    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
        }
        if (mWait > 0f)
        {
            mWait -= dt;
            if (mWait > 0f)
            {
                return;
            }
            dt = -mWait;
            mWait = 0f;
        }
        mFactor += mDirection * (duration > 0f ? dt / duration : 1f);
        bool done = mDirection > 0 ? mFactor >= 1f : mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor);
        if (done && style == Style.PingPong)
        {
            mDirection = -mDirection;
        }
        else if (done)
        {
            enabled = false;
            UITweener before = current;
            current = this;
            foreach (EventDelegate d in onFinished.ToArray())
            {
                d.Execute();
            }
            current = before;
        }
    }

    /* Applies the tween at factor 0 (from) to 1 (to). */
    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    /* Added in the editor, a tween starts at the current value. */
    void Reset()
    {
        UIWidget widget = GetComponent<UIWidget>();
        from = to = widget != null ? widget.alpha : 1f;
    }

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = Mathf.Lerp(from, to, factor);
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    void Reset()
    {
        from = to = transform.localPosition;
    }

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    void Reset()
    {
        from = to = transform.localScale;
    }

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}
