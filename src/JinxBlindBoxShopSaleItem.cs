/*
 * Drives one sale slot in the blind-box shop: it holds the sale data, sets the price, count and
 * first-pay labels, and runs either a paid purchase or the ad path. A purchase goes through the
 * billing service, and rewards are granted only when the returned id equals RealMoneyID. The first
 * purchase of a sale adds the box reward, the normal reward is always added, and then the purchase
 * count is recorded. The ad path switches the buttons and passes the sale data plus
 * GetRewardSuccFunc to the callback set by the page.
 */
using System.Collections;
using BrireRel;
using UnityEngine;

public class JinxBlindBoxShopSaleItem : ViewBase
{

    [SerializeField] private GameObject FirstPayGift;
    [SerializeField] private GameObject GotBtn;
    [SerializeField] private GameObject BuyBtn;
    [SerializeField] private GameObject WatchAdBtn;
    [SerializeField] private UILabel   LabRewardCount;
    [SerializeField] private UILabel   LabPrice;
    [SerializeField] private UILabel   LabFirstPayDec;

    private JinxMarketBlindBoxSaleData                CurSaleData;
    private System.Action                             GetRewardSuccCallBack;
    private System.Action<JinxMarketBlindBoxSaleData, System.Action> WatchADSuccessCallBack;

    public void SetItemData(JinxMarketBlindBoxSaleData data)
    {
        CurSaleData = data;
    }

    public void SetBuyBtnPrice(string Price)
    {
        LabPrice.SetTextEx(Price);
    }

    public void SetRewardCount(string Count)
    {
        LabRewardCount.SetTextEx(Count);
    }

    /// <summary>
    /// The ad button is always hidden; true shows the buy button and false shows the got button.
    /// </summary>
    public void SetWatchADBtn(bool CanWatchAD)
    {
        WatchAdBtn.SetActiveEx(false);
        BuyBtn.SetActiveEx(CanWatchAD);
        GotBtn.SetActiveEx(!CanWatchAD);
    }

    public void SetGetRewardSuccFunc(System.Action BuySaleSuccFunc)
    {
        GetRewardSuccCallBack = BuySaleSuccFunc;
    }

    public void ShowFirstPayGift(bool FirstBuy)
    {
        FirstPayGift.SetActiveEx(FirstBuy);
    }

    public void SetFirstPayDec(string text)
    {
        LabFirstPayDec.SetTextEx(text);
    }

    public void SetWatchADSuccessCallBack(System.Action<JinxMarketBlindBoxSaleData, System.Action> callback)
    {
        WatchADSuccessCallBack = callback;
    }

    //点击购买按钮进行购买
    private void BuySale()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(CurSaleData.RealMoneyID,
                                                                 (msg) =>
                                                                 {
                                                                     // A returned id that differs from RealMoneyID shows
                                                                     // the ShowYouCHEATme notice with both ids instead of
                                                                     // granting.
                                                                     if(msg != CurSaleData.RealMoneyID)
                                                                     GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="+CurSaleData.RealMoneyID+"==="+msg);
                                                                     else
                                                                     KanDaoYiGeShaBi();
                                                                 }, BuyFailCallBack);
    }

    private void KanDaoYiGeShaBi()
    {
        // Checked before AddUserBuyGameCoinSaleTimes at the end, so only a count of zero grants
        // the box reward.
        bool IsFirstBuy      = m_BlindBoxService.GetUserBuyGameCoinSaleTimes(CurSaleData.ID) < 1;
        var  rewardList      = new System.Collections.Generic.List<JinxReward>();
        if(IsFirstBuy)
        {
            var BoxRewardRes = m_BlindBoxService.GetBlindBoxName(CurSaleData.BoxReward, false);
            var BoxRewardCount = CurSaleData.BoxRewardCount.JieFaLaoZheng();
            rewardList.Add(new JinxReward {rewardType = BoxRewardRes, rewardCount = BoxRewardCount});
        }

        var  NormalRewardRes = CurSaleData.NormalRewardCount.JieFaLaoZheng();
        var NormalReward = new JinxReward {rewardType = CurSaleData.NormalReward, rewardCount = NormalRewardRes};

        rewardList.Add(NormalReward);

        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, () =>
        {
            if(IsFirstBuy)
            {
                ShowFirstPayGift(false);
            }

            // Runs after the reward page closes, and hides the first-pay marker once it has been
            // used.
            GetRewardSuccFunc();
        }, null, GetRewardWay.SuperBox);
        
        // Records the normal reward amount under the "sale" source.
        FlurryStatisticsGame.SuperCoin_GetWay_SuperBox(NormalReward.rewardCount, "sale");
        
        m_BlindBoxService.AddUserBuyGameCoinSaleTimes(CurSaleData.ID);
    }

    private void BuyFailCallBack(string msg = "")
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
    }

    //点击我要观看广告获取宝箱
    private void ClickWatchAD()
    {
        // Calls the success path directly, without the WatchAD coroutine.
        WatchADSucc();
    }

    private IEnumerator WatchAD()
    {
        // Buttons are frozen and a spinner is shown for ADwaitTime before the ad is requested,
        // then both are restored.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(WatchADSucc, WatchADFail, ADWeiZhi.EasyRebirth, 0, null);
    }

    private void WatchADSucc()
    {
        mAudioService.ContinuedBGM("BGM_Shopping");
        SetWatchADBtn(false);
        // Switches the slot to its got state before the page callback runs.
        WatchADSuccessCallBack?.Invoke(CurSaleData, GetRewardSuccFunc);
    }

    private void WatchADFail(string msg = "")
    {
        mAudioService.ContinuedBGM("BGM_Shopping");
    }

    private void GetRewardSuccFunc()
    {
        GetRewardSuccCallBack?.Invoke();
    }

    private BlindBoxServiceImpl m_BlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    public void GuideSet_4()
    {
        WatchADSucc();
    }



}
