/*
 * Hair market banner that, after the base refresh, looks up its part through mShanZhiManager. It
 * marks the sale bought when JieFaLaoZi of IsOwn equals UniqueId plus "_8888".
 */
using UnityEngine;

[RequireComponent(typeof(MarketLiBaoBannerUIView_Hair))]
public class MarketLiBaoBannerUIViewModel_Hair : MarketLiBaoBannerUIViewModel<MarketLiBaoBannerUIView_Hair,JinxMarketLiBaoData>,IMarketSaleBannerUIViewModel
{
    public override void RefreshBannerInfo(bool isPushing)
    {
        base.RefreshBannerInfo(isPushing);
        var weapon = mShanZhiManager.GetPartDataByPartId(mCurSaleData.BannerWeaponInfo);
        bool isBuy = FaLaoHuHang.JieFaLaoZi(weapon.IsOwn).Equals(weapon.UniqueId+"_8888");
        mUIView.SetSaleIsBuy(isBuy);
    }
}
