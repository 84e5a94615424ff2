/*
 * Keeps a daily sale item's bought state in line with the manager's record for today. While the
 * item is bought, a countdown to the server's next date calls RefreshBuyButton again when it ends,
 * so the item then reads its state anew.
 */
using System;
using BrireRel;
using UnityEngine;

public class HuoWen_DailySaleItemUIModel : HuoWen_SaleItemUIModelBase<HuoWen_DailySaleItemUI>
{
    protected override void OnInite()
    {
        mIsBuy.AddEvent(mUIView.SetCanBuyStatus, -1, true);
    }

    public override void SetSaleData(HuoWen_SaleData saleData, Action<HuoWen_SaleData> onBuySuccessCallback, Action setBackBtnToClosePage)
    {
        base.SetSaleData(saleData, onBuySuccessCallback, setBackBtnToClosePage);
        RefreshBuyButton();
    }

    protected override void OnBuySuccess()
    {
        //刷新状态和CD时间
        RefreshBuyButton();
    }

    private void RefreshBuyButton()
    {
        mIsBuy.Value = mHuoWenManager.GetTodayIsBuyDailySale(mCurSaleData.SaleID);
        if (mIsBuy.Value)
        {
            // The countdown only starts when the item is already bought; when it finishes, this
            // method runs again and reads the bought state afresh.
            mUIView.SetDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), RefreshBuyButton);
        }
    }
}
