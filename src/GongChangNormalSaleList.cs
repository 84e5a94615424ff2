/*
 * Binds each serialized sale view to the sale entry at the same index and a shared buy-click
 * callback, then shows it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GongChangNormalSaleList : MonoBehaviour
{
    [SerializeField]
    List<GCNormalSaleUIViewModel> HuoBiSaleItems;
    
    public void InitSaleList(List<GongChangSaleData> HuoBiSaleDatas, Action<GongChangSaleData, GCNormalSaleUIViewModel> OnClickBuyButton)
    {
        // The view count drives the loop, so the data list needs at least as many entries; extra
        // data is ignored, and fewer entries throw ArgumentOutOfRangeException.
        for (int i = 0; i < HuoBiSaleItems.Count; i++)
        {
            GCNormalSaleUIViewModel item = HuoBiSaleItems[i];
            GongChangSaleData data = HuoBiSaleDatas[i];
            item.SetData(data);
            item.SetOnClickBuyButton(OnClickBuyButton);
            item.ShowView(true);
        }

    }
}
