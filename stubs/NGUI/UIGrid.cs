// Stand-in for NGUI (UIWidgetContainer, UIGrid, UITable, UIScrollView, UIWrapContent, SpringPanel, SpringPosition): the
// layout side, doing NGUI's arithmetic on the transforms and the widgets' rectangles: grids and tables place their
// children, scroll views move their panel's content and clip offset, wrap contents recycle items, springs ease to targets.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical, CellSnap }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool animateSmoothly;
    public bool hideInactive;
    public System.Comparison<Transform> onCustomSort;
    bool mReposition;

    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    protected virtual void Start()
    {
        bool smooth = animateSmoothly;
        animateSmoothly = false;
        Reposition();
        animateSmoothly = smooth;
        enabled = false;
    }

    protected virtual void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
        {
            if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.Compare(a.name, b.name));
            else if (sorting == Sorting.Horizontal) list.Sort(SortHorizontal);
            else if (sorting == Sorting.Vertical) list.Sort(SortVertical);
            else if (onCustomSort != null) list.Sort(onCustomSort);
        }
        return list;
    }

    internal static int SortHorizontal(Transform a, Transform b) => a.localPosition.x.CompareTo(b.localPosition.x);
    internal static int SortVertical(Transform a, Transform b) => b.localPosition.y.CompareTo(a.localPosition.y);

    // Rows of maxPerLine cells (columns when vertical) from the top left, shifted so the pivot sits at the origin.
    public virtual void Reposition()
    {
        mReposition = false;
        List<Transform> list = GetChildList();
        int x = 0, y = 0, maxX = 0, maxY = 0;
        foreach (Transform t in list)
        {
            Vector3 pos = t.localPosition;
            if (arrangement == Arrangement.CellSnap)
            {
                if (cellWidth > 0) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
                if (cellHeight > 0) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
            }
            else pos = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, pos.z)
                : new Vector3(cellWidth * y, -cellHeight * x, pos.z);
            if (animateSmoothly && (pos - t.localPosition).sqrMagnitude > 0.0001f) SpringPosition.Begin(t.gameObject, pos, 15f);
            else t.localPosition = pos;
            maxX = Mathf.Max(maxX, x);
            maxY = Mathf.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
        if (pivot == UIWidget.Pivot.TopLeft) return;
        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        float fx, fy;
        if (arrangement == Arrangement.Horizontal)
        {
            fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
            fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
        }
        else
        {
            fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
            fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
        }
        foreach (Transform t in list)
        {
            var sp = t.GetComponent<SpringPosition>();
            if (sp != null && sp.enabled) { sp.target.x -= fx; sp.target.y -= fy; }
            else t.localPosition -= new Vector3(fx, fy, 0f);
        }
    }
}

public class UITable : UIWidgetContainer
{
    public enum Direction { Down, Up }

    public int columns;
    public Direction direction = Direction.Down;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
    public bool hideInactive = true;
    public Vector2 padding = Vector2.zero;
    bool mReposition;

    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    protected virtual void Start() { Reposition(); enabled = false; }

