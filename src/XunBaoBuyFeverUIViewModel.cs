/*
 * Runs the purchase window for the extra Fever uses: it shows the use count and cost, and grants
 * the use either for diamonds or after an ad. InitBuyFeverWindow subscribes
 * OnChangeBuyXinNengTimes to the data manager, and OnCloseEvent must later remove that same
 * handler. ShowBuyFeverWindow stores the close callback that CloseWindow runs. Both purchase paths
 * check the same limit of 3. On success they call HuiFuFever and then close.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(XunBaoBuyFeverUIView))]
public class XunBaoBuyFeverUIViewModel : BrireRel.ViewModeBase<XunBaoBuyFeverUIView>
{
    private Action mOnCloseWindow;

    private XunBaoDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
        }
    }

    #region Prop Public Function

    public void InitBuyFeverWindow()
    {
        HideView();
        dataManager.RegisterBuyFeverTimesEvent(OnChangeBuyXinNengTimes);
        var rolenNum = DateTime.Now.Millisecond.ToString();
        // The millisecond string goes to GetCurRenLeiLevel, and the text that comes back has "|"
        // plus that same string removed before it is parsed as a CountryLevel, with 0 as the
        // fallback. For example, 347 ms gives "347", and the suffix "|347" is stripped.
        CountryLevel curLevel = BrireRel.EnumGetter<CountryLevel>.GetEnum(FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetCurRenLeiLevel(rolenNum)).Replace("|" + rolenNum, ""), 0);
        mUIView.SetBtnCostState(curLevel != CountryLevel.C);
        // This must match sendCount in ClickBuyXinNeng, which is the amount actually charged.
        mUIView.SetCostDiamondCount(600);
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterBuyFeverTimesEvent(OnChangeBuyXinNengTimes);
    }

    public void ShowBuyFeverWindow(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        ShowView(true);
        SetBackButtonFunc();
    }

    private void SetBackButtonFunc()
    {
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    /// <summary>
    /// When the limit is reached, the button is disabled and a countdown runs to the server's next
    /// date. On expiry it calls InitBuyFeverTimesBind to reload the use counts.
    /// </summary>
    private void OnChangeBuyXinNengTimes(int times, int max)
    {
        mUIView.SetTimes(times, max);
        if (times < max)
        {
            mUIView.SetBtnState(true);
        }
        else
        {
            mUIView.SetBtnState(false);
            mUIView.SetDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), RefreshBuyXinNengTimes);
        }
    }

    private void RefreshBuyXinNengTimes()
    {
        dataManager.InitBuyFeverTimesBind();
    }

    private void CloseWindow()
    {
        HideView();
        mOnCloseWindow?.Invoke();
    }

    private void ClickBuyXinNeng()
    {
        // The decoded count must be below 3. With 2 uses, a purchase is allowed; with 3, the click
        // does nothing.
        if (FaLaoHuHang.JieFaLaoZheng(dataManager.GetBuyFeverTimes(false)) < 3)
        {
            int curCount = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetDiamondCount();
            int sendCount = 600;

            if (curCount < sendCount)
            {
                // The first callback closes the sale window and retries the purchase, so a top-up
                // leads straight back into the balance check. The second callback restores the
                // back-button binding.
                JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow(() =>
                {
                    JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
                    ClickBuyXinNeng();
                }, SetBackButtonFunc);
            }
            else
            {
                // The cost is passed as the negated value, -600, through JiaFaLao. The two strings
                // are labels passed along with the change.
                JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-sendCount),
                    "WuSuoPuBuyXinNengUIViewModel", "ClickBuyXinNeng");
                dataManager.HuiFuFever();
                CloseWindow();
            }
        }
    }

    private void ClickAdBuyXinNeng()
    {
        if (FaLaoHuHang.JieFaLaoZheng(dataManager.GetBuyFeverTimes(false)) < 3)
        {
            // The first callback plays a real ad through WatchAD. The second callback grants the
            // use directly through the ad-coin path.
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
            {
                StartCoroutine(WatchAD());
            }, () =>
            {
                AdCoinSuccess(true);
            });
        }
    }

    private void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "摸鱼猫活动广告开启Fever模式", ifAdCoin);
    }

    #region 观看广告

    /// <summary>
    /// Buttons are frozen and a loading indicator is shown for ADwaitTime before the ad is
    /// requested, so no input is accepted during the wait.
    /// </summary>
    IEnumerator WatchAD()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(()=>
        {
            AdCoinSuccess(false);
        }, null, ADWeiZhi.HuoDongXiTongSpecail, 0, OnStartPlayAd);
    }

    private void OnStartPlayAd()
    {
        FlurryWatchAd(0, false);
    }

    /// <summary>
    /// On the ad-coin path no ad plays, so OnStartPlayAd never fires and step 0 is logged here
    /// instead. Either way, step 0 is logged once before step 1.
    /// </summary>
    private void AdCoinSuccess(bool ifAdCoin)
    {
        if(ifAdCoin)
        {
            FlurryWatchAd(0, true);
        }
        FlurryWatchAd(1, ifAdCoin);
        dataManager.HuiFuFever();
        CloseWindow();
    }

    #endregion

    #endregion
}
