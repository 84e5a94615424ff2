// Stand-in for NGUI (UIInput, UIProgressBar, UISlider, UIToggle): the controls keep their value, show it on their
// widgets and run their onChange delegates when it changes. Typing and dragging come through the scripts that set them.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum InputType { Standard, AutoCorrect, Password }

    public UILabel label;
    public InputType inputType = InputType.Standard;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mValue = "";
    string mDefaultText = "";
    int mSelectionStart, mSelectionEnd;

    public string defaultText { get => mDefaultText; set { mDefaultText = value ?? ""; UpdateLabel(); } }

    public string value
    {
        get => mValue;
        set
        {
            value ??= "";
            if (mValue == value) return;
            mValue = value;
            mSelectionStart = mSelectionEnd = value.Length;
            UpdateLabel();
            // onChange runs here without setting any static current input, unlike NGUI's UIInput,
            // which sets UIInput.current while its onChange delegates run.
            EventDelegate.Execute(onChange);
        }
    }

    public int selectionStart { get => mSelectionStart; set => mSelectionStart = Mathf.Clamp(value, 0, mValue.Length); }
    public int selectionEnd { get => mSelectionEnd; set => mSelectionEnd = Mathf.Clamp(value, 0, mValue.Length); }

    // The label shows the value (stars for a password), or the default text when there is none.
    public void UpdateLabel()
    {
        if (label == null) return;
        if (string.IsNullOrEmpty(mValue)) label.text = mDefaultText;
        else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
    }

    void Awake()
    {
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null && string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
    }
}

public class UIProgressBar : UIWidgetContainer
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished;
    public Transform thumb;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] protected UIWidget mBG;
    [SerializeField] protected UIWidget mFG;
    [SerializeField] protected float mValue = 1f;
    [SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

    public UIWidget foregroundWidget { get => mFG; set { mFG = value; ForceUpdate(); } }
    public UIWidget backgroundWidget { get => mBG; set { mBG = value; ForceUpdate(); } }
    public FillDirection fillDirection { get => mFill; set { mFill = value; ForceUpdate(); } }

    // 0..1, snapped to the steps when there are any.
    public float value
    {
        get => numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue;
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            if (before == this.value) return;
            ForceUpdate();
            if (NGUITools.GetActive(this)) EventDelegate.Execute(onChange);
        }
    }

    public float alpha
    {
        get => mFG != null ? mFG.alpha : mBG != null ? mBG.alpha : 1f;
        set
        {
            if (mFG != null) mFG.alpha = value;
            if (mBG != null) mBG.alpha = value;
            var thumbWidget = thumb != null ? thumb.GetComponent<UIWidget>() : null;
            if (thumbWidget != null) thumbWidget.alpha = value;
        }
    }

    bool isHorizontal => mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft;
    bool isInverted => mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom;

    // A filled sprite shows the value as its fill amount; the thumb sits at the value along the bar.
    public void ForceUpdate()
    {
        float v = value;
        // A foreground that is not a filled sprite is left unchanged in this stub, unlike NGUI's
        // progress bar, which shrinks such a widget's draw region to match the value.
        if (mFG is UIBasicSprite sprite && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = v;
        UIWidget bar = mBG != null ? mBG : mFG;
        if (thumb == null || bar == null) return;
        Vector3[] c = bar.worldCorners;
        float t = isInverted ? 1f - v : v;
        thumb.position = isHorizontal
            ? Vector3.Lerp(Vector3.Lerp(c[0], c[1], 0.5f), Vector3.Lerp(c[2], c[3], 0.5f), t)
            : Vector3.Lerp(Vector3.Lerp(c[0], c[3], 0.5f), Vector3.Lerp(c[1], c[2], 0.5f), t);
    }

    protected virtual void Start() => ForceUpdate();
}

public class UISlider : UIProgressBar { }

public class UIToggle : UIWidgetContainer
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    public static UIToggle current;
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mIsActive;

    public bool value { get => mIsActive; set => Set(value); }

    // In a group, turning one toggle on turns the others off.
    public void Set(bool state, bool notify = true)
    {
        if (mIsActive == state) return;
        if (state && group != 0)
            foreach (UIToggle other in list.ToArray())
                if (other && other != this && other.group == group && other.mIsActive) other.Set(false, notify);
        // Only the flag changes in this stub, unlike NGUI's UIToggle, which also shows or hides
        // its active sprite and plays its active animation.
        mIsActive = state;
        if (!notify || current != null) return;
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }

    void OnEnable() => list.Add(this);
    void OnDisable() => list.Remove(this);

    void OnClick()
    {
        if (enabled && UICamera.currentTouchID != -2 && (group == 0 || !mIsActive)) value = !mIsActive;
    }
}
