// Stand-in for NGUI (UIRect, UIWidget, UIGeometry, IUIDepthControl, UIDrawCall): widgets keep their colour, depth and a real
// rectangle (width/height around the pivot, placed by the transform) for layout and bounds math; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }
    public abstract Vector3[] worldCorners { get; }

    public UIRect parent => transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent.gameObject) : null;
    public UIRoot root => NGUITools.FindInParents<UIRoot>(gameObject);

    public bool isAnchored => leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target;

    /// <summary>
    /// This stub leaves ResetAnchors empty. NGUI's ResetAnchors caches each anchor target's UIRect
    /// and camera. Here nothing is cached, so AnchorSide looks up the target's UIWidget on every
    /// call.
    /// </summary>
    public void ResetAnchors() { }

    public void UpdateAnchors() { if (isAnchored) OnAnchor(); }

    protected virtual void OnAnchor() { }

    // The side of an anchor's target, in the space of this rect's parent.
    protected float AnchorSide(AnchorPoint a, bool horizontal)
    {
        Transform p = transform.parent;
        var w = a.target.GetComponent<UIWidget>();
        Vector3 lo = a.target.position, hi = lo;
        if (w != null) { Vector3[] c = w.worldCorners; lo = c[0]; hi = c[2]; }
        if (p != null) { lo = p.InverseTransformPoint(lo); hi = p.InverseTransformPoint(hi); }
        return horizontal ? Mathf.Lerp(lo.x, hi.x, a.relative) + a.absolute : Mathf.Lerp(lo.y, hi.y, a.relative) + a.absolute;
    }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;
    [SerializeField] protected Material mMat;
    [System.NonSerialized] Shader mShader;
    [System.NonSerialized] UIPanel mPanel;
    [System.NonSerialized] public UIDrawCall drawCall;
    [System.NonSerialized] public UIGeometry geometry = new UIGeometry();
    public bool fillGeometry = true;
    protected bool mChanged = true;

    public Color color { get => mColor; set { if (mColor != value) { mColor = value; MarkAsChanged(); } } }

    public override float alpha { get => mColor.a; set { if (mColor.a != value) { mColor.a = value; MarkAsChanged(); } } }

    // The colour without touching the alpha the widget has.
    public void SetColorNoAlpha(Color c) => color = new Color(c.r, c.g, c.b, mColor.a);

    public virtual int minWidth => 2;
    public virtual int minHeight => 2;

    public int width { get => mWidth; set => SetDimensions(value, mHeight); }
    public int height { get => mHeight; set => SetDimensions(mWidth, value); }

    public void SetDimensions(int w, int h)
    {
        w = Mathf.Max(w, minWidth);
        h = Mathf.Max(h, minHeight);
        if (w == mWidth && h == mHeight) return;
        mWidth = w;
        mHeight = h;
        MarkAsChanged();
    }

    public Pivot pivot { get => mPivot; set { if (mPivot != value) { mPivot = value; MarkAsChanged(); } } }

    public int depth { get => mDepth; set { if (mDepth != value) { mDepth = value; MarkAsChanged(); } } }

    public Vector2 pivotOffset => NGUIMath.GetPivotOffset(mPivot);

    // Bottom-left, top-left, top-right, bottom-right, around the pivot.
    public Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    public Vector3 localCenter { get { Vector3[] c = localCorners; return Vector3.Lerp(c[0], c[2], 0.5f); } }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; i++) c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }

    public virtual Material material { get => mMat; set { if (mMat != value) { mMat = value; MarkAsChanged(); } } }
    /// <summary>
    /// Setting mainTexture does nothing in this stub, unlike NGUI's base UIWidget, whose
    /// mainTexture setter throws NotImplementedException.
    /// </summary>
    public virtual Texture mainTexture { get => material != null ? material.mainTexture : null; set { } }
    public virtual Shader shader { get => mShader != null ? mShader : material != null ? material.shader : null; set => mShader = value; }

    public UIPanel panel
    {
        get { if (mPanel == null && gameObject.activeInHierarchy) CreatePanel(); return mPanel; }
        set => mPanel = value;
    }

    public virtual void MarkAsChanged() => mChanged = true;

    protected virtual void Awake() { }

    protected virtual void OnEnable() => CreatePanel();

    protected virtual void OnDisable() => RemoveFromPanel();

    protected virtual void OnDestroy() => RemoveFromPanel();

    void CreatePanel()
    {
        if (mPanel != null) return;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (mPanel == null) return;
        mPanel.widgets.Add(this);
        OnAddToPanel(mPanel);
    }

    public void RemoveFromPanel()
    {
        if (mPanel == null) return;
        UIPanel p = mPanel;
        mPanel = null;
        p.widgets.Remove(this);
        OnRemoveFromPanel(p);
    }

    public virtual void OnAddToPanel(UIPanel panel) { }
    public virtual void OnRemoveFromPanel(UIPanel panel) { }

    // Anchored sides follow their targets; the others stay where they are.
    protected override void OnAnchor()
    {
        Vector3 pos = transform.localPosition;
        Vector3[] c = localCorners;
        float lt = pos.x + c[0].x, rt = pos.x + c[2].x, bt = pos.y + c[0].y, tp = pos.y + c[2].y;
        if (leftAnchor.target) lt = AnchorSide(leftAnchor, true);
        if (rightAnchor.target) rt = AnchorSide(rightAnchor, true);
        if (bottomAnchor.target) bt = AnchorSide(bottomAnchor, false);
        if (topAnchor.target) tp = AnchorSide(topAnchor, false);
        SetDimensions(Mathf.RoundToInt(rt - lt), Mathf.RoundToInt(tp - bt));
        Vector2 po = pivotOffset;
        transform.localPosition = new Vector3(Mathf.Lerp(lt, rt, po.x), Mathf.Lerp(bt, tp, po.y), pos.z);
    }
}

public class UIGeometry
{
    public List<Vector3> verts = new List<Vector3>();
    public List<Vector2> uvs = new List<Vector2>();
    public List<Color> cols = new List<Color>();
    public List<Vector3> rtpVerts = new List<Vector3>();

    /// <summary>
    /// The generateNormals argument is ignored here, and only rtpVerts is filled. When that flag is
    /// set, NGUI's ApplyTransform also works out the panel-space normal and tangent from the same
    /// matrix.
    /// </summary>
    public void ApplyTransform(Matrix4x4 widgetToPanel, bool generateNormals)
    {
        rtpVerts.Clear();
        foreach (Vector3 v in verts) rtpVerts.Add(widgetToPanel.MultiplyPoint3x4(v));
    }
}

// A renderer whose render queue and sorting layer its panel sets, in the panel's depth order.
public interface IUIDepthControl
{
    void SetRenderQueue(int renderLayer, int renderQueue);
}

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }
}
