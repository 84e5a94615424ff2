/*
 * Binds a three-reward limited sale to GCLimitSaleUIView. SetData fills the three count labels,
 * and each refresh sets mCanBuy to whether the sale's purchase count is still below MaxSongTimes,
 * which switches the view between buy and sold out.
 */
using BrireRel;

[UnityEngine.RequireComponent(typeof(GCLimitSaleUIView))]
public class GCLimitSaleUIViewModel : GCSaleUIViewModel<GCLimitSaleUIView, GCLimitSaleUIViewModel>
{
    private BindableProperty<bool> mCanBuy = new BindableProperty<bool>(true, false);

    public override void SetData(GongChangSaleData saleData)
    {
        // NormalReward must hold at least three entries, because indices 0 to 2 are read without a
        // length check.
        base.SetData(saleData);
        mUIView.SetLabCount(saleData.NormalReward[0].rewardCount.ToStringEX());
        mUIView.SetLabCount2(saleData.NormalReward[1].rewardCount.ToStringEX());
        mUIView.SetLabCount3(saleData.NormalReward[2].rewardCount.ToStringEX());
    }

    protected override void OnInite()
    {
        base.OnInite();
        mCanBuy.AddEvent(mUIView.SetCanBuy, -1, true);
    }


    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // mSaleData stays null until SetData has run, and then the flag keeps its current value.
        if (mSaleData == null)
        {
            return;
        }
        mCanBuy.Value = FaLaoHuHang.JieFaLaoZheng(dataService.GetGouMaiCiShu(mSaleData.SaleID)) < mSaleData.MaxSongTimes;
    }

    protected override void ClickBuyButton()
    {
        mOnClickBuyButton?.Invoke(mSaleData, this);
    }

}
