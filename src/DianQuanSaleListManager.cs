/*
 * Extends the base coupon sale page with a first-charge banner, a cumulative-recharge panel and a
 * "not enough coupons" tip. InitDianQuanSalePage has to run first, because it wires the banner
 * callbacks and binds the tip object to mNeedShowBuZuTips. After a successful coupon purchase, the
 * banner button, the tip and the recharge info are refreshed together. RefreshIsShowingZombie
 * changes the layout depending on whether the "Zombie" sale is already owned.
 */
using BrireRel;
using System;
using UnityEngine;

public class DianQuanSaleListManager : DianQuanSaleManagerBase
{
    [SerializeField] protected DianQuanXianShiLeiChongManager XianShiLeiChongManager;

    [SerializeField] private DianQuanJinLiLeiChongManager JinLiLeiChongManager;

    [SerializeField] private GameObject gobjDianQuanBuZuTips;//需要点券提示

    [SerializeField] private HuoBiPopupShouChongBanner ShouChongBanner;


    /// <summary>
    /// Starts as true. Changes to Value reach the tip object only after InitDianQuanSalePage adds
    /// ShowDianQuanBuZuTips as a listener.
    /// </summary>
    private BindableProperty<bool> mNeedShowBuZuTips = new BindableProperty<bool>(true);

    public void InitDianQuanSalePage(Action<bool> refreshYeQianRedPoint, Action onBuyDianQuanSuccessCallBack, Action onGetDianQuanSuccess, Action onClickShouChongYuLan)
    {
        InitDianQuanSalePage(refreshYeQianRedPoint, onBuyDianQuanSuccessCallBack, onGetDianQuanSuccess);

        mNeedShowBuZuTips.AddEvent(ShowDianQuanBuZuTips);

        ShouChongBanner.InitBanner(OnGetShouChongReward, OnCloseShouChongReward, onClickShouChongYuLan);
        ShouChongBanner.RefreshShouChongLiBaoGetBtn();

        JinLiLeiChongManager.InitJinLiLeiChongManager(OnGetLeiChongAllReward);
        JinLiLeiChongManager.SetActiveEx(true);
        // The first argument is passed as null, while the coupon success callbacks are forwarded
        // unchanged.
        JinLiLeiChongManager.CheckCurSpecialLeiChong(null, onBuyDianQuanSuccessCallBack, onGetDianQuanSuccess);
        JinLiLeiChongManager.RefreshLeiChongInfo();
    }


    public void XianShiLeiChongCheckIsGotReward()
    {
       
    }


    public void SetNeedShowDianQuanBuZuTips(bool needShowBuZuTips)
    {
        mNeedShowBuZuTips.Value = needShowBuZuTips;
    }



    public void RefreshIsShowingZombie()
    {
        var _isZombieFlag = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn("Zombie");
        ShouChongBanner.SetActiveEx(!_isZombieFlag);
        // When the "Zombie" sale is owned, the banner is hidden and both blocks move up 188 units
        // (recharge panel from -297 to -109, sale list from 185 to 373) to fill its space.
        JinLiLeiChongManager.transform.SetLocalVector3_Y(_isZombieFlag ? -109 : -297);
        DianQuanSaleList.transform.SetLocalVector3_Y(_isZombieFlag ? 373 : 185);
    }

    private void ShowDianQuanBuZuTips(bool show)
    {
        gobjDianQuanBuZuTips.SetActiveEx(show);
    }


    protected override void OnGetDianQuanSuccess()
    {
        base.OnGetDianQuanSuccess();
        ShouChongBanner.RefreshShouChongLiBaoGetBtn();
        // After a coupon purchase succeeds, the shortage tip is turned off.
        SetNeedShowDianQuanBuZuTips(false);
        JinLiLeiChongManager.RefreshLeiChongInfo();
    }

    private void OnGetShouChongReward()
    {
        mOnBuyDianQuanSuccessCallBack?.Invoke();
    }

    private void OnCloseShouChongReward()
    {
        mOnCloseChestUiCallBack?.Invoke();
        // Ownership is checked again here because claiming the banner gift marks "Zombie" as
        // owned, which should hide the banner once the chest closes.
        RefreshIsShowingZombie();
    }
}
