// Stand-in for NGUI (UITweener, TweenPosition, TweenScale, TweenColor, TweenAlpha, TweenRotation, TypewriterEffect):
// tweens move their value over the frames of the frame loop (their Update) and run onFinished when done; the typewriter
// reveals its label's text a few characters a frame.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public static UITweener current;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public float timeScale = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    bool mStarted;
    float mStartTime, mDuration, mAmountPerDelta = 1000f, mFactor;

    float amountPerDelta
    {
        get
        {
            if (duration == 0f) return 1000f;
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    protected virtual void Start() => DoUpdate();

    protected virtual void Update() => DoUpdate();

    void OnDisable() => mStarted = false;

    void DoUpdate()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        if (!mStarted) { delta = 0f; mStarted = true; mStartTime = time + delay; }
        if (time < mStartTime) return;
        mFactor += duration == 0f ? 1f : amountPerDelta * delta * timeScale;
        if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (current == this) return;
            UITweener before = current;
            current = this;
            List<EventDelegate> run = onFinished;
            onFinished = new List<EventDelegate>();
            EventDelegate.Execute(run);
            foreach (EventDelegate ed in run) if (ed != null && !ed.oneShot) EventDelegate.Add(onFinished, ed, false);
            current = before;
        }
        else Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del) => EventDelegate.Add(onFinished, del);
    public void AddOnFinished(EventDelegate.Callback del, bool oneShot) => EventDelegate.Add(onFinished, del, oneShot);

    /// <summary>
    /// The factor reaches OnUpdate only clamped to 0..1 in this stub, unlike NGUI's tweener, which
    /// also passes it through its easing method and animation curve.
    /// </summary>
    public void Sample(float factor, bool isFinished) => OnUpdate(Mathf.Clamp01(factor), isFinished);

    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        if (!enabled) { enabled = true; mStarted = false; }
        DoUpdate();
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Replay()
    {
        ResetToBeginning();
        PlayForward();
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // The object's tween of this kind (added if missing), restarted from the beginning over the duration.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.AddMissingComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.duration = duration;
        comp.mDuration = duration;
        comp.delay = 0f;
        comp.mAmountPerDelta = duration > 0f ? Mathf.Abs(1f / duration) : 1000f;
        comp.style = Style.Once;
        comp.onFinished.Clear();
        comp.enabled = true;
        return comp;
    }

    protected static void Finish(UITweener tw, float duration)
    {
        if (duration > 0f) return;
        tw.Sample(1f, true);
        tw.enabled = false;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    public Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }

    protected override void OnUpdate(float factor, bool isFinished) => value = from * (1f - factor) + to * factor;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        Finish(comp, duration);
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }

    protected override void OnUpdate(float factor, bool isFinished) => value = from * (1f - factor) + to * factor;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        Finish(comp, duration);
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor, bool isFinished) =>
        transform.localRotation = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    public Color value
    {
        // Only a UIWidget on this object is read or coloured in this stub, unlike NGUI's
        // TweenColor, which also drives a SpriteRenderer, a renderer's material or a Light.
        get { var w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; }
        set { var w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Color.Lerp(from, to, factor);

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        var comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        Finish(comp, duration);
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    public float value
    {
        // Only a UIRect on this object is read or faded in this stub, unlike NGUI's TweenAlpha,
        // which also drives a SpriteRenderer or a material.
        get { var r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
        set { var r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) => value = Mathf.Lerp(from, to, factor);
}

public class TypewriterEffect : MonoBehaviour
{
    public static TypewriterEffect current;
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    UILabel mLabel;
    string mFullText = "";
    int mCurrentOffset;
    float mNextChar;
    bool mReset = true, mActive;

    public bool isActive => mActive;

    public void ResetToBeginning()
    {
        Finish();
        mReset = true;
        mActive = true;
        mNextChar = 0f;
        mCurrentOffset = 0;
        Update();
    }

    // Shows the whole text at once and runs onFinished.
    public void Finish()
    {
        if (!mActive) return;
        mActive = false;
        if (!mReset && mLabel != null)
        {
            mCurrentOffset = mFullText.Length;
            mLabel.text = mFullText;
        }
        Done();
    }

    void OnEnable() { mReset = true; mActive = true; }

    void OnDisable() => Finish();

    void Update()
    {
        if (!mActive) return;
        if (mReset)
        {
            mCurrentOffset = 0;
            mReset = false;
            mLabel = GetComponent<UILabel>();
            mFullText = mLabel != null ? mLabel.processedText : "";
        }
        if (string.IsNullOrEmpty(mFullText)) return;
        float now = Time.realtimeSinceStartup;
        charsPerSecond = Mathf.Max(1, charsPerSecond);
        while (mCurrentOffset < mFullText.Length && mNextChar <= now)
        {
            // Codes are always skipped whole in this stub, unlike NGUI's typewriter, which skips
            // them only when the label's encoding support is on.
            mCurrentOffset = SkipCodes(mFullText, mCurrentOffset) + 1;
            if (mCurrentOffset > mFullText.Length) break;
            mNextChar = (mNextChar == 0f ? now : mNextChar) + 1f / charsPerSecond;
            mLabel.text = mFullText.Substring(0, mCurrentOffset);
        }
        if (mCurrentOffset < mFullText.Length) return;
        mLabel.text = mFullText;
        mActive = false;
        Done();
    }

    void Done()
    {
        current = this;
        EventDelegate.Execute(onFinished);
        current = null;
    }

    // NGUI's colour and style codes ([ff0000], [-], [b], [/url]...) appear whole, not a character at a time.
    static int SkipCodes(string text, int offset)
    {
        while (offset < text.Length && text[offset] == '[')
        {
            int end = text.IndexOf(']', offset);
            if (end < 0 || end - offset > 9) break;
            string code = text.Substring(offset + 1, end - offset - 1);
            if (!System.Text.RegularExpressions.Regex.IsMatch(code, "^(-|/?[biusc]|/?su[bp]|/url|url=.*|[0-9a-fA-F]{6}|[0-9a-fA-F]{8})$")) break;
            offset = end + 1;
        }
        return offset;
    }
}
