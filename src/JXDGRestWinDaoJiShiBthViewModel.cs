/*
 * Runs a button that lets the player reset something by watching an ad, and shows how many ad
 * views are left. When none are left, it shows a countdown that ends one day after a stored time
 * and then refreshes the button. A finished ad sends an analytics event, lowers the stored count,
 * calls the callback set by IniteRestADBth and refreshes the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGChongZhiWinDaoJiShiBthView))]
public class JXDGRestWinDaoJiShiBthViewModel : ViewModeBase<JXDGChongZhiWinDaoJiShiBthView>
{
    [SerializeField]
    private DaoJishiTool curDaoJiShiTool;

    private JXDGDataLoginManager curJXDGDataLoginManager{
        get{
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    private System.Action callBack;

    /// <summary>
    /// Set only while WatchAD is in its wait, so OnDestroy knows whether the freeze and spinner
    /// still need undoing.
    /// </summary>
    private bool isWaitingAd;

    public void IniteRestADBth(System.Action curWatchSuccessCallBack)
    {
        callBack = curWatchSuccessCallBack;
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        int leftCount = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetRestShuXingLeftSeeADTimes());

        mUIView.SetWatchAdCount(leftCount);
        mUIView.ShowCanSeeADBth(leftCount >0);
        // At zero views left, the countdown runs to the stored time plus one day; when it ends,
        // CloseDaoJiShi hides it and calls this method again, which reads the count afresh.
        if (leftCount<=0)
        {
            curDaoJiShiTool.gameObject.SetActive(true);
            curDaoJiShiTool.StartRefreshDaoJiShi(curJXDGDataLoginManager.GetRestShuXingLeftSeeADDataTimes().AddDays(1),
                CloseDaoJiShi);
        }
    }
    
    void CloseDaoJiShi()
    {
        curDaoJiShiTool.gameObject.SetActive(false);
        AutoRefreshData();
    }

    private void ClickWatchAD()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
        {
            // Stopping by name first keeps a single WatchAD running if this callback fires more
            // than once.
            StopCoroutine("WatchAD");
            StartCoroutine("WatchAD");
        }, (() =>
        {
            FlurryWatchAd(0, true);
            WatchADSuccess(true);
        }),
        null,
        false,
        null);
    }
    /// <summary>
    /// ifAdCoin is true from the popup's second path and false from the ad SDK callback; both are
    /// logged as step 1.
    /// </summary>
    private void WatchADSuccess(bool ifAdCoin)
    {
        FlurryWatchAd(1, ifAdCoin);

        curJXDGDataLoginManager.ReduceRestShuXingADTimes();
        callBack?.Invoke();
        
        AutoRefreshData();
    }

    IEnumerator WatchAD()
    {
        MyButton.isFreeze = true;
        isWaitingAd = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        // Input stays frozen and the spinner visible for ADwaitTime seconds before the ad is
        // requested.
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        isWaitingAd = false;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        
       SDKADTotalManager.sharedInstance.ShowAd(() =>
       {
           WatchADSuccess(false);
       }, null, ADWeiZhi.HuoDongXiTongSpecail, 0, OnStartPlayAd);
    }
    void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "机械帝国活动重置属性", ifAdCoin, false);
    }

    void OnStartPlayAd()
    {
        FlurryWatchAd(0, false);
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
        // StopAllCoroutines skips the coroutine's own reset, so the global freeze and spinner are
        // undone here only if it was stopped mid-wait.
        if (isWaitingAd)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
            MyButton.isFreeze = false;
        }
    }

}
