/*
 * A button that grants one nurse3 reward for each successful ad, limited by a daily count kept in
 * the advertising service. When the reward popup closes, it refreshes the button from the
 * remaining count and then invokes the callback set through SetSuccessCB.
 */
using System;

using UnityEngine;

/// <summary>
/// 观看广告，获得金药
/// </summary>
public class JinxNurseWatchADGetJinYaoBth : WatchADBthBase
{
    [SerializeField] private UILabel LabRMBBthText;
    [SerializeField] private UILabel LabWatchADBthText;
    [SerializeField] private GameObject GobjRmbBth;
    public sealed override void WatchADSuccess(bool isUseJuan)
    {
        base.WatchADSuccess(isUseJuan);

        FlurryStatisticsGame.WatchAD_GetHuShiJinYao(true);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(new JinxReward { rewardType = "nurse3", rewardCount = 1 }, GetJinYaoSuccess);
        // The count is lowered by one right after the popup is requested, so GetJinYaoSuccess
        // later sees the reduced value when it refreshes the button.
        advertisingCollectionService.SetWatchADGetJinYaoCount(advertisingCollectionService.GetWatchADGetJinYaoCount - 1);
    }

    /// <summary>
    /// The service is looked up through the factory on every access, so no reference is cached.
    /// </summary>
    private AdvertisingCollectionServiceImpl advertisingCollectionService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService(); }
    }

    private void ClickWatchADGetJinYao()
    {
        // Updates the service's daily-ad statistics for NurseGold before the base click handling
        // starts the ad flow.
        advertisingCollectionService.ClickADBtnUpdateFlurryByDailyADType(DailyADType.NurseGold);
        ClickWatchADBth();
    }

    private Action GetJinYaoSucCallBack;
    public void SetSuccessCB( Action _CallBack )
    {
        GetJinYaoSucCallBack = _CallBack;
    }
    
    
    private void GetJinYaoSuccess()
    {
        RefreshGetJinYaoBth();
        GetJinYaoSucCallBack?.Invoke();
    }

    public void RefreshGetJinYaoBth()
    {
        RefreshGetItBth(advertisingCollectionService.GetWatchADGetJinYaoCount > 0);
        // The RMB button is hidden whatever the remaining count.
        GobjRmbBth.SetActive(false);
    }
    
    
    #region Flurry统计

    protected override void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "看广告获取护士金药", ifAdCoin);
    }

    #endregion
}
