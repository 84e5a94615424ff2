/*
 * Fills the serialized exchange sale items from a data list. It pairs item i with data i, attaches
 * the shared buy-click handler and shows each item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GongChangDuiHuanSaleList : MonoBehaviour
{
    [SerializeField]
    List<GCDuiHuanSaleUIViewModel> HuoBiSaleItems;
    
    public void InitSaleList(List<GongChangSaleData> HuoBiSaleDatas, Action<GongChangSaleData, GCDuiHuanSaleUIViewModel> OnClickBuyButton)
    {
        for (int i = 0; i < HuoBiSaleItems.Count; i++)
        {
            GCDuiHuanSaleUIViewModel item = HuoBiSaleItems[i];
            // The loop runs over the item count, so HuoBiSaleDatas needs at least as many entries
            // as HuoBiSaleItems; extra data entries are ignored.
            GongChangSaleData data = HuoBiSaleDatas[i];
            item.SetData(data);
            item.SetOnClickBuyButton(OnClickBuyButton);
            item.ShowView(true);
        }

    }
}
