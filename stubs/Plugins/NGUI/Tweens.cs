// Stand-in for NGUI 2.x tweens (UITweener, TweenScale, TweenColor): linear, Update driven in simulated time; see README.md.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public delegate void OnFinished(UITweener tween);

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay = 0f;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    float mAmountPerDelta = 1f;
    float mFactor = 0f;
    bool mStarted = false;
    float mStartTime = 0f;
    float mLastRealTime = 0f;

    public float tweenFactor
    {
        get { return mFactor; }
    }

    float amountPerDelta
    {
        get
        {
            float a = duration > 0f ? 1f / duration : 1000f;
            return mAmountPerDelta < 0f ? -a : a;
        }
    }

    protected void OnEnable()
    {
        mLastRealTime = Time.realtimeSinceStartup;
    }

    protected void Update()
    {
        float real = Time.realtimeSinceStartup;
        float delta = ignoreTimeScale ? real - mLastRealTime : Time.deltaTime;
        float time = ignoreTimeScale ? real : Time.time;
        mLastRealTime = real;

        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime)
        {
            return;
        }

        mAmountPerDelta = amountPerDelta;
        mFactor += mAmountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= Mathf.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor, true);

            if (onFinished != null)
            {
                onFinished(this);
            }
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
            // Stays enabled only if a handler above played it again.
            if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
            {
                enabled = false;
            }
        }
        else
        {
            OnUpdate(mFactor, false);
        }
    }

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward)
        {
            mAmountPerDelta = -mAmountPerDelta;
        }
        enabled = true;
    }

    public void Reset()
    {
        mStarted = false;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
        OnUpdate(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished = null;
        comp.enabled = true;
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    Color mColor = Color.white;

    // The color of the widget on this object or below it, as NGUI's TweenColor tints it.
    public Color color
    {
        get
        {
            UIWidget w = GetComponentInChildren<UIWidget>();
            // With no widget this returns the last color set, white at first, where NGUI's
            // TweenColor reads a renderer's material or light color instead.
            return w != null ? w.color : mColor;
        }
        set
        {
            UIWidget w = GetComponentInChildren<UIWidget>();
            if (w != null)
            {
                w.color = value;
            }
            mColor = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = color;
        if (duration <= 0f)
        {
            comp.OnUpdate(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
