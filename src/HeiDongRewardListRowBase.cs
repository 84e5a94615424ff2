/*
 * A base for a row of reward item view models. InitRow passes the same close callback to every
 * item in the row.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class HeiDongRewardListRowBase<TItem> : MonoBehaviour where TItem : IHeiDongRewardItemUIViewModel
{
    [SerializeField] protected List<TItem> itemList;
    /// <summary>
    /// Reports 0 when the list is not assigned.
    /// </summary>
    public int ItemCount { get => itemList?.Count ?? 0; }

    public void InitRow(Action<ItemPinJie> onCloseDetailWindow)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].InitRewardItem(onCloseDetailWindow);
        }
    }
}
