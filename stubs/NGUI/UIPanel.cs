// Stand-in for NGUI (UIPanel, UIRoot): a panel holds its widgets, alpha and clip region (moved by scroll views and
// springs); it hands render queues to the renderers it manages in depth order. The root scales the UI by its offset.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public int sortingOrder;
    public int startingRenderQueue = 3000;
    public Vector2 clipSoftness = new Vector2(4f, 4f);
    public Texture2D clipTexture;
    [System.NonSerialized] public List<UIWidget> widgets = new List<UIWidget>();

    [SerializeField] float mAlpha = 1f;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;
    readonly List<IUIDepthControl> depthControls = new List<IUIDepthControl>();

    public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
    public UIDrawCall.Clipping clipping { get => mClipping; set => mClipping = value; }
    public bool hasClipping => mClipping == UIDrawCall.Clipping.SoftClip || mClipping == UIDrawCall.Clipping.TextureMask;

    public Vector4 baseClipRegion
    {
        get => mClipRange;
        set { if (mClipRange != value) { mClipRange = value; onClipMove?.Invoke(this); } }
    }

    public Vector2 clipOffset
    {
        get => mClipOffset;
        set { if (mClipOffset != value) { mClipOffset = value; onClipMove?.Invoke(this); } }
    }

    // The visible area in the panel's space: the clip region moved by the offset, or the screen when nothing clips.
    public Vector4 finalClipRegion => mClipping != UIDrawCall.Clipping.None
        ? new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w)
        : new Vector4(0f, 0f, Screen.width, Screen.height);

    public override Vector3[] worldCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - cr.z * 0.5f, y0 = cr.y - cr.w * 0.5f, x1 = x0 + cr.z, y1 = y0 + cr.w;
            var c = new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
            for (int i = 0; i < 4; i++) c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }

    public bool IsVisible(Vector3 worldPos)
    {
        if (mAlpha < 0.001f) return false;
        if (mClipping == UIDrawCall.Clipping.None || mClipping == UIDrawCall.Clipping.ConstrainButDontClip) return true;
        Vector3 p = transform.InverseTransformPoint(worldPos);
        Vector4 cr = finalClipRegion;
        return Mathf.Abs(p.x - cr.x) <= cr.z * 0.5f && Mathf.Abs(p.y - cr.y) <= cr.w * 0.5f;
    }

    // The offset that brings the rectangle (in the panel's space) inside the clip region.
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
        return NGUIMath.ConstrainRect(min, max, new Vector2(cr.x - hx, cr.y - hy), new Vector2(cr.x + hx, cr.y + hy));
    }

    public void AddUIRenderQueueManage(IUIDepthControl control) { if (!depthControls.Contains(control)) depthControls.Add(control); }
    public void RemoveUIRenderQueue(IUIDepthControl control) => depthControls.Remove(control);

    // Widgets are drawn in depth order, one render queue each from the panel's start.
    void LateUpdate()
    {
        if (depthControls.Count == 0) return;
        var order = new List<UIWidget>(widgets);
        order.Sort((a, b) => a.depth.CompareTo(b.depth));
        foreach (IUIDepthControl c in depthControls.ToArray())
        {
            int index = c is UIWidget w ? order.IndexOf(w) : -1;
            c.SetRenderQueue(sortingOrder, startingRenderQueue + Mathf.Max(index, 0));
        }
    }
}

public class UIRoot : MonoBehaviour
{
    const string ScaleOffsetKey = "K_SP_SDO";
    static float? sScaleOffset;

    public int manualHeight = 720;

    // The player's saved scale adjustment of the whole UI, and a preview of one.
    public static float GetShiPeiUIRootScaleOffset() => PlayerPrefs.GetFloat(ScaleOffsetKey, 0f);

    public static void SetShiPeiUIRootScaleOffset(float offset)
    {
        PlayerPrefs.SetFloat(ScaleOffsetKey, offset);
        sScaleOffset = offset;
    }

    public static void SetScaleOffset(float offset) => sScaleOffset = offset;

    void Start() => Update();

    void Update()
    {
        sScaleOffset ??= GetShiPeiUIRootScaleOffset();
        float s = 2f / Mathf.Max(manualHeight, 1) * (1f + sScaleOffset.Value);
        transform.localScale = new Vector3(s, s, s);
    }
}
