/*
 * Each LateUpdate, including in edit mode, lays out the active children left to right in rows of
 * the configured column count. It then shifts this object horizontally so that the children's
 * combined widget centre lines up with the parent's origin on X. Layout uses NGUI widget bounds
 * scaled by each child's local scale. Per-column widths from a first pass drive the X positions
 * set in a second pass. When ShuDuiqi is set, the centering shift is replaced by zeroing local X,
 * and Y and Z are kept throughout.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自动排列X轴，用于Hierarchy中的目标层级调整
/// X轴需要调整的层级结构为 X轴 适配节点——> 数层节点 ——> 需要调整的目标节点
/// </summary>
[ExecuteInEditMode]
public class ZiDongDuiqiUITableForX : MonoBehaviour // 水平方向时改变X
{
    [SerializeField] [HideInInspector] public bool IsReposition; // 快捷按钮
    [SerializeField] [HideInInspector] public Vector2 padding = Vector2.zero;
    [SerializeField] bool isUpdate = true;
    [SerializeField] [HideInInspector] public int columns;
    Vector3 CurWorldCenter;

    [SerializeField] [HideInInspector] public UITable.Direction direction;
    [SerializeField] [HideInInspector] public UIWidget.Pivot cellAlignment;
    [SerializeField] [HideInInspector] public UIWidget.Pivot pivot;
    [SerializeField] bool ShuDuiqi;

    void LateUpdate()
    {
        ResetPosition();
    }

    public void ResetPosition()
    {
        var list= GetChildList();
        if (list.Count > 0)
        {
            RepositionVariableSize(list);
        }
        // The centre is recomputed after repositioning so that it reflects the new layout.
        CurWorldCenter = NGUIMathTool.S_GetTraChildsWidgetCenterWorldPositon(this.transform);

        // Converting the world centre into the parent's space shows how far the group sits from
        // the parent's origin. For example, a centre at parent x 30 with localPosition.x 10 moves
        // this object to x -20.
        var offPosition = transform.parent.transform.InverseTransformPoint(new Vector3(CurWorldCenter.x, CurWorldCenter.y,0));

        if (ShuDuiqi)
        {
            transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x - offPosition.x, transform.localPosition.y, transform.localPosition.z);
        }
    }

    List<Transform> GetChildList()
    {
        Transform ts = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < ts.childCount; ++i)
        {
            Transform t = ts.GetChild(i);
            // Inactive children are skipped and take no space in the layout. The later pivot pass
            // still shifts them.
            if (t && NGUITools.GetActive(t.gameObject)) list.Add(t);
        }

        return list;
    }

    protected void RepositionVariableSize(List<Transform> children)
    {
        float offsetX = 0f;

        // With columns set, the row count is count/columns + 1. For example, 7 children in 3
        // columns give 3 rows of 3 slots. With columns at 0 or below, every child goes into a
        // single row.
        int rows = (columns > 0) ? children.Count / columns + 1 : 1;
        int cols = (columns > 0) ? columns : children.Count;

        Bounds[,] bounds = new Bounds[rows, cols];

        // Indexed by column, this array accumulates each column's bounds across all rows, so every
        // cell in a column is advanced by that column's widest width. Default Bounds start as a
        // zero-size box at the origin, so each accumulated box also contains the origin.
        Bounds[] boundsRowHorizon = new Bounds[cols]; // 水平行数据,因为转X轴，所以需要记录的是X轴
        Bounds[] boundsColumns = new Bounds[rows];


        int x = 0, y = 0;

        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
            Vector3 scale = t.localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            bounds[y, x] = b;
            boundsRowHorizon[x].Encapsulate(b); // 水平行数据,因为转X轴，所以需要记录的是X轴
            boundsColumns[y].Encapsulate(b);
            if (++x >= columns && columns > 0) // 这个reposition是为了统一和NGUI插件保持一致而已。实际上不一致我们需要的是这个
            {
                x = 0;
                ++y;
            }
        }

        x = 0;
        y = 0;
        Vector2 pivotOffset = NGUIMath.GetPivotOffset(cellAlignment);
        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds b = bounds[y, x];
            Bounds s = boundsRowHorizon[x];

            Vector3 pos = t.localPosition;
            // Places the child so that its left bound sits at offsetX. For bounds from -20 to 60
            // (centre 20, extent 40), pos.x = offsetX + 40 - 20 = offsetX + 20, which puts the
            // child's left edge at offsetX.
            pos.x = offsetX + b.extents.x - b.center.x;
            // 在制作时，需要将需要变动的背景中重心为其自身，只有移动的父节点做为全体的重心靠近（0，0）点时，数据才是正确的
            // 这个计算的目的是，排列挨着只见的间距还有居左侧时需要保证的边距。
            pos.x -= Mathf.Lerp(0f, b.max.x - b.min.x - s.max.x + s.min.x, pivotOffset.x) - padding.x;

            // Each column moves the cursor by its width plus padding on both sides. For example, a
            // first column 100 wide with padding 5 starts the second column's cursor at 110.
            offsetX += s.size.x + padding.x * 2f;
            t.localPosition = pos;

            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
                // Only X is laid out. Each new row starts again from offsetX 0, and Y is left as
                // it was.
                offsetX = 0f;
            }
        }


        // For any pivot other than TopLeft, every child, inactive ones included, is shifted left
        // by the pivot's X fraction of this object's total width. Centre takes half the width and
        // Right takes the full width. Children with a SpringPosition have its target moved
        // instead, with the component disabled and re-enabled around the change.
        if (pivot != UIWidget.Pivot.TopLeft) // 需要手动调整一下往哪个方向填充
        {
            pivotOffset = NGUIMath.GetPivotOffset(pivot);
            Bounds br = NGUIMath.CalculateRelativeWidgetBounds(transform);
            float left = Mathf.Lerp(0f, br.size.x, pivotOffset.x);

            Transform ts = transform;
            for (int i = 0; i < ts.childCount; ++i)
            {
                Transform t = ts.GetChild(i);
                SpringPosition sp = t.GetComponent<SpringPosition>();

                if (sp != null)
                {
                    sp.enabled = false;
                    sp.target.x -= left;
                    sp.enabled = true;
                }
                else
                {
                    Vector3 pos = t.localPosition;
                    pos.x -= left;
                    t.localPosition = pos;
                }
            }
        }
    }
}
