/*
 * One row of item views assigned in the inspector; callers fetch items by index, request a grid
 * reposition, or hide the row.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class YuRenLianChouItemRow : ViewBase
{
    [SerializeField] private List<YuRenLianKaiItemUIViewModel> ItemModels;
    [SerializeField] private UIGrid grid;

    public YuRenLianKaiItemUIViewModel GetItem(int index)
    {
        return ItemModels[index];
    }
    
    public void SortGrid()
    {
        // The NGUI grid re-lays out its children on its next update.
        grid.repositionNow = true;
    }

    public void HideRow()
    {
        for (var i = 0; i < ItemModels.Count; i++)
        {
            ItemModels[i].HideView();
        }
        DoHide();
    }
}
