// Stand-in for NGUI (UICamera, UIEventListener, UIButtonScale, UIButtonOffset, UIDragScrollView, UIDragResize): the event
// side. No screen is read: a click or drag reaches an object through UICamera's internal hooks (as a player's touch would),
// which send NGUI's messages (OnPress, OnClick, OnDrag...) to all its scripts.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { None, Always, BasedOnDelta }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public GameObject current;
        public GameObject pressed;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public static MouseOrTouch controller = new MouseOrTouch();
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -100;
    static GameObject mSelected;

    public static GameObject selectedObject
    {
        get => mSelected;
        set
        {
            if (mSelected == value) return;
            GameObject before = mSelected;
            mSelected = value;
            if (before != null) Notify(before, "OnSelect", false);
            if (value != null) Notify(value, "OnSelect", true);
        }
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    // A touch pressed and released on the object: OnPress(true), OnPress(false), then OnClick unless a handler cancelled it.
    internal static void Click(GameObject go)
    {
        var touch = new MouseOrTouch { current = go, pressed = go };
        Begin(touch);
        Notify(go, "OnPress", true);
        selectedObject = go;
        Notify(go, "OnPress", false);
        if (touch.clickNotification != ClickNotification.None) Notify(go, "OnClick", null);
        End();
    }

    // A touch pressed on the object and dragged by the delta, then released.
    internal static void Drag(GameObject go, Vector2 delta)
    {
        var touch = new MouseOrTouch { current = go, pressed = go, delta = delta, clickNotification = ClickNotification.None };
        Begin(touch);
        Notify(go, "OnPress", true);
        Notify(go, "OnDragStart", null);
        Notify(go, "OnDrag", delta);
        // No OnDrop is sent when the touch is released. NGUI's UICamera sends OnDrop to the object
        // under the touch once a drag has started.
        Notify(go, "OnDragEnd", null);
        Notify(go, "OnPress", false);
        End();
    }

    static void Begin(MouseOrTouch touch)
    {
        currentTouch = touch;
        currentTouchID = -1;
    }

    static void End()
    {
        currentTouch = null;
        currentTouchID = -100;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public object parameter;
    public VoidDelegate onClick, onDragStart, onDragEnd;
    public BoolDelegate onPress, onSelect;
    public VectorDelegate onDrag;

    void OnClick() => onClick?.Invoke(gameObject);
    void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);
    void OnSelect(bool selected) => onSelect?.Invoke(gameObject, selected);
    void OnDragStart() => onDragStart?.Invoke(gameObject);
    void OnDrag(Vector2 delta) => onDrag?.Invoke(gameObject, delta);
    void OnDragEnd() => onDragEnd?.Invoke(gameObject);

    public static UIEventListener Get(GameObject go)
    {
        var listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

// While a guide freezes the buttons (isFreeze), only those let out by SetOutisFreeze(true) still react.
public class UIButtonScale : MonoBehaviour
{
    public static bool isFreeze;
    bool mOutisFreeze;

    public Transform tweenTarget;
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;
    Vector3 mScale;
    bool mStarted;

    public void SetOutisFreeze(bool isOut) => mOutisFreeze = isOut;

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled || isFreeze && !mOutisFreeze) return;
        Start();
        // On release the target returns to its starting scale. NGUI's UIButtonScale instead
        // returns to its hover scale while the pointer still highlights the button, and it also
        // reacts to hover and resets when disabled, which this stub does not.
        TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : mScale);
    }
}

public class UIButtonOffset : MonoBehaviour
{
    public static bool isFreeze;
    bool mOutisFreeze;

    public Transform tweenTarget;
    public Vector3 pressed = new Vector3(2f, -2f);
    public float duration = 0.2f;
    Vector3 mPos;
    bool mStarted;

    public void SetOutisFreeze(bool isOut) => mOutisFreeze = isOut;

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        if (tweenTarget == null) tweenTarget = transform;
        mPos = tweenTarget.localPosition;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled || isFreeze && !mOutisFreeze) return;
        Start();
        // As with the scale above, release returns to the starting position rather than to NGUI's
        // hover offset, and there is no hover or disable handling.
        TweenPosition.Begin(tweenTarget.gameObject, duration, isPressed ? mPos + pressed : mPos);
    }
}

// Drags on this object scroll the scroll view it sits in.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    void OnPress(bool pressed)
    {
        if (enabled && scrollView != null && scrollView.enabled) scrollView.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && scrollView != null && scrollView.enabled) scrollView.Drag(delta);
    }
}

// Drags on this object resize the target widget, then call onDragCallback.
public class UIDragResize : MonoBehaviour
{
    public UIWidget target;
    public System.Action onDragCallback;

    void OnDrag(Vector2 delta)
    {
        if (!enabled) return;
        // Width and height change by the rounded delta, with no pivot and no size limits. NGUI's
        // UIDragResize resizes around its pivot and clamps to its minimum and maximum width and
        // height.
        if (target != null) target.SetDimensions(target.width + Mathf.RoundToInt(delta.x), target.height - Mathf.RoundToInt(delta.y));
        onDragCallback?.Invoke();
    }
}
