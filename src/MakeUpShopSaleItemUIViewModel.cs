/*
 * Fills one make-up shop item from a MakeUpShopItemConfig and exposes its purchase id and rewards
 * to MakeUpShopManager, which performs the purchase. SetData sets the icon from the make-up's
 * detail data and calls RefreshItem. RefreshItem shows the got button in place of the buy button
 * once the make-up is recorded as owned.
 */
using System;
using System.Collections.Generic;
using Core.Kernel;
using BrireRel;
using UnityEngine;
using UnityEngine.Serialization;

[RequireComponent(typeof(MakeUpShopSaleItemUIView))]
public class MakeUpShopSaleItemUIViewModel : HuoDongSaleItemUIViewModel<MakeUpShopItemConfig, MakeUpShopSaleItemUIView>
{
    public string PurchaseID => mSaleData.PurchaseID;
    public List<JinxReward> NormalReward => mSaleData.NormalReward;
    private Action<MakeUpShopSaleItemUIViewModel> mOnBuyButtonClicked;

    public override void SetData(MakeUpShopItemConfig saleData)
    {
        base.SetData(saleData);
        var roleData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailDataByGoodsId(mSaleData.MakeUpId);
        mUIView.SetIcon(roleData.SpriteIcon);
        RefreshItem();
    }

    public void SetBuyFailCallBack(Action<MakeUpShopSaleItemUIViewModel> onBuyButtonClicked)
    {
        mOnBuyButtonClicked = onBuyButtonClicked;
    }

    public void RefreshItem()
    {
        bool isBought = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(mSaleData.MakeUpId);
        mUIView.SetButtonStatus(isBought);
    }

    private void ClickBuyButton()
    {
        // Forwards the click to the handler registered with SetBuyFailCallBack; nothing happens if
        // none was set.
        mOnBuyButtonClicked?.Invoke(this);
    }
}
