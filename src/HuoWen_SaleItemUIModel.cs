/*
 * Sale item model that also tracks whether the item has reached its purchase limit, and hides
 * gobjX2 once it has.
 */
using System;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class HuoWen_SaleItemUIModel : HuoWen_SaleItemUIModelBase<HuoWen_SaleItemUI>
{
    protected override void OnInite()
    {
        mIsBuy.AddEvent((bool isBuy) => { mUIView.ShowGobjX2(!isBuy); }, -1, true);
    }
    public override void SetSaleData(HuoWen_SaleData saleData, Action<HuoWen_SaleData> onBuySuccessCallback, Action setBackBtnToClosePage)
    {
        base.SetSaleData(saleData, onBuySuccessCallback, setBackBtnToClosePage);
        // The purchase count the manager records for this SaleID is compared with MaxSongTimes.
        // For example, 1 purchase against MaxSongTimes 1 gives true.
        mIsBuy.Value = mHuoWenManager.GetBuySaleTimes(saleData.SaleID) >= saleData.MaxSongTimes;
    }
}
