/*
 * Drives a fixed, serialized set of tag items as one group. InitTagList gives every item the same
 * click callback and the initial selection, and SetOnChooseTag later refreshes all highlights. A
 * null choice leaves every item unhighlighted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeiDongRewardTagListBase<T,TItem> : MonoBehaviour where T:struct, Enum where TItem:HeiDongRewardTagBase<T>
{
    [SerializeField]
    private List<TItem> tagItemList;

    public void InitTagList(T? chooseTag,Action<T> onClickTag)
    {
        for (int i = 0; i < tagItemList.Count; i++)
        {
            tagItemList[i].InitTag(onClickTag);
            tagItemList[i].SetOnChooseTag(chooseTag);
        }
    }

    public void SetOnChooseTag(T? chooseTag)
    {
        for (int i = 0; i < tagItemList.Count; i++)
        {
            tagItemList[i].SetOnChooseTag(chooseTag);
        }
    }
}
