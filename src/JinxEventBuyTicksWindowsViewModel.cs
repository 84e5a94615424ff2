/*
 * Runs the ticket-buying window. OnInite binds two bindable counts to view setters, fills the
 * prices and hides the view; AutoRefreshData reloads both counts from the user info service.
 * Callers set the event id and callbacks through SetEventBuyTickWindow. Buying goes through the
 * billing service and adds gold tickets in BuyFinish, while watching an ad or using the popup's
 * other route ends in WatchSuccess, which raises the join count and lowers the remaining ad count.
 * Both paths close the window, running the back callback, and then fire the one-shot success
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using DG.Tweening;

public class JinxEventBuyTicksWindowsViewModel : ViewModeBase<JinxEventBuyTicksWindows>
{
    /// <summary>
    /// The success callback fires at most once per SetEventBuyTickWindow call, because
    /// BuyTicksSuccessCallBack clears it after invoking it.
    /// </summary>
    private Action _SuccessBuyTicksCallBack;
    private Action ClickBackBtnCallBack;

    /// <summary>
    /// Both amounts are built with FaLaoHuHang.JiaFaLao(1) and only turned into an int by
    /// JieFaLaoZheng at the moment they are applied.
    /// </summary>
    private string WatchADaddTick = FaLaoHuHang.JiaFaLao(1);
    private string GoldaddTick = FaLaoHuHang.JiaFaLao(1);

    //当前活动ID
    int Tempeventid;

    /// <summary>
    /// The view setters are attached to these in OnInite; values are written in AutoRefreshData and
    /// WatchSuccess.
    /// </summary>
    private BindableProperty<int> mGoldTickCount = new BindableProperty<int>(true, 0);
    private BindableProperty<int> mSetCanWatchAdTimes = new BindableProperty<int>(true, 0);

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    private JinxUserInfoService m_mgrUserInfo => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
    protected override void OnInite()
    {
        base.OnInite();

        mGoldTickCount.AddEvent(mUIView.SetGoldTickCount, -1, true);
        mSetCanWatchAdTimes.AddEvent(mUIView.SetWatchAdTimes, -1, true);

        string goodsId = "Event_GoldenTicks_GOODS_1";

        // The view starts with only the DianQuan button visible. The same goods id is priced three
        // ways, and the DianQuan price call passes "10" where the other two pass "1".
        mUIView.SetBuyButtonStatus(true, false);

        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(goodsId, "1"));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(goodsId, "1"));
        mUIView.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(goodsId, "10"));
        // Setup leaves the window hidden until it is shown again.
        HideView();
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        mGoldTickCount.Value = m_mgrUserInfo.GetEventGoldTicksCount();
        mSetCanWatchAdTimes.Value = m_mgrUserInfo.GetEventWatchADCount();
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        mAudioService.PlayYinXiao("SFX_F_GetChest");
        FlurryStatisticsGame.EventGoldTicks_SuccessPay(1, false);
        // Registers CloseBuyTicksWindows as the back handler each time the window appears.
        // SetAndroidBackBtn is also handed to the DianQuan sale window at 210, so the handler can
        // be registered again from there.
        SetAndroidBackBtn();
    }

    private void SetAndroidBackBtn()
    {
        QiXunADManager.SetonClickAndBackBth(CloseBuyTicksWindows);
    }

    /// <summary>
    /// Returns true only when an event with Tempeventid exists and the decimal text of its id
    /// starts with "9". For example, id 901 gives true, id 190 gives false, and an unknown id gives
    /// false.
    /// </summary>
    private bool CouldNoLimitWatchAD()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetJinxEventInfoById(Tempeventid) != null)
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetJinxEventInfoById(Tempeventid).id.ToString().StartsWith("9");
        }
        else
        {
            return false;
        }
    }

    private void PayFail(string payType = "")
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
    }

    /// <summary>
    /// If the user already holds gold tickets, nothing is bought and the flow goes straight to
    /// success. Otherwise the first billing callback must receive a message equal to the goods id
    /// before tickets are added; any other message is passed to GameGate. The second callback opens
    /// the DianQuan sale window, whose success handler closes that window and calls BuyGoldTicks
    /// again.
    /// </summary>
    private void BuyGoldTicks()
    {
        if (m_mgrUserInfo.GetEventGoldTicksCount() > 0)
        {
            BuyGoldTicksSuccess();
        }
        else
        {
            var id = "Event_GoldenTicks_GOODS_1";
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(id, (msg) =>
            {
                if (msg == id)
                {
                    FlurryStatisticsGame.DianQuan_DianQuanZhiFu(id, "JinxEventBuyTicksWindows", "BuyGoldTicks");

                    BuyFinish(FaLaoHuHang.JieFaLaoZheng(GoldaddTick));
                }
                else
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + id + "===" + msg);
                }
            }, (dianQuanMsg) =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(SaleDianquanBuySucessCallBack, SetAndroidBackBtn, true);
            });
        }
    }

    private void SaleDianquanBuySucessCallBack()
    {
        JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
        BuyGoldTicks();
    }

    /// <summary>
    /// Adds _count to the stored gold ticket count; for example, with 2 stored and _count 1, the
    /// stored value becomes 3. It then posts the footer-page refresh notification before moving on
    /// to closing the window.
    /// </summary>
    private void BuyFinish(int _count)
    {
        var eventGoldTicksCount = m_mgrUserInfo.GetEventGoldTicksCount() + _count;
        m_mgrUserInfo.SetEventGoldTicksCount(eventGoldTicksCount);

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_EVENT_FOOTER_PAGE_ASSET);

        FlurryStatisticsGame.EventGoldTicks_SuccessPay(0, true);

        BuyGoldTicksSuccess();
    }
    /// <summary>
    /// CloseBuyTicksWindows runs the back callback and hides the view before the success callback
    /// fires.
    /// </summary>
    private void BuyGoldTicksSuccess()
    {
        CloseBuyTicksWindows();
        BuyTicksSuccessCallBack();

    }

    private void BuyTicksSuccessCallBack()
    {
        if (_SuccessBuyTicksCallBack != null)
        {
            _SuccessBuyTicksCallBack();
            _SuccessBuyTicksCallBack = null;
        }
    }

    /// <summary>
    /// The back callback runs on every close, including after a successful purchase or ad watch,
    /// not only on back presses.
    /// </summary>
    private void CloseBuyTicksWindows()
    {
        ClickBackBtnCallBack?.Invoke();
        HideView();
    }
    /// <summary>
    /// 设置活动购买金票界面
    /// </summary>
    /// <param name="EventID">活动ID</param>
    /// <param name="_SuccessCallBack">购买成功后的回调</param>
    /// <param name="_clickBackBtnCallBack">点击返回按钮的回调</param>
    public void SetEventBuyTickWindow(int EventID, Action _SuccessCallBack, Action _clickBackBtnCallBack = null)
    {
        Tempeventid = EventID;
        _SuccessBuyTicksCallBack = _SuccessCallBack;
        ClickBackBtnCallBack = _clickBackBtnCallBack;
    }

    /// <summary>
    /// When ad count remains, the popup offers two routes. The first restarts the WatchAD coroutine
    /// by name, stopping any running one so only one wait is active. The second calls
    /// WatchSuccess(true) directly. A count of zero or below shows the today-finished popup
    /// instead.
    /// </summary>
    private void WatchADGetNomarlTicks()
    {
        if (m_mgrUserInfo.GetEventWatchADCount() > 0)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(delegate
            {
                var methodName = "WatchAD";
                this.StopCoroutine(methodName);
                this.StartCoroutine(methodName);
            }, delegate
            {
                WatchSuccess(true);
            });
            FlurryStatisticsGame.WatchAD_GetTicks(false);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupTodayFinish();
        }
    }

    /// <summary>
    /// Freezes MyButton input and shows the loading indicator for ADwaitTime seconds, then asks the
    /// ad manager for the ad. Only the first callback leads to WatchSuccess(false), and
    /// OnStartPlayAd logs step 0 when playback begins.
    /// </summary>
    private IEnumerator WatchAD()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(() =>
        {
            WatchSuccess(false);
        }, null, ADWeiZhi.EventTicks, 0, OnStartPlayAd);
    }

    private void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "摸鱼猫活动每日广告奖励", ifAdCoin);
    }

    private void OnStartPlayAd()
    {
        FlurryWatchAd(0, false);
    }

    /// <summary>
    /// Step 0 is logged here only for the ticket route, because the ad route logged it at start
    /// through OnStartPlayAd; step 1 is logged for both. The ad count drops by one, for example
    /// from 3 to 2. Writing mSetCanWatchAdTimes updates the view at once, and at 0 the view starts
    /// its countdown.
    /// </summary>
    private void WatchSuccess(bool isUseJuan)
    {
        if (isUseJuan)
        {
            FlurryWatchAd(0, true);
        }
        FlurryWatchAd(1, isUseJuan);
        m_mgrUserInfo.SetEventCanJoinCount(m_mgrUserInfo.GetEventCanJoinCount() + FaLaoHuHang.JieFaLaoZheng(WatchADaddTick));
        var watchAdCount = m_mgrUserInfo.GetEventWatchADCount() - 1;

        m_mgrUserInfo.SetEventWatchADCount(watchAdCount);

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_EVENT_JOINCOUNT);

        mSetCanWatchAdTimes.Value = watchAdCount;
        CloseBuyTicksWindows();
        BuyTicksSuccessCallBack();

        FlurryStatisticsGame.WatchAD_GetTicks(true);
    }
}
