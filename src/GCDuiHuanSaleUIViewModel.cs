/*
 * Drives one exchange sale item. After the base binds the sale data, it shows the first reward
 * count. It also keeps mHaveSong, which feeds the view's ShowGobjX2, true while the purchase count
 * read through FaLaoHuHang.JieFaLaoZheng is below MaxSongTimes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

[RequireComponent(typeof(GCDuiHuanSaleUIView))]
public class GCDuiHuanSaleUIViewModel : GCSaleUIViewModel<GCDuiHuanSaleUIView, GCDuiHuanSaleUIViewModel>
{
    private BindableProperty<bool> mHaveSong = new BindableProperty<bool>(true, false);

    protected override void OnInite()
    {
        base.OnInite();
        mHaveSong.AddEvent(mUIView.ShowGobjX2, -1, true);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        if (mSaleData==null)
        {
            return;
        }
        // Example: with MaxSongTimes 2, counts 0 and 1 give true and a count of 2 gives false.
        mHaveSong.Value = FaLaoHuHang.JieFaLaoZheng(dataService.GetGouMaiCiShu(mSaleData.SaleID)) < mSaleData.MaxSongTimes;
    }

    public override void SetData(GongChangSaleData saleData)
    {
        base.SetData(saleData);
        mUIView.SetLabCount(saleData.NormalReward[0].rewardCount.ToStringEX());
    }

    protected override void ClickBuyButton()
    {
        mOnClickBuyButton?.Invoke(mSaleData, this);
    }
}
