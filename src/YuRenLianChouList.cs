/*
 * Container view for the multi-draw list: rows come from the inspector and are fetched by index,
 * ResetRow hides every row together with its items, and SetWindowState switches between the list
 * and change windows. The confirm button forwards to the callback given to SetConfirmCallBack.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class YuRenLianChouList : ViewBase
{
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObject ListWindow;
    [SerializeField] private GameObject ChangeWindow;
    [SerializeField] private UILabel LabCoinCount;
    [SerializeField] private GameObject ConfirmButton;

    [SerializeField] private List<YuRenLianChouItemRow> ItemModels;

    public YuRenLianChouItemRow GetRow(int index)
    {
        return ItemModels[index];
    }

    public void ResetRow()
    {
        for (var i = 0; i < ItemModels.Count; i++)
        {
            ItemModels[i].HideRow();
        }
    }

    private Action mOnConfirm;

    public void SetConfirmCallBack(Action onConfirm)
    {
        mOnConfirm = onConfirm;
    }
    
    public void SortGrid()
    {
        grid.repositionNow = true;
    }

    private void OnClickConfirm()
    {
        // The null check makes a click before any callback is set do nothing.
        mOnConfirm?.Invoke();
    }

    public void SetWindowState(bool inList)
    {
        // Exactly one window is active: true shows the list, false the change window.
        UIViewEx.SetActiveEx(ListWindow, inList);
        UIViewEx.SetActiveEx(ChangeWindow, !inList);
    }

    public void ShowConfirmButton(bool show)
    {
        UIViewEx.SetActiveEx(ConfirmButton, show);
    }

    public void SetLabCoinCount(int count)
    {
        // The count is shown with a leading plus sign, so 5 becomes "+5".
        UIViewEx.SetTextEx(LabCoinCount, $"+{count}");
    }
}
