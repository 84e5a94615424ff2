/*
 * Drives the buy-XinNeng window. InitBuyXinNengWindow subscribes to the data manager's times event
 * and picks diamond or ad payment. ShowBuyXinNengWindow stores a close callback and shows the
 * view. Each times change updates the count label and shows either the buy button or a countdown
 * to the next server date. When that countdown ends, it re-initialises the times binding. A
 * purchase by diamonds or by a watched ad calls HuiFuXinNeng and then CloseWindow, which hides the
 * view and runs the stored callback. OnCloseEvent removes the event subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(WuSuoPuBuyXinNengUIView))]
public class WuSuoPuBuyXinNengUIViewModel : ViewModeBase<WuSuoPuBuyXinNengUIView> {
    private WuSuoPuDataManager dataManager {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
        }
    }

    public void InitBuyXinNengWindow() {
        HideView();
        dataManager.RegisterBuyXinNengTimesEvent(OnChangeBuyXinNengTimes, -1, true);

        // The level string is fetched with a per-call key taken from the current millisecond.
        // After decoding, any "|" plus that key is removed before the text is parsed into a
        // CountryLevel.
        string key = System.DateTime.Now.Millisecond.ToString();
        CountryLevel countryLevel = EnumGetter<CountryLevel>.GetEnum(
            FaLaoHuHang.JieFaLaoZi(
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetCurRenLeiLevel(key))
            .Replace("|" + key,""), 0);

        // Level C gets the ad button, and every other level gets the diamond button.
        mUIView.SetBtnCostState(countryLevel != CountryLevel.C);
        // The label shows 600, the same constant that ClickBuyXinNeng checks and charges. The two
        // must be changed together.
        int cost = 600;
        mUIView.SetCostDiamondCount(cost);
    }

    public void OnCloseEvent() {
        dataManager.UnregisterBuyXinNengTimesEvent(OnChangeBuyXinNengTimes);
    }

    private Action mOnCloseWindow;
    public void ShowBuyXinNengWindow(Action onCloseWindow) {
        mOnCloseWindow = onCloseWindow;
        ShowView(true);
        // Registers CloseWindow as the click and back handler. The same method is passed to the
        // diamond sale popup so that the handler can be pointed back here.
        SetBackButtonFunc();
    }

    private void SetBackButtonFunc() {
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    private void OnChangeBuyXinNengTimes(int times, int max) {
        mUIView.SetTimes(times, max);
        // Below max, the buy button shows. At or above max, a countdown to the server's next date
        // replaces it, and when that countdown ends it calls RefreshBuyXinNengTimes.
        if(times< max) {
            mUIView.SetBtnState(true);
        } else {
            mUIView.SetBtnState(false);
            mUIView.SetDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), RefreshBuyXinNengTimes);
        }
    }

    private void RefreshBuyXinNengTimes() {
        dataManager.InitBuyXinNengTimesBind();
    }

    private void CloseWindow() {
        HideView();
        mOnCloseWindow?.Invoke();
    }

    /// <summary>
    /// Does nothing once the decoded times reach 3. This limit is a constant, separate from the max
    /// passed to OnChangeBuyXinNengTimes. With fewer than 600 diamonds (say 450), it opens the
    /// diamond sale window, whose callback closes that window and retries this method. Otherwise it
    /// adds an encoded -600 to the diamonds, calls HuiFuXinNeng and closes.
    /// </summary>
    private void ClickBuyXinNeng() {
        int tempTimes = FaLaoHuHang.JieFaLaoZheng(dataManager.GetBuyXinNengTimes(false));
        if (tempTimes < 3) {
            int hasDiamond = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetDiamondCount();
            int cost = 600;
            if(hasDiamond < cost) {
                JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow(() => {
                    JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
                    ClickBuyXinNeng();
                }, SetBackButtonFunc);
                return;
            }

            JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng(
                FaLaoHuHang.JiaFaLao(-cost), "WuSuoPuBuyXinNengUIViewModel", "ClickBuyXinNeng", false, false, false);

            dataManager.HuiFuXinNeng("WuSuoPuBuyXinNengUIViewModel", "ClickBuyXinNeng");
            CloseWindow();
        }
    }

    /// <summary>
    /// Uses the same times check. The ad-voucher window's first callback waits and then plays an
    /// ad. The second callback grants the reward at once with ifAdCoin set to true.
    /// </summary>
    private void ClickAdBuyXinNeng() {
        int tempTimes = FaLaoHuHang.JieFaLaoZheng(dataManager.GetBuyXinNengTimes(false));
        if (tempTimes < 3) {
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() => {
                StartCoroutine(IEWaitForShow());
            }, () => {
                OnFinishWatchAd(true);
            });
        }
    }

    private void FlurryWatchAd(int step, bool ifAdCoin) {
        FlurryStatisticsGame.FlurryWatchAd(step, "宾果小队活动恢复心能", ifAdCoin, false);
    }

    private void OnStartPlayAd() {
        FlurryWatchAd(0, false);
    }

    /// <summary>
    /// Freezes MyButton input and shows the loading indicator for ADwaitTime seconds before
    /// requesting the ad. OnStartPlayAd logs step 0, and the finish callback grants the reward with
    /// ifAdCoin set to false.
    /// </summary>
    private IEnumerator IEWaitForShow() {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(() => {
            OnFinishWatchAd(false);
        }, null, ADWeiZhi.HuoDongXiTongSpecail, 0, OnStartPlayAd);
    }

    /// <summary>
    /// The voucher path logs step 0 here because OnStartPlayAd never ran for it. Both paths then
    /// log step 1, call HuiFuXinNeng and close the window.
    /// </summary>
    private void OnFinishWatchAd(bool ifAdCoin) {
        if (ifAdCoin) {
            FlurryWatchAd(0, true);
        }
        FlurryWatchAd(1, ifAdCoin);
        dataManager.HuiFuXinNeng("WuSuoPuBuyXinNengUIViewModel", "ClickAdBuyXinNeng");
        CloseWindow();
    }


}
