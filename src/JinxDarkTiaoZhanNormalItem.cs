/*
 * Drives one dark-mode level item. RefreshDarkNomalItem stores the level's reward data and reads
 * its state and unlock flags from the statistics service. If the level at the saved unlock index
 * is completed or passed, it moves that index forward, then passes everything to the base
 * RefreshNomalItem. GetReward fetches the reward, logs it, shows it, marks it collected, updates
 * the area icon and refreshes the item. Ad unlocking waits, shows the ad, then sets the unlock
 * index to the next level and posts a refresh notification. RefreshDarkNomalItem must run first,
 * because every other method reads LevelIndex.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// jinx 跳战模式 小关奖励item
/// </summary>
public class JinxDarkTiaoZhanNormalItem : JinxTiaoZhanNormalItem
{
    /// <summary>
    /// 暗域眼睛图标
    /// </summary>
    [SerializeField] GameObject GobjDarkModeEye;


    // 当前等级宝箱
    JinxLevelModeRewardData CurLevelModeRewardData;

    /// <summary>
    /// Stays -1 until RefreshDarkNomalItem sets it from the reward data.
    /// </summary>
    int LevelIndex = -1;

    /// <summary>
    /// Fixed layer index applied to the eye icon on every refresh.
    /// </summary>
    int WeaponClip
    {
        get { return 29; }
    }
    /// <summary>
    /// Fetched through the shared accessor on each use rather than cached in a field.
    /// </summary>
    private GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService(); }
    }


    public void RefreshDarkNomalItem(JinxLevelModeRewardData _TempLevelRewardData)
    {
        CurLevelModeRewardData = _TempLevelRewardData;
        LevelIndex = _TempLevelRewardData.LevelIndex;

        //当前校区状态
        TiaoZhanZhuangTai cureType = m_GameLevelModeStatisticsService.GetTiaoZhanZhuangTai(LevelIndex);
        bool isUnLock = m_GameLevelModeStatisticsService.CanWatchADUnlockDarkLevel(LevelIndex);


        NGUITools.SetLayer(GobjDarkModeEye, WeaponClip);
        int unlockDarkLevel = m_GameLevelModeStatisticsService.GetDarkModeUnlcokIndex();
        // Advances at most one step per refresh: a saved index of 3 with level 3 passed becomes 4
        // and is saved, so level 4 becomes the unlock candidate.
        if (m_GameLevelModeStatisticsService.GetTiaoZhanZhuangTai(unlockDarkLevel) ==
            TiaoZhanZhuangTai.COMPLETED || m_GameLevelModeStatisticsService.GetTiaoZhanZhuangTai(unlockDarkLevel) ==
            TiaoZhanZhuangTai.PASS)
        {
            unlockDarkLevel++;
            m_GameLevelModeStatisticsService.SetDarkModeUnlockIndex(unlockDarkLevel);
        }

        // The travel requirement comes from the data service by LevelIndex, not from the passed-in
        // data.
        int TempNeedTravel = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetJinxCurLevelRewardData(LevelIndex).UnlockTravel;
        RefreshNomalItem(_TempLevelRewardData, cureType, isUnLock, unlockDarkLevel, TempNeedTravel);
    }


    public override void GetReward()
    {
        // Fetched again by LevelIndex rather than taken from CurLevelModeRewardData.
        JinxLevelModeRewardData TempLevelRewardData =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetJinxCurLevelRewardData(LevelIndex);

        JinxReward reward = new JinxReward();

        reward = TempLevelRewardData.levelRewards;
        // Only these two reward type codes get an analytics call; any other type is shown without
        // one.
        if (reward.rewardType == "q000")
        {
            FlurryStatisticsGame.Coin_Get_Way_DarkReward(reward.rewardCount);
        }
        else if (reward.rewardType == "q001")
        {
            FlurryStatisticsGame.Diamond_Get_Way_DarkReward(reward.rewardCount);
        }


        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, null, GetRewardWay.Normal);
        //宝箱奖励


        m_GameLevelModeStatisticsService.SetDarkModeRewardisGet(LevelIndex);

        //得到奖励后没有其它判定，直接设置关闭
        SetArenAllComplete();


        // Runs the same refresh again with the cached data so the item redraws after collection.
        RefreshDarkNomalItem(CurLevelModeRewardData);
    }

    void GetRewardCallBack()
    {
    }


    /// <summary>
    /// 设置道路全通关
    /// </summary>
    void SetArenAllComplete()
    {
        // Does nothing unless the grandparent transform carries a JinxTiaoZhanArenItem.
        if (transform.parent.parent.GetComponent<JinxTiaoZhanArenItem>() != null)
        {
            int curAreaIndex = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetJinxCurLevelRewardData(LevelIndex).Area;
            JinxLevelModeTravelRewardDataList tempList = JinxServiceFactory.SharedJinxServiceFactory()
                .GetQuaviRiaDataService().GetDarkModeTravelRewardDataList(curAreaIndex);
            transform.parent.parent.GetComponent<JinxTiaoZhanArenItem>().SetCompleteICON(tempList);
        }
    }

    public override void StartLevelModeChange()
    {
        Hashtable LevelModeParams = new Hashtable();
        // Sent as a string under "LevelNum" for listeners of the dark-mode start notification.
        LevelModeParams["LevelNum"] = LevelIndex.ToString();
        NotificationCenter.DefaultCenter.PostNotification(this,
            JinXNotificationConstant.JINX_START_DARK_MODE, LevelModeParams);
    }

    public override void ShowUnlockLevel()
    {
        ShowSpecialLevelUnlockTips(LevelIndex);
    }

    private void ShowSpecialLevelUnlockTips(int m_Level)
    {
        int travelNumber = m_GameLevelModeStatisticsService.GetDarkLevelUnlockTravelFromLevel(m_Level);
        JinxCommonPopup.jinxCommonPopupInstance.ShowSpecialLevelUnlockTips(travelNumber);
    }

    /// <summary>
    /// 解锁下一关
    /// </summary>
    public override void ClickWatchADUnlockLevel()
    {
        // Checks the next level, not this one: if its travel check passes the ad popup opens,
        // otherwise the tips show the travel it needs.
        if (m_GameLevelModeStatisticsService.GetDarkModeLevelTraveliSUnlock(LevelIndex + 1))
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
            {
                // Stopping by name before starting keeps a single wait-then-show coroutine running
                // if the popup callback fires again.
                StopCoroutine("WatchADUnlockLevel");
                StartCoroutine("WatchADUnlockLevel");
            }, AdCoinSuccess);
        }
        else
        {
            ShowSpecialLevelUnlockTips(LevelIndex + 1);
        }
    }

    IEnumerator WatchADUnlockLevel()
    {
        // Buttons stay frozen and the loading indicator shows for ADwaitTime seconds before the ad
        // is requested.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        MyButton.isFreeze = false;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

        // A successful ad goes to AdSuccess, and the last callback logs step 0 with the coin flag
        // false.
        SDKADTotalManager.sharedInstance.ShowAd(AdSuccess,null,ADWeiZhi.DarkTiaoGuo,0,()=>FlurryWatchAd(0,false)
        );
    }

    void AdCoinSuccess()
    {
        // Logs step 0 here, then shares the success path with the coin flag set.
        FlurryWatchAd(0, true);
        WatchADUnlockLevelSuccess(true);
    }

    void AdSuccess()
    {
        WatchADUnlockLevelSuccess(false);
    }

    void WatchADUnlockLevelSuccess(bool isAdCoin)
    {
        FlurryWatchAd(1,isAdCoin);
        // Sets the unlock index to the level after this one directly instead of incrementing the
        // saved value.
        m_GameLevelModeStatisticsService.SetDarkModeUnlockIndex(LevelIndex + 1);
        bool isUnLock = m_GameLevelModeStatisticsService.CanWatchADUnlockDarkLevel(LevelIndex);
        SetWatchADUnlockTravelCanShow(isUnLock);

        //刷新页面
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_DARKMODE_SKIPLEVEL_REFRESH);
        
        FlurryStatisticsGame.WatchAD_UnlockDarkModeLevel(LevelIndex, true);


    }

    private void FlurryWatchAd(int step,bool ifAdCoin)
    {
        // The logged level is LevelIndex + 1, the level being unlocked.
        FlurryStatisticsGame.FlurryWatchAd(step, string.Format("暗域解锁关卡：{0}", LevelIndex + 1),ifAdCoin);
    }
}
