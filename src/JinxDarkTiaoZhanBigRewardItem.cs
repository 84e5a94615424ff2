/*
 * Drives one dark-mode big-reward item on the challenge map, using the shared level-mode
 * statistics service for unlock, challenge and reward state. RefreshDarkModeBigRewardItem stores
 * the level data, reads that state and hands it to the base refresh. Claiming a reward goes
 * through WatchSuccess to RealGetReward. RealGetReward logs analytics, shows the reward popup,
 * marks the reward as taken, updates the arena's completion icon and refreshes the item again.
 * Unlocking the next level reaches WatchADUnlockLevelSuccess either through an ad coroutine or a
 * coupon callback; that method records the unlock and posts a refresh notification.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// jinx 跳战模式 大关奖励item
/// </summary>
public class JinxDarkTiaoZhanBigRewardItem : JinxTiaoZhanBigRewardItem
{
    /// <summary>
    /// 暗域眼睛图标
    /// </summary>
    [SerializeField] GameObject GobjDarkModeEye;


    // 当前等级宝箱
    JinxLevelModeRewardData CurLevelModeRewardData;
    
    /// <summary>
    /// Overrides the base layer value; RefreshDarkModeBigRewardItem applies it to the dark-mode eye
    /// icon through NGUITools.SetLayer.
    /// </summary>
    protected override int WeaponClip
    {
        get { return 29; }
    }
    
    private GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService(); }
    }

 
    /// <summary>
    /// Stores the data and level number first, because RealGetReward and GetRewardCallBack read
    /// CurLevelModeRewardData and LevelNum later.
    /// </summary>
    public void RefreshDarkModeBigRewardItem(JinxLevelModeRewardData _CurJinxLevelModeRewardData)
    {
        CurLevelModeRewardData = _CurJinxLevelModeRewardData;
        LevelNum = _CurJinxLevelModeRewardData.LevelIndex;
        bool isUnLock = m_GameLevelModeStatisticsService.CanWatchADUnlockDarkLevel(LevelNum);
        
        
        NGUITools.SetLayer(GobjDarkModeEye, WeaponClip);

        //当前校区状态
        TiaoZhanZhuangTai cureType = m_GameLevelModeStatisticsService.GetTiaoZhanZhuangTai(LevelNum);
        RefreshBigRewardItem(_CurJinxLevelModeRewardData, cureType, isUnLock);
    }
    
    /// <summary>
    /// Goes straight to WatchSuccess, so claiming here shows no ad.
    /// </summary>
    public override void GetReward()
    {
        WatchSuccess();
    }

    void RealGetReward()
    {
        // 奖励类型
        JinxReward reward = new JinxReward();

        reward = CurLevelModeRewardData.levelRewards;


        // For weapon rewards, the text after the first character must parse as an integer. For
        // example "w12" logs weapon 12 with the tag "dark5" when LevelNum is 5.
        if (reward.rewardType.StartsWith("w") || reward.rewardType.StartsWith("W"))
        {
            FlurryStatisticsGame.Get_Weapon_Success_Detail(
                int.Parse(reward.rewardType.Substring(1, reward.rewardType.Length - 1)), "dark" + LevelNum.ToString());
        }
        
        if (reward.rewardType == "q000")
        {
            FlurryStatisticsGame.Coin_Get_Way_DarkReward(reward.rewardCount);
        }
        else if (reward.rewardType == "q001")
        {
            FlurryStatisticsGame.Diamond_Get_Way_DarkReward(reward.rewardCount);
        }


        // The popup is shown, then the reward is marked as taken before GetRewardCallBack
        // refreshes, so the refresh reads the claimed state.
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, null, GetRewardWay.Normal);
        //宝箱奖励

        m_GameLevelModeStatisticsService.SetDarkModeRewardisGet(LevelNum);

        GetRewardCallBack();
    }

    void GetRewardCallBack()
    {
        SetArenAllComplete();

        RefreshDarkModeBigRewardItem(CurLevelModeRewardData);
    }
    
    /// <summary>
    /// 设置道路全通关
    /// </summary>
    void SetArenAllComplete()
    {
        // Needs two ancestor transforms; when the grandparent has no arena item, the completion
        // icon update is skipped.
        if (transform.parent.parent.GetComponent<JinxTiaoZhanArenItem>() != null)
        {
            // The reward data for LevelNum gives its area, which selects the dark travel reward
            // list passed to the arena item.
            int curAreaIndex = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetJinxCurLevelRewardData(LevelNum).Area;
            JinxLevelModeTravelRewardDataList tempList = JinxServiceFactory.SharedJinxServiceFactory()
                .GetQuaviRiaDataService().GetDarkModeTravelRewardDataList(curAreaIndex);
            transform.parent.parent.GetComponent<JinxTiaoZhanArenItem>().SetCompleteICON(tempList);
        }
    }

    public override void ShowUnlockLevel()
    {
        ShowSpecialLevelUnlockTips(LevelNum);
    }
    
    private void ShowSpecialLevelUnlockTips(int m_Level)
    {
        // Converts the level into the travel count it requires, which is the number the popup
        // shows.
        int travelNumber = m_GameLevelModeStatisticsService.GetDarkLevelUnlockTravelFromLevel(m_Level);
        JinxCommonPopup.jinxCommonPopupInstance.ShowSpecialLevelUnlockTips(travelNumber);
    }

    public override void StartLevelModeChange()
    {
        Hashtable LevelModeParams = new Hashtable();
        LevelModeParams["LevelNum"] = LevelNum.ToString();
        NotificationCenter.DefaultCenter.PostNotification(this,
            JinXNotificationConstant.JINX_START_DARK_MODE, LevelModeParams);
    }

    
    /// <summary>
    /// Freezes buttons and shows the spinner for ADwaitTime seconds before requesting the ad, whose
    /// success callback is WatchSuccess.
    /// </summary>
    IEnumerator WatchADGetReward()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        MyButton.isFreeze = false;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

        SDKADTotalManager.sharedInstance.ShowAd(WatchSuccess,null,ADWeiZhi.DarkTiaoGuo);


    }

    void WatchSuccess()
    {
        RealGetReward();
        FlurryStatisticsGame.WatchAD_GetDarkModeReward(LevelNum.ToString(), true);
    
    }
    /// <summary>
    /// 解锁下一关
    /// </summary>
    public override void ClickWatchADUnlockLevel()
    {
        // Checks the next level (LevelNum + 1). The popup's first callback restarts the ad
        // coroutine by name; its second callback unlocks directly with the coupon flag set.
        if (m_GameLevelModeStatisticsService.GetDarkModeLevelTraveliSUnlock(LevelNum + 1))
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
            {
                StopCoroutine("WatchADUnlockLevel");
                StartCoroutine("WatchADUnlockLevel");
            }, () =>
            {
                WatchADUnlockLevelSuccess(true);
            });
        }
        else
        {
            ShowSpecialLevelUnlockTips(LevelNum + 1);
        }
    }

    /// <summary>
    /// Same wait-and-freeze sequence as WatchADGetReward. It passes OnStartPlayAd so step 0 is
    /// logged when the ad starts, and success unlocks with the coupon flag false.
    /// </summary>
    IEnumerator WatchADUnlockLevel()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        MyButton.isFreeze = false;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        
        
        SDKADTotalManager.sharedInstance.ShowAd(()=>WatchADUnlockLevelSuccess(false), null, ADWeiZhi.DarkTiaoGuo, 0, OnStartPlayAd);


    }
    
    /// <summary>
    /// On the coupon path no ad starts, so step 0 is logged here. Step 1 is logged on both paths,
    /// with the flag telling them apart.
    /// </summary>
    void WatchADUnlockLevelSuccess(bool isUseJuan)
    {
        if (isUseJuan)
        {
            FlurryWatchAd(0, true);
        }

        FlurryWatchAd(1, isUseJuan);
        
        // Records LevelNum + 1 as unlocked, then recomputes whether the current level can still
        // offer the ad unlock.
        m_GameLevelModeStatisticsService.SetDarkModeUnlockIndex(LevelNum + 1);
        bool isUnLock = m_GameLevelModeStatisticsService.CanWatchADUnlockDarkLevel(LevelNum);
        SetWatchADUnlockTravelCanShow(isUnLock);

        //刷新页面
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_DARKMODE_SKIPLEVEL_REFRESH);
        
        FlurryStatisticsGame.WatchAD_UnlockDarkModeLevel(LevelNum,true);


    }



    private void FlurryWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "看广告解锁暗域关卡",ifAdCoin);
    }
    
    void OnStartPlayAd()
    {
        FlurryWatchAd(0, false);
    }
}
