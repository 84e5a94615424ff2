/*
 * Binds sale data to the child items under parent, matching them by index. Each child must carry a
 * component that implements IHuoBiSaleItemUIViewModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class HuoBiSaleList : MonoBehaviour
{
    [SerializeField] protected Transform parent;
    public void SetSaleList(List<HuoBiSaleData> saleDatas, Action onBuySuccessCallBack, Action onBuyFailedCallBack, Action onCloseChestUiCallBack)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            // With 5 children and 3 data entries, children 0 to 2 get data and 3 to 4 are hidden.
            // Data entries beyond the child count are ignored.
            if (i < saleDatas.Count)
            {
                parent.GetChild(i).GetComponent<IHuoBiSaleItemUIViewModel>().SetHuoBiSaleItem(saleDatas[i], onBuySuccessCallBack, onBuyFailedCallBack, onCloseChestUiCallBack);
            }
            else
            {
                parent.GetChild(i).SetActiveEx(false);
            }
        }
    }

    public void SetExtraCallBack(Action onCloseChestUiCallBack)
    {
        // This is applied to every child, hidden ones included.
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).GetComponent<IHuoBiSaleItemUIViewModel>().SetExtraCallBack(onCloseChestUiCallBack);
        }
    }
}
