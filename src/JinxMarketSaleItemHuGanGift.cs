/*
 * Runs a gift-pack banner or purchase window. IniteSaleItem fills the inherited sale state from a
 * gift data record and looks up the weapon named in the banner field. SetDaojishiFunction and
 * SetBuyInfo choose the purchase ID and fill the price labels. The three Refresh methods swap
 * reward icons for alternates when the player already owns the matching item. ShowUnlockReward
 * passes the rewards to the shared reward page and runs the optional callback set through
 * SetOnFaJiangCallBack.
 */
using System;
using BrireRel;
using UnityEngine;

public sealed class JinxMarketSaleItemHuGanGift : JinxMarketSaleItem
{
    [SerializeField]
    private GameObject BeiYongReward1;

    [SerializeField]
    private GameObject BeiYongReward2;

    [SerializeField]
    private GameObject GobjReward3;

    [SerializeField]
    private GameObject BeiYongReward3;

    [SerializeField]
    private GameObject gobjDaoJiShi;

    [SerializeField]
    private GameObject gobjWin;

    /// <summary>
    /// Stays null until SetOnFaJiangCallBack is called, and ShowUnlockReward then skips it through
    /// the null-conditional invoke.
    /// </summary>
    private Action OnFaJiangCallBack;

    public override void IniteSaleItem(JinxMarketLiBaoData _curjinxmarketsaledata, bool isWindow, Action _paysuccess = null, Action _payfail = null, bool isTanTan = true, bool isSale = false)
    {
        CurMarketLibaoData = _curjinxmarketsaledata;
        BuySuccesGetRewards = _curjinxmarketsaledata.SaleRewardlist;
        BuySuccesGetRewards.Reverse();
        ZheKou = _curjinxmarketsaledata.Zhekou;
        SetCallBack(_paysuccess, _payfail);
        iSWindwosMode = isWindow;
        GobjCloseButton.SetActiveEx(isWindow);
        GobjTittle.SetActiveEx(isWindow);
        GobjHidePanel.SetActive(isWindow);
        RefreshBuyButton();
        SetPatLayer(!isWindow, isSale);
        SetTitleNeedShow(isWindow);
        // True only for a banner that is neither a popup nor a window, for example one placed
        // inside a shop page.
        isNeedUpFlurry = !isTanTan && !isWindow;
        // The banner field is expected to be one prefix character followed by an integer id, so
        // "A12" gives 12. Substring throws on an empty string, and int.Parse throws if the
        // remainder is not a number.
        int num = int.Parse(_curjinxmarketsaledata.BannerWeaponInfo.Substring(1));
        ZuoLuoData zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(num);
        SetWeaponInfo(zuoLuoData);
        VoName = zuoLuoData.UIAudio;
        // In window mode the back button is routed to closing the confirm window, and guide sounds
        // are silenced while the window is open.
        if (isWindow)
        {
            QiXunADManager.SetonClickAndBackBth(CloseTempConfirmBuyWindows);
        }
        if (isWindow)
        {
            GuidePanleSFX.StopALLNoise = true;
        }
    }

    public void SetOnFaJiangCallBack(Action callBack)
    {
        OnFaJiangCallBack = callBack;
    }

    /// <summary>
    /// With a countdown component, the sale purchase ID is used until the end time from the
    /// statistics service. The expiry callback then switches to the normal ID, refreshes the prices
    /// and hides the countdown object. Without the component, only the normal price is shown.
    /// </summary>
    protected override void SetDaojishiFunction(JinxMarketLiBaoData _curjinxmarketsaledata)
    {
        string normalMoneyType = _curjinxmarketsaledata.NormalMoneyType;
        string saleMoneytype = _curjinxmarketsaledata.SaleMoneytype;
        if (DaoJishi != null)
        {
            ItemPurchaseID = saleMoneytype;
            SetBuyInfo(ItemPurchaseID, normalMoneyType, isSpecialPrice: true);
            gobjDaoJiShi.SetActiveEx(active: true);
            DaoJishi.enabled = true;
            DaoJishi.StartRefreshDaoJiShi(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetHuGanSaleEndTime(), delegate
            {
                ItemPurchaseID = normalMoneyType;
                SetBuyInfo(ItemPurchaseID, normalMoneyType, isSpecialPrice: false);
                gobjDaoJiShi.SetActiveEx(active: false);
            });
            DaoJishi.SetActiveEx(true);
        }
        else
        {
            ItemPurchaseID = normalMoneyType;
            SetBuyInfo(ItemPurchaseID, normalMoneyType, isSpecialPrice: false);
        }
    }

    /// <summary>
    /// Exactly one object of each pair is visible: the alternate when the item is already owned,
    /// otherwise the default reward.
    /// </summary>
    public void RefreshNoadsFreeCoinReward(bool _isOwnNoadsfreecoin)
    {
        BeiYongReward1.SetActiveEx(_isOwnNoadsfreecoin);
        GobjReward1.SetActiveEx(!_isOwnNoadsfreecoin);
    }

    public void RefreshNoadsRebrithReward(bool _isOwnNoadsrebirth)
    {
        BeiYongReward2.SetActiveEx(_isOwnNoadsrebirth);
        GobjReward2.SetActiveEx(!_isOwnNoadsrebirth);
    }

    public void RefreshNoadsBattlex3Reward(bool isOwnNoadsBattlex3)
    {
        BeiYongReward3.SetActiveEx(isOwnNoadsBattlex3);
        GobjReward3.SetActiveEx(!isOwnNoadsBattlex3);
    }

    /// <summary>
    /// The current price labels are filled from NowpurchasableId and the original-price labels from
    /// YuanJiapurchasableId, with "0" passed as the fallback. The original prices are shown only
    /// when the two IDs differ, which is the case while the sale countdown runs. The button colours
    /// are set to the special-price colours on every call.
    /// </summary>
    protected override void SetBuyInfo(string NowpurchasableId, string YuanJiapurchasableId, bool isSpecialPrice)
    {
        SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(NowpurchasableId, "0"));
        SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(NowpurchasableId, "0"));
        SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(NowpurchasableId, "0"));
        SetButtonBgColor(JinxMarketSaleItem.BthBg1SpecialPriceBthColor);
        SetButtonBg2Color(JinxMarketSaleItem.BthBg2SpecialPriceBthColor);
        SetButtonLabColor(JinxMarketSaleItem.LabSpecialPriceBthColor);
        SetDianQuanYuanjia(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(YuanJiapurchasableId, "0"), NowpurchasableId != YuanJiapurchasableId);
        SetZhiGouYuanjia(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(YuanJiapurchasableId, "0"), NowpurchasableId != YuanJiapurchasableId);
        SetLabYuanJiaDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(YuanJiapurchasableId, "0"), NowpurchasableId != YuanJiapurchasableId);
    }

    /// <summary>
    /// Does nothing when there are no rewards. Otherwise it runs the gift callback first, then
    /// hands the list to the reward page with SuccessBuyItemCallBack as its close callback, and
    /// finally reports each reward's type and count for tracking.
    /// </summary>
    public override void ShowUnlockReward()
    {
        if (BuySuccesGetRewards != null && BuySuccesGetRewards.Count > 0)
        {
            OnFaJiangCallBack?.Invoke();
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(BuySuccesGetRewards);
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(SuccessBuyItemCallBack);
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage(null, GetRewardWay.Normal);
            for (int i = 0; i < BuySuccesGetRewards.Count; i++)
            {
                UpdataSaleGethuobiFlurry(BuySuccesGetRewards[i].rewardType, BuySuccesGetRewards[i].rewardCount);
            }
        }
    }
}