    protected virtual void LateUpdate()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    // Children in a grid of `columns` (0: one row), each cell as large as its column and row's widest and tallest bounds.
    public virtual void Reposition()
    {
        mReposition = false;
        var children = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf) children.Add(t);
        if (children.Count == 0) return;
        int rows = columns > 0 ? children.Count / columns + 1 : 1;
        int cols = columns > 0 ? columns : children.Count;
        var cellBounds = new Bounds[rows, cols];
        var colBounds = new Bounds[cols];
        var rowBounds = new Bounds[rows];
        int x = 0, y = 0;
        foreach (Transform t in children)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t, !hideInactive);
            b.min = Vector3.Scale(b.min, t.localScale);
            b.max = Vector3.Scale(b.max, t.localScale);
            cellBounds[y, x] = b;
            colBounds[x].Encapsulate(b);
            rowBounds[y].Encapsulate(b);
            if (++x >= columns && columns > 0) { x = 0; ++y; }
        }
        x = y = 0;
        float xOffset = 0f, yOffset = 0f;
        Vector2 po = NGUIMath.GetPivotOffset(cellAlignment);
        foreach (Transform t in children)
        {
            Bounds b = cellBounds[y, x], col = colBounds[x], row = rowBounds[y];
            Vector3 pos = t.localPosition;
            pos.x = xOffset + b.extents.x - b.center.x;
            pos.x -= Mathf.Lerp(0f, b.max.x - b.min.x - col.max.x + col.min.x, po.x) - padding.x;
            if (direction == Direction.Down)
            {
                pos.y = -yOffset - b.extents.y - b.center.y;
                pos.y += Mathf.Lerp(b.max.y - b.min.y - row.max.y + row.min.y, 0f, po.y) - padding.y;
            }
            else
            {
                pos.y = yOffset + b.extents.y - b.center.y;
                pos.y -= Mathf.Lerp(0f, b.max.y - b.min.y - row.max.y + row.min.y, po.y) - padding.y;
            }
            xOffset += col.size.x + padding.x * 2f;
            t.localPosition = pos;
            if (++x >= columns && columns > 0) { x = 0; ++y; xOffset = 0f; yOffset += row.size.y + padding.y * 2f; }
        }
        if (pivot == UIWidget.Pivot.TopLeft) return;
        po = NGUIMath.GetPivotOffset(pivot);
        Bounds all = NGUIMath.CalculateRelativeWidgetBounds(transform);
        var shift = new Vector3(Mathf.Lerp(0f, all.size.x, po.x), Mathf.Lerp(-all.size.y, 0f, po.y), 0f);
        foreach (Transform t in children) t.localPosition -= shift;
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public enum DragEffect { None, Momentum, MomentumAndSpring }

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    UIPanel mPanel;
    Bounds mBounds;
    bool mCalculatedBounds, mPressed, mDragStarted;

    public UIPanel panel => mPanel != null ? mPanel : mPanel = GetComponent<UIPanel>();

    public bool isDragging => mPressed && mDragStarted;
    public bool canMoveHorizontally => movement != Movement.Vertical;
    public bool canMoveVertically => movement != Movement.Horizontal;

    // The content's widgets, in the scroll view's space.
    public Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds) { mCalculatedBounds = true; mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
            return mBounds;
        }
    }

    public void InvalidateBounds() => mCalculatedBounds = false;

    // Brings the content's corner named by contentPivot to the same corner of the clip region.
    public void ResetPosition()
    {
        if (!NGUITools.GetActive(this)) return;
        mCalculatedBounds = false;
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        SetDragAmount(pv.x, 1f - pv.y, true);
    }

    // 0..1 along each axis of the content's range, 0 being the left/top.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (panel == null) return;
        DisableSpring();
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;
        Vector4 clip = panel.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        float left = b.min.x + hx, right = b.max.x - hx, bottom = b.min.y + hy, top = b.max.y - hy;
        if (panel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            left -= panel.clipSoftness.x;
            right += panel.clipSoftness.x;
            bottom -= panel.clipSoftness.y;
            top += panel.clipSoftness.y;
        }
        float ox = Mathf.Lerp(left, right, x), oy = Mathf.Lerp(top, bottom, y);
        if (!updateScrollbars)
        {
            Vector3 pos = transform.localPosition;
            if (canMoveHorizontally) pos.x += clip.x - ox;
            if (canMoveVertically) pos.y += clip.y - oy;
            transform.localPosition = pos;
        }
        if (canMoveHorizontally) clip.x = ox;
        if (canMoveVertically) clip.y = oy;
        Vector4 cr = panel.baseClipRegion;
        panel.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);
    }

    public bool RestrictWithinBounds(bool instant) => RestrictWithinBounds(instant, true, true);

    // Moves (or springs) the content back inside the clip region; true if it had to.
    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        if (panel == null) return false;
        Bounds b = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (!horizontal) constraint.x = 0f;
        if (!vertical) constraint.y = 0f;
        if (constraint.sqrMagnitude <= 0.1f) return false;
        if (!instant && dragEffect == DragEffect.MomentumAndSpring)
        {
            Vector3 pos = transform.localPosition + constraint;
            SpringPanel.Begin(panel.gameObject, new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z), 8f);
        }
        else MoveRelative(constraint);
        return true;
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        Vector2 co = panel.clipOffset;
        panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
    }

    void DisableSpring()
    {
        var sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    /// <summary>
    /// NGUI's Press clears the cached bounds on every press; this one keeps them. The restriction
    /// on release therefore uses the rectangle last computed, unless InvalidateBounds or
    /// ResetPosition ran in between.
    /// </summary>
    internal void Press(bool pressed)
    {
        mPressed = pressed;
        if (pressed) { DisableSpring(); return; }
        if (restrictWithinPanel && panel.clipping != UIDrawCall.Clipping.None)
            RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
        mDragStarted = false;
    }

    internal void Drag(Vector2 delta)
    {
        mDragStarted = true;
        // The delta moves the content one to one, and movement stops when the touch is released.
        // NGUI's Drag projects the touch onto the panel's plane and builds momentum that keeps
        // scrolling afterwards. It also damps movement past the edges when the drag effect
        // springs.
        MoveRelative(new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f));
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public bool cullContent = true;
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;
    protected UIPanel mPanel;
    protected UIScrollView mScroll;
    protected bool mHorizontal;
    protected bool mFirstTime = true;
    protected List<Transform> mChildren = new List<Transform>();

    protected virtual void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
        if (mScroll != null) mScroll.panel.onClipMove = OnMove;
        mFirstTime = false;
    }

    protected virtual void OnMove(UIPanel panel) => WrapContent();

    public void SortBasedOnScrollMovement()
    {
        if (!CacheScrollView()) return;
        mChildren.Clear();
        foreach (Transform t in transform) mChildren.Add(t);
        mChildren.Sort(mHorizontal ? UIGrid.SortHorizontal : UIGrid.SortVertical);
        ResetChildPositions();
    }

    protected bool CacheScrollView()
    {
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
        if (mScroll == null || mScroll.movement == UIScrollView.Movement.Unrestricted) return false;
        mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
        return true;
    }

    public virtual void ResetChildPositions()
    {
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            UpdateItem(t, i);
        }
    }

    // Items that left the visible area by more than half the list jump to its other end and get their new index.
    public virtual void WrapContent()
    {
        if (mPanel == null || mScroll == null) return;
        float extents = itemSize * mChildren.Count * 0.5f, ext2 = extents * 2f;
        Vector3[] corners = mPanel.worldCorners;
        for (int i = 0; i < 4; i++) corners[i] = transform.InverseTransformPoint(corners[i]);
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
        int axis = mHorizontal ? 0 : 1;
        float min = corners[0][axis] - itemSize, max = corners[2][axis] + itemSize;
        bool allWithinRange = true;
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            float distance = t.localPosition[axis] - center[axis];
            if (distance < -extents || distance > extents)
            {
                Vector3 pos = t.localPosition;
                pos[axis] += distance < 0f ? ext2 : -ext2;
                int realIndex = Mathf.RoundToInt(pos[axis] / itemSize);
                if (minIndex == maxIndex || minIndex <= realIndex && realIndex <= maxIndex)
                {
                    t.localPosition = pos;
                    UpdateItem(t, i);
                }
                else allWithinRange = false;
            }
            else if (mFirstTime) UpdateItem(t, i);
            if (cullContent)
            {
                float p = t.localPosition[axis];
                bool visible = p > min && p < max;
                // Every item outside the range is deactivated here, even one that is being
                // pressed. NGUI's UIWrapContent leaves a pressed item's active state alone.
                if (t.gameObject.activeSelf != visible) t.gameObject.SetActive(visible);
            }
        }
        mScroll.restrictWithinPanel = !allWithinRange;
        mScroll.InvalidateBounds();
    }

    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem == null) return;
        float p = mHorizontal ? item.localPosition.x : item.localPosition.y;
        onInitializeItem(item.gameObject, index, Mathf.RoundToInt(p / itemSize));
    }
}

