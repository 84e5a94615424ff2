/*
 * Lays out the active children in a grid of variable-size cells, limited to the x axis, the y axis
 * or both. It then moves this transform so that the children's combined widget center sits on the
 * parent's origin along the chosen axes. It also runs in edit mode. ResetPosition is called every
 * LateUpdate when isUpdate is set, and otherwise once on enable. Setting isShouDong stops both
 * automatic calls, leaving ResetPosition to be called by hand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ZiDongDuiqiUITable : MonoBehaviour
{

    [SerializeField]
    private DuiQiStyle DuiQiStyle = DuiQiStyle.ForXY;

    [SerializeField]
    private bool isUpdate = true;


    [SerializeField]
    [HideInInspector]
    public bool IsReposition;

    [SerializeField]
    [HideInInspector]
    public int columns;
    
    [SerializeField]
    [HideInInspector]
    public Vector2 padding = Vector2.zero;

    private Vector3 CurWorldCenter;

    [SerializeField]
    [HideInInspector]
    public UITable.Direction direction;
    [SerializeField]
    [HideInInspector]
    public UIWidget.Pivot cellAlignment;
    [SerializeField]
    [HideInInspector]
    public UIWidget.Pivot pivot;
    [SerializeField] private bool isShouDong;

    /// <summary>
    /// When set, the x position is forced to 0 and only y can be centered.
    /// </summary>
    [SerializeField] private bool ShuDuiqi = false;

    private void OnEnable()
    {
        if (!isUpdate)
        {
            if (!isShouDong)
            {
                ResetPosition();
            }
        }
    }

    void LateUpdate()
    {
        if (isUpdate)
        {
            if (!isShouDong)
            {
                ResetPosition();
            }
        }
    }

    public void ResetPosition()
    {
        List<Transform> list = GetChildList();

        if (list.Count > 0)
        {
            RepositionVariableSize(list);
        }

        // The center is measured after the layout pass, so centering uses the children's final
        // positions.
        CurWorldCenter = NGUIMathTool.S_GetTraChildsWidgetCenterWorldPositon(transform);

        // The center is taken into the parent's space. Subtracting it from the local position
        // moves it onto the parent's origin: a local y of 10 with the center at y 4 gives 6.
        var parentCenter = transform.parent.transform.InverseTransformPoint(new Vector3(CurWorldCenter.x, CurWorldCenter.y, 0));

        if (ShuDuiqi)
        {
            if (DuiQiStyle == DuiQiStyle.ForXY || DuiQiStyle == DuiQiStyle.ForY)
            {
                var yy = (float)Math.Round((this.transform.localPosition.y - parentCenter.y), 2);
                this.transform.localPosition = new Vector3(0, yy, transform.localPosition.z);
            }
            else
            {
                // Under ShuDuiqi with the ForX style, y is only rounded to two decimals, not
                // centered.
                var xx = (float)Math.Round((this.transform.localPosition.y), 2);
                this.transform.localPosition = new Vector3(0, xx, transform.localPosition.z);
            }
        }
        else
        {
            if (DuiQiStyle == DuiQiStyle.ForY)
            {
                var yy = (float)Math.Round((this.transform.localPosition.y - parentCenter.y), 2);
                this.transform.localPosition = new Vector3(transform.localPosition.x, yy, transform.localPosition.z);
            }
            else if (DuiQiStyle == DuiQiStyle.ForX)
            {
                // For ForX, y is only rounded while x is centered.
                var xx = (float)Math.Round((this.transform.localPosition.y), 2);
                var yy = (float)
                    Math.Round((this.transform.localPosition.x - parentCenter.x), 2);
                this.transform.localPosition = new Vector3(yy, xx, transform.localPosition.z);
            }
            else
            {
                var yy = (float)Math.Round((this.transform.localPosition.y - parentCenter.y), 2);
                var xx = (float)Math.Round((this.transform.localPosition.x - parentCenter.x), 2);
                this.transform.localPosition = new Vector3(xx, yy, transform.localPosition.z);
            }
        }
    }


    /// <summary>
    /// Only active children are collected, so inactive ones are neither placed nor counted.
    /// </summary>
    List<Transform> GetChildList()
    {
        Transform myTrans = this.transform;
        List<Transform> list = new List<Transform>();

        for (int i = 0; i < myTrans.childCount; i++)
        {
            Transform child = myTrans.GetChild(i);

            if (child && NGUITools.GetActive(child.gameObject))
            {
                list.Add(child);
            }
        }

        return list;
    }

    protected void RepositionVariableSize(List<Transform> children)
    {
        float xOffset = 0f;
        float yOffset = 0f;
        // Rows are children/columns+1: 5 children in 2 columns give 3 rows, and 4 children also
        // give 3, leaving the last row empty. Columns of zero or less put every child in one row.
        int rows = (columns > 0) ? (children.Count / columns + 1) : 1;
        int cols = (columns > 0) ? columns : children.Count;
        Bounds[,] cellBounds = new Bounds[rows, cols];
        Bounds[] colBounds = new Bounds[cols];
        Bounds[] rowBounds = new Bounds[rows];
        int x = 0;
        int y = 0;
        int i = 0;
        int count = children.Count;

        while (i < count)
        {
            Transform child = children[i];
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(child);
            Vector3 localScale = child.localScale;
            // Bounds are scaled by the child's local scale, so cells reflect the size as drawn.
            bounds.min = Vector3.Scale(bounds.min, localScale);
            bounds.max = Vector3.Scale(bounds.max, localScale);
            cellBounds[y, x] = bounds;
            // Column and row bounds start as default bounds at the origin and grow around every
            // cell in them. The widest cell in a column and the tallest in a row set the spacing.
            colBounds[x].Encapsulate(bounds);
            rowBounds[y].Encapsulate(bounds);
            
            // With columns zero or less x never wraps, so every child stays in row 0.
            if (++x >= columns && columns > 0)
            {
                x = 0;
                y++;
            }
            
            i++;
        }
        
        x = 0;
        y = 0;
        
        Vector2 pivotOffset = NGUIMath.GetPivotOffset(cellAlignment);
        
        int j = 0;
        int count2 = children.Count;
        
        while (j < count2)
        {
            Transform child = children[j];
            
            Bounds cell = cellBounds[y, x];
            Bounds col = colBounds[x];
            Bounds row = rowBounds[y];
            Vector3 pos = child.localPosition;

            if (DuiQiStyle == DuiQiStyle.ForXY || DuiQiStyle == DuiQiStyle.ForX)
            {
                // extents minus center equals -min.x, so the cell's left edge lands at xOffset.
                // The lerp then shifts it within its column by the alignment: a cell 20 wide in a
                // 50-wide column at pivot x 0.5 moves right 15, plus padding.
                pos.x = xOffset + cell.extents.x - cell.center.x;
                pos.x -= Mathf.Lerp(0f, cell.max.x - cell.min.x - col.max.x + col.min.x,
                    pivotOffset.x) - padding.x;
                pos.x = (float)Math.Round((pos.x), 2);
            }
            
            if (DuiQiStyle == DuiQiStyle.ForXY || DuiQiStyle == DuiQiStyle.ForY)
            {
                if (direction == UITable.Direction.Down)
                {
                    // Rows go downward, with each cell's top edge at -yOffset before the alignment
                    // shift within the row.
                    pos.y = -yOffset - cell.extents.y - cell.center.y;
                    pos.y += Mathf.Lerp(cell.max.y - cell.min.y - row.max.y + row.min.y,
                        0f, pivotOffset.y) - padding.y;
                }
                else
                {
                    // Otherwise rows go upward, with each cell's bottom edge at yOffset.
                    pos.y = yOffset + cell.extents.y - cell.center.y;
                    pos.y -= Mathf.Lerp(0f, cell.max.y - cell.min.y - row.max.y + row.min.y,
                        pivotOffset.y) - padding.y;
                }
                pos.y = (float)Math.Round((pos.y), 2);
            }
            
            
            if (DuiQiStyle == DuiQiStyle.ForXY || DuiQiStyle == DuiQiStyle.ForX)
            {
                // The step is the column's width, not the cell's, so columns line up across rows,
                // with padding added on both sides.
                xOffset += col.size.x + padding.x * 2f;
            }
            
            child.localPosition = pos;
            
            if (++x >= columns && columns > 0)
            {
                x = 0;
                y++;
                if (DuiQiStyle == DuiQiStyle.ForXY || DuiQiStyle == DuiQiStyle.ForX)
                {
                    xOffset = 0f;
                }
                if (DuiQiStyle == DuiQiStyle.ForXY || DuiQiStyle == DuiQiStyle.ForY)
                {
                    // yOffset only grows when a row wraps, so with columns zero or less every
                    // child shares one y offset.
                    yOffset += row.size.y + padding.y * 2f;
                }
            }
            
            j++;
        }
        
        // Shifts every child by the table's pivot point, taken from its measured bounds. For a
        // table 100 wide at pivot x 0.5, fx is 50, so each child moves left 50. TopLeft is
        // skipped.
        if (pivot != UIWidget.Pivot.TopLeft)
        {
            pivotOffset = NGUIMath.GetPivotOffset(pivot);
            float fx;
            float fy;
            Bounds tableBounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
            fx = Mathf.Lerp(0f, tableBounds.size.x, pivotOffset.x);
            fy = Mathf.Lerp(-tableBounds.size.y, 0f, pivotOffset.y);
            Transform myTrans = transform;
            
            // This pass walks all children, including the inactive ones that the layout pass left
            // out.
            for (int k = 0; k < myTrans.childCount; k++)
            {
                Transform child = myTrans.GetChild(k);
                
                SpringPosition spring = child.GetComponent<SpringPosition>();
                
                if (spring != null)
                {
                    // For a child with a SpringPosition, the shift is applied to its target rather
                    // than to its position, with the spring disabled during the edit.
                    spring.enabled = false;
                    
                    if (DuiQiStyle == DuiQiStyle.ForXY || DuiQiStyle == DuiQiStyle.ForX)
                    {
                        spring.target.x -= fx;
                    }
                    
                    if (DuiQiStyle == DuiQiStyle.ForXY || DuiQiStyle == DuiQiStyle.ForY)
                    {
                        spring.target.y -= fy;
                    }
                    
                    spring.enabled = true;
                }
                else
                {
                    Vector3 pos = child.localPosition;
                    
                    if (DuiQiStyle == DuiQiStyle.ForXY || DuiQiStyle == DuiQiStyle.ForX)
                    {
                        pos.x -= fx;
                    }
                    
                    if (DuiQiStyle == DuiQiStyle.ForXY || DuiQiStyle == DuiQiStyle.ForY)
                    {
                        pos.y -= fy;
                    }
                    
                    // Both axes are rounded here, even an axis the style leaves unshifted.
                    pos.x = (float)Math.Round((pos.x), 2);
                    pos.y = (float)Math.Round((pos.y), 2);
                    
                    child.localPosition = pos;
                    
                }
            }
        }
    }
}
