/*
 * Fills the daily sale view from sale data and refreshes whether the sale can be bought. When it
 * cannot, a countdown starts, and its timeout runs AutoRefreshData again.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(GCDailySaleUIView))]
public class GCDailySaleUIViewModel : GCSaleUIViewModel<GCDailySaleUIView, GCDailySaleUIViewModel>
{
    BindableProperty<bool> mCanBuy = new BindableProperty<bool>(true);
    protected override void OnInite()
    {
        base.OnInite();
        mCanBuy.AddEvent(mUIView.SetCanBuy);
    }

    public override void SetData(GongChangSaleData saleData)
    {
        base.SetData(saleData);
        // NormalReward must hold at least two entries: index 0 fills the first label and index 1
        // fills the second.
        mUIView.SetLabCount(saleData.NormalReward[0].rewardCount.ToStringEX());
        mUIView.SetLabCount2(saleData.NormalReward[1].rewardCount.ToStringEX());
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        if(mSaleData == null)
        {
            return;
        }
        // Only a decoded result of exactly 8888 counts as buyable. Any other value shows the
        // sold-out state and starts the countdown.
        var canBuy = FaLaoHuHang.JieFaLaoZheng(dataService.GetJinRiCanGouMai(mSaleData.SaleID)) == 8888;
        mCanBuy.Value = canBuy;
        if (!canBuy) 
        {
            var endTime = dataService.GetCanBuySaleNextDate(mSaleData.SaleID);
            mUIView.SetDaoJiShi(endTime, AutoRefreshData);
        }
    }

    protected override void ClickBuyButton()
    {
        mOnClickBuyButton?.Invoke(mSaleData, this);
    }
}
