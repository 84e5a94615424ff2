/*
 * Base for sale-item view models: SetItemInfo shows the first reward's count and looks up the
 * second and third rewards by name in the goods config for their sprite and atlas. It then keeps
 * the sale data and both callbacks for the subclass's ClickButton to use.
 */
using UnityEngine;
using BrireRel;

public abstract class JinxMarketYRSaleItemModelBase<T> : ViewModeBase<T>, JinxMarketYRSaleItemModelBase
    where T : JinxMarketYRSaleItem
{
    protected JinxYuRenSaleData TempYuRenData;
    protected System.Action GetRewardCallBack;
    protected System.Action SetBackBtnToCloseShop;

    protected abstract void ClickButton();

    public virtual void SetItemInfo(JinxYuRenSaleData _TempSaleData, System.Action getRewardCallBack,System.Action setBackBtnToCloseShop)
    {
        mUIView.SetYuRenCoinCount(_TempSaleData.Reward1count);
        GoodsInfo Reward2Info = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(_TempSaleData.Reward2Name);
        mUIView.SetExtraReward1(Reward2Info.spriteName, Reward2Info.AtlasType, _TempSaleData.Reward2count);
        GoodsInfo Reward3Info = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(_TempSaleData.Reward3Name);
        mUIView.SetExtraReward2(Reward3Info.spriteName, Reward3Info.AtlasType, _TempSaleData.Reward3count);
        // Stored only after the view is filled, so if a lookup throws, the previous sale data and
        // callbacks stay in place.
        TempYuRenData = _TempSaleData;
        GetRewardCallBack = getRewardCallBack;
        SetBackBtnToCloseShop = setBackBtnToCloseShop;
    }
}