[RequireComponent(typeof(UIPanel))]   // as NGUI's: the spring moves a panel
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public static SpringPanel current;
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.AddMissingComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    // The panel's content eases toward the target; its clip offset moves the other way so the view follows.
    void Update()
    {
        var panel = GetComponent<UIPanel>();
        Vector3 before = transform.localPosition;
        Vector3 after = SpringPosition.SpringLerp(before, target, strength, Time.unscaledDeltaTime);
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) { after = target; enabled = false; }
        transform.localPosition = after;
        if (panel != null)
        {
            Vector3 offset = after - before;
            Vector2 co = panel.clipOffset;
            panel.clipOffset = new Vector2(co.x - offset.x, co.y - offset.y);
        }
        if (done && onFinished != null) { current = this; onFinished(); current = null; }
    }
}

public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;
    float mThreshold;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.AddMissingComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.mThreshold = 0f;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 pos = transform.localPosition;
        if (mThreshold == 0f) mThreshold = (target - pos).sqrMagnitude * 0.00001f;
        transform.localPosition = SpringLerp(pos, target, strength, Time.deltaTime);
        if (mThreshold < (target - transform.localPosition).sqrMagnitude) return;
        transform.localPosition = target;
        enabled = false;
        onFinished?.Invoke();
    }

    // NGUI's frame-rate independent spring: one lerp step per millisecond.
    internal static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        int ms = Mathf.RoundToInt(Mathf.Min(deltaTime, 1f) * 1000f);
        float step = 0.001f * strength, cumulative = 0f;
        for (int i = 0; i < ms; i++) cumulative = Mathf.Lerp(cumulative, 1f, step);
        return Vector3.Lerp(from, to, cumulative);
    }
}
