/*
 * Holds the black-hole event's player state: coin and exchange-coin balances, draw pity counters,
 * the weekly exchange list, market sign-in, sale purchase limits, the pinned target, rate-up state
 * and the guide. Stored values sit in HeiDongDataService as encoded strings with the user id
 * joined to the number. Reads decode, strip the id with Replace and parse, writes do the reverse,
 * and an empty or "-1" id stops those paths. InitHeiDongDataManager must run first: it fills the
 * static bindables that views subscribe to and builds the exchange pool that draws and list rolls
 * use.
 */
using Google.Play.Review;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrireRel;
using UnityEngine;

public partial class HeiDongDataManager
{
    /// <summary>
    /// Each service accessor looks the service up again on every use instead of caching it.
    /// </summary>
    private JinxUserInfoService userInfoService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        }
    }

    private HeiDongConfigService configService
    {
        get
        {
            return SingleTon<HeiDongConfigService>.ShareSingleTon;
        }
    }

    private JinxRewardService rewardService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService();
        }
    }

    private HuoBiDataService huoBiDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
        }
    }

    /// <summary>
    /// The encoded current server time, fetched anew on each access; callers decode it to ticks
    /// with JieFaLaoChang, so two reads in one method may differ slightly.
    /// </summary>
    private string mCurSvTime
    {
        get
        {
            return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
        }
    }

    #region 数据初始化

    /// <summary>
    /// Order matters. InitBindableProperty loads balances and rate-up state, and InitGuide resets
    /// the guide listeners. InitExchangePool creates HeiDongExchangeConfigPool, which
    /// CollectRewardPure and the list rolls index and which is null until then.
    /// </summary>
    public void InitHeiDongDataManager()
    {
        string userId = userInfoService.GetJinxUserId();
        InitBindableProperty(userId);
        InitGuide();
        InitExchangePool();
    }

    public bool GetIsUnlock()
    {
        return ElmeTiaDSer.isUnlockRole();
    }

    public string GetPrefabPath()
    {
        return "PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi";
    }

    #endregion

    #region 黑洞金币

    public void AddHeiDongHuoBi(string rewardType, string rewardCount, string className, string funName, bool flushNow = true)
    {
        // Only the two black-hole currency types are handled and any other decoded type is
        // ignored; the count is passed on still encoded for the Add methods to decode.
        rewardType = FaLaoHuHang.JieFaLaoZi(rewardType);
        if (rewardType == "CJHeiDongBi")
        {
            AddHeiDongCoinCount(rewardCount, className, funName, flushNow);
        }
        else if (rewardType == "CJHeiDongDuiHuanBi")
        {
            AddHeiDongExchangeCoinCount(rewardCount, className, funName, flushNow);
        }
    }

    private bool CanGetMeiZhouFreeCuXiao()
    {
        string userId = userInfoService.GetJinxUserId();
        // An empty or "-1" user id reports no free sale, because the stored count cannot be
        // separated from the id.
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            return false;
        }
        HeiDongLimitCuXiaoConfig config = GetMeiZhouFreeCuXiaoConfig();
        // The count comes back encoded with the id joined in, e.g. the id followed by 1 parses to
        // 1, and 1 below a limit of 2 means the free item is still available. Reading it this way
        // can also reset the weekly count and save it.
        int saleCount = FaLaoHuHang.JieFaLaoZi(GetMeiZhouCuXiaoGouMaiCiShu(config.SaleID)).Replace(userId, "").Parse();
        int limitTimes = FaLaoHuHang.JieFaLaoZheng(config.LimitTimes);
        return saleCount < limitTimes;
    }

    #endregion

    #region 每周一刷新兑换列表

    private bool CanAutoRefreshDuiHuanList()
    {
        // Read-only version of the check in GetCurHeiDongExchangeConfig: no stored list, or server
        // time at or past the Monday date derived from the last refresh date, means the weekly
        // list is due.
        string exchangeList = HeiDongDataService.GetHeiDongExchangeList();
        bool isNeedUpdate = false;
        if (string.IsNullOrEmpty(exchangeList))
        {
            isNeedUpdate = true;
        }
        else
        {
            string lastRefreshDate = HeiDongDataService.GetHeiDongLastAutoRefreshExchangeListDate();
            var nextDayDate = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDateTime(lastRefreshDate, DayOfWeek.Monday);
            long lastDateTicks = FaLaoHuHang.JieFaLaoChang(nextDayDate);
            if (FaLaoHuHang.JieFaLaoChang(mCurSvTime) >= lastDateTicks)
            {
                isNeedUpdate = true;
            }
        }
        return isNeedUpdate;
    }
    #endregion

    #region 改率

    #region 服务器相关

    public DateTime? GetGaiLvUpEndTime()
    {
        return configService.GetRewardGaiLvUpEndTime();
    }
    #endregion

    #region 头部滑动框

    public int GetRewardGaiLvUpBannerIndex()
    {
        return configService.GetRewardGaiLvUpBannerIndex();
    }

    public string GetRewardGaiLvUpBannerSpecialTagPath()
    {
        return configService.GetRewardGaiLvUpBannerSpecialTagPath();
    }

    public bool HaveKvWindow()
    {
        return configService.GetHaveKvWindow();
    }

    /// <summary>
    /// These preview getters go through GetCurUpIndex, which can rewrite the stored index and
    /// refresh the rate-up state when the index is no longer configured.
    /// </summary>
    public int GetBannerYuLanShanZhiId()
    {
        return configService.GetBannerYuLanShanZhiId(GetCurUpIndex());
    }

    public int GetBannerYuLanZuoLuoId()
    {
        return configService.GetBannerYuLanZuoLuoId(GetCurUpIndex());
    }

    public string GetBannerYuLanZiTaiId()
    {
        return configService.GetBannerYuLanZiTaiId(GetCurUpIndex());
    }
    #endregion

    #region 改率开关

    public bool GetIsGaiLvUpReward(HeiDongRewardConfigBase config)
    {
        // A null config never counts as a rate-up reward.
        return config != null && GetIsGaiLvUpReward(config.rewardType);
    }

    public bool GetIsGaiLvUpReward(string rewardType)
    {
        long nowTicks = FaLaoHuHang.JieFaLaoChang(mCurSvTime);
        long? gaiLvUpEndTicks = GetGaiLvUpEndTime()?.Ticks;
        // With no configured end time the lifted comparison against null is false, so the per-type
        // config alone decides; at or past the end time every type reports false.
        if (nowTicks >= gaiLvUpEndTicks)
        {
            return false;
        }
        return configService.GetIsGaiLvUpReward(rewardType);
    }
    #endregion

    #endregion

    #region 是否获取过
    /// <summary>
    /// Grants a rolled or exchanged reward, converting duplicates. originalReward always holds what
    /// was rolled; changeReward stays null unless the item is already owned. Owned equipment
    /// becomes ShanZhiFenChen at the part's HeChengSuiPianCost, and owned items of the listed
    /// cosmetic kinds become CJHeiDongDuiHuanBi at GetReturnYu's amount. Unowned SS equipment and
    /// unowned cosmetics are taken out of the exchange pool. The resulting type and count go to
    /// NewCollectRewardPure.
    /// </summary>
    public void CollectRewardPure(string rewardTypeMi, string rewardCountMi, ItemPinJie pinJie, bool flushNow, bool SaveDataNow, string className, string funName,
        out JinxReward originalReward, out JinxReward changeReward)
    {
        string rewardType = FaLaoHuHang.JieFaLaoZi(rewardTypeMi);
        originalReward = new JinxReward() { rewardType = rewardType, rewardCount = FaLaoHuHang.JieFaLaoZheng(rewardCountMi) };
        changeReward = null;
        GoodsInfo mInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(rewardType);
        if (mInfo.itemType == ItemTag.Equipment)
        {
            bool ishaveItem = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(mInfo, false);
            if (ishaveItem)
            {
                rewardType = "ShanZhiFenChen";
                rewardCountMi = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(mInfo.goodListID).HeChengSuiPianCost;
                changeReward = new JinxReward() { rewardType = rewardType, rewardCount = FaLaoHuHang.JieFaLaoZheng(rewardCountMi) };
            }
            else if (pinJie == ItemPinJie.SS)
            {
                // Walking backward keeps indices valid while every copy is removed; the pool holds
                // one copy per unit of ExchangeProbability, so one reward can appear many times.
                for (int i = HeiDongExchangeConfigPool.Count - 1; i >= 0; i--)
                {
                    if (HeiDongExchangeConfigPool[i].RewardTypeMi == rewardTypeMi)
                    {
                        HeiDongExchangeConfigPool.RemoveAt(i);
                    }
                }
            }
        }
        else
        {
            // Other item types, and unowned non-SS equipment, are granted unchanged and stay in
            // the pool.
            switch (mInfo.itemType)
            {
                case ItemTag.Weapon:
                case ItemTag.Hair:
                case ItemTag.Character:
                case ItemTag.Avatar:
                case ItemTag.Skin:
                case ItemTag.FaceDetail:
                case ItemTag.Pose:
                case ItemTag.DaoGuang:
                    bool ishaveItem = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(mInfo, false);
                    if (ishaveItem)
                    {
                        rewardType = "CJHeiDongDuiHuanBi";
                        // GetReturnYu is given the encoded reward type, not the decoded one.
                        rewardCountMi = configService.GetReturnYu(rewardTypeMi);
                        changeReward = new JinxReward() { rewardType = rewardType, rewardCount = FaLaoHuHang.JieFaLaoZheng(rewardCountMi) };
                    }
                    else
                    {
                        for (int i = HeiDongExchangeConfigPool.Count - 1; i >= 0; i--)
                        {
                            if (HeiDongExchangeConfigPool[i].RewardTypeMi == rewardTypeMi)
                            {
                                HeiDongExchangeConfigPool.RemoveAt(i);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        // The count stays encoded all the way; only the type is passed decoded.
        rewardService.NewCollectRewardPure(rewardType, rewardCountMi, flushNow, SaveDataNow, className, funName);
    }
    #endregion

    #region 黑洞币

    /// <summary>
    /// Loads both balances into the bindables once; afterwards they change only through the Add
    /// methods below.
    /// </summary>
    private void InitHuoBiBind(string userId)
    {
        string heiDongCoinCount = HeiDongDataService.GetHeiDongCoinCount();
        heiDongCoinCount = FaLaoHuHang.JieFaLaoZi(heiDongCoinCount).Replace(userId, "");
        mHeiDongCoinCount.Value = heiDongCoinCount.Parse();
        string heiDongExchangeCoinCount = HeiDongDataService.GetHeiDongExchangeCoinCount();
        heiDongExchangeCoinCount = FaLaoHuHang.JieFaLaoZi(heiDongExchangeCoinCount).Replace(userId, "");
        mHeiDongExchangeCoinCount.Value = heiDongExchangeCoinCount.Parse();
    }

    /// <summary>
    /// Adds an encoded signed delta to the coin balance. Stored value and delta are both decoded
    /// and stripped of the user id before parsing, e.g. 500 plus -180 gives 320. A result below
    /// zero calls ShowYouCHEATme and leaves storage and the bindable as they were. Otherwise the
    /// bindable updates, the balance is saved and the change is logged with the caller's names.
    /// </summary>
    private void AddHeiDongCoinCount(string countMi, string className, string funName, bool flushNow = true)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string curCountMi = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongCoinCount());
        curCountMi = curCountMi.Replace(userId, "");
        // Replace removes every occurrence of the id, so a delta written with the id before or
        // after the number parses the same.
        countMi = FaLaoHuHang.JieFaLaoZi(countMi).Replace(userId, "");
        int curCount = curCountMi.Parse();
        int addCount = countMi.Parse();
        curCount += addCount;
        if (curCount < 0)
        {
            GameGate.sharedInstance.ShowYouCHEATme("HeiDongCoinXiaoYu0");
            return;
        }
        mHeiDongCoinCount.Value = curCount;
        // Saved with the id after the number, the form the reads above decode.
        HeiDongDataService.SetHeiDongCoinCount(FaLaoHuHang.JiaFaLao($"{curCount}{userId}"), flushNow);
        FlurryStatisticsGame.HeiDong_AddHeiDongCoinCount(className, funName, addCount, curCount);
    }
    #endregion

    #region 兑换币

    /// <summary>
    /// Same flow and negative check as AddHeiDongCoinCount, applied to the exchange-coin key and
    /// bindable.
    /// </summary>
    private void AddHeiDongExchangeCoinCount(string countMi, string className, string funName, bool flushNow = true)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string curCountMi = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongExchangeCoinCount());
        curCountMi = curCountMi.Replace(userId, "");
        countMi = FaLaoHuHang.JieFaLaoZi(countMi).Replace(userId, "");
        int curCount = curCountMi.Parse();
        int addCount = countMi.Parse();
        curCount += addCount;
        if (curCount < 0)
        {
            GameGate.sharedInstance.ShowYouCHEATme("HeiDongCoinXiaoYu0");
            return;
        }
        mHeiDongExchangeCoinCount.Value = curCount;
        HeiDongDataService.SetHeiDongExchangeCoinCount(FaLaoHuHang.JiaFaLao($"{curCount}{userId}"), flushNow);
        FlurryStatisticsGame.HeiDong_AddHeiDongExchangeCoinCount(className, funName, addCount, curCount);
    }
    #endregion

    #region 所有奖俩
    public HeiDongRewardList GetAllRewardList(ItemTag? itemTag, bool isUp)
    {
        // isUp wins: the rate-up list is returned whatever itemTag holds; otherwise a null tag
        // means the full list.
        if (isUp)
        {
            return configService.GetAllUpRewardList();
        }

        if (itemTag == null)
        {
            return configService.GetAllRewardList();
        }
        return configService.GetAllRewardListByItemTag(itemTag.Value);
    }

    public bool IsOwnReward(string rewardType)
    {
        GoodsInfo config = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(rewardType);
        return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(config, false);
    }

    public HeiDongRewardConfig GetHaveTimeLimitReward(string rewardType)
    {
        return configService.GetHaveTimeLimitReward(rewardType);
    }
    #endregion

    #region 预览

    #region 预览列表
    public HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig> GetHeiDongShanZhiYuLanConfigs()
    {
        return configService.GetHeiDongShanZhiYuLanConfigs();
    }

    public HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig> GetHeiDongZuoLuoYuLanConfigs()
    {
        return configService.GetHeiDongZuoLuoYuLanConfigs();
    }

    public HeiDongYuLanLinkedList<HeiDongBothYuLanConfig> GetHeiDongBothYuLanConfigs()
    {
        return configService.GetHeiDongBothYuLanConfigs();
    }

    public HeiDongYuLanLinkedList<HeiDongShanZhiYuLanConfig> GetHeiDongUpShanZhiYuLanConfigs()
    {
        return configService.GetHeiDongUpShanZhiYuLanConfigs();
    }

    public HeiDongYuLanLinkedList<HeiDongZuoLuoYuLanConfig> GetHeiDongUpZuoLuoYuLanConfigs()
    {
        return configService.GetHeiDongUpZuoLuoYuLanConfigs();
    }

    public HeiDongYuLanLinkedList<HeiDongBothYuLanConfig> GetHeiDongUpBothYuLanConfigs()
    {
        return configService.GetHeiDongUpBothYuLanConfigs();
    }
    #endregion

    #endregion

    #region 商店签到

    /// <summary>
    /// The next day unlocks at midnight after the last sign-in. E.g. last index 2 signed at 15:00
    /// gives lastSignDayBegin at 00:00 the next day; from then the result is 3, and before that it
    /// stays 2.
    /// </summary>
    public int GetMarketSignTodayIndex()
    {
        int lastTodayIndex = GetMarketSignLastTodayIndex();
        DateTime lastSignDayBegin = new DateTime(FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetLastMarketSignRiQi())).AddDays(1).Date;
        DateTime curDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (curDateTime.Ticks >= lastSignDayBegin.Ticks)
        {
            lastTodayIndex++;
        }
        return lastTodayIndex;
    }

    /// <summary>
    /// On a missing user id it logs and returns 99999 instead of reading storage.
    /// </summary>
    public int GetMarketSignLastTodayIndex()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return 99999;
        }
        return FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetMarketSignedIndex()).Replace(userId, "").Parse();
    }

    public SignState ClickMarketSign(HeiDongMarketSignConfig config)
    {
        // Checks in order: event ended gives TimeOut, and a bad id or a day at or below the signed
        // index gives YiQianDao. A day past the unlocked one gives WeiDaDao, and anything else is
        // signed and gives KeQianDao.
        DateTime curDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        DateTime finishSignTime = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().EndActiveTime();
        if (curDateTime.Ticks >= finishSignTime.Ticks)
        {
            return SignState.TimeOut;
        }

        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return SignState.YiQianDao;
        }
        int todayIndex = FaLaoHuHang.JieFaLaoZheng(config.DayIndex);
        int lastTodayIndex = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetMarketSignedIndex()).Replace(userId, "").Parse();
        if (todayIndex <= lastTodayIndex)
        {
            return SignState.YiQianDao;
        }
        // Only the signed index plus one can ever be claimed, and only from midnight after the
        // last sign-in. E.g. with index 3 signed today, day 4 waits until tomorrow and day 5 is
        // refused.
        DateTime lastSignDayBegin = new DateTime(FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetLastMarketSignRiQi())).AddDays(1).Date;
        int maxCanMarketTodayIndex = lastTodayIndex;
        if (curDateTime.Ticks >= lastSignDayBegin.Ticks)
        {
            maxCanMarketTodayIndex++;
        }
        if (todayIndex > maxCanMarketTodayIndex)
        {
            return SignState.WeiDaDao;
        }
        int rewardValue = FaLaoHuHang.JieFaLaoZheng(config.RewardCount);
        // The reward is encoded with the id like any coin delta; of the three writes only the last
        // flushes.
        AddHeiDongCoinCount(FaLaoHuHang.JiaFaLao($"{rewardValue}{userId}"), "HeiDongDataManager", "ClickSign", false);
        HeiDongDataService.SetMarketSignedIndex(FaLaoHuHang.JiaFaLao($"{todayIndex}{userId}"), false);
        HeiDongDataService.SetLastMarketSignRiQi(mCurSvTime, true);
        return SignState.KeQianDao;
    }

    public DateTime GetMarketSignEndTime()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().EndActiveTime();
    }

    public List<HeiDongMarketSignConfig> GetHeiDongMarketSignConfigs()
    {
        return configService.GetHeiDongMarketSignConfigs();
    }

    public void RestartHeiDongMarketSignDayIndex()
    {
        HeiDongDataService.DeleteMarketSignedIndex();
        HeiDongDataService.DeleteLastMarketSignRiQi();
    }

    #endregion

    #region 绑定类

    /// <summary>
    /// RefreshGaiLvUpState and mUpIndex both go through GetCurUpIndex, which may save a corrected
    /// index, and InitDingGuiBind checks the pinned target against the rate-up configs.
    /// </summary>
    private void InitBindableProperty(string userId)
    {
        InitHuoBiBind(userId);
        InitBaoDiBind(userId);
        InitDuiHuanBind(userId);
        RefreshGaiLvUpState();
        mHeiDongGaiLvUpEndTime.Value = GetGaiLvUpEndTime();
        mSpecialSaleEndTime.Value = GetSpecialCuXiaoEndTime(GetSpecialCuXiaoConfig());
        mLimitFishSaleEndTime.Value = GetLimitFishCuXiaoEndTime();
        mIsSkipKaiJiangAnima.Value = GetIsSkipKaiJiangAnima();
        mUpIndex.Value = GetCurUpIndex();
        InitRedPointBind();
        InitDingGuiBind(userId);
        InitSSNotUpRewardTimesBind(userId);
    }

    #region 黑洞币
    /// <summary>
    /// The bindables are static so views can register before or after init; InitBindableProperty
    /// fills them, and a later init overwrites the values.
    /// </summary>
    private static BindableProperty<int> mHeiDongCoinCount = new BindableProperty<int>();
    public static void RegisterHeiDongCoinCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        mHeiDongCoinCount.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterHeiDongCoinCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        mHeiDongCoinCount.RemoveEvent(callBack);
    }
    #endregion

    #region 兑换币
    private static BindableProperty<int> mHeiDongExchangeCoinCount = new BindableProperty<int>();
    public static void RegisterHeiDongExchangeCoinCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        mHeiDongExchangeCoinCount.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterHeiDongExchangeCoinCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        mHeiDongExchangeCoinCount.RemoveEvent(callBack);
    }
    #endregion

    #region 兑换次数
    private static BindableProperty<int> mCurRefreshTimes = new BindableProperty<int>();
    public static void RegisterCurRefreshTimesEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        mCurRefreshTimes.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterCurRefreshTimesEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        mCurRefreshTimes.RemoveEvent(callBack);
    }

    #endregion

    #region 特价海域结束时间
    private static BindableProperty<long> mSpecialSaleEndTime = new BindableProperty<long>();
    public static void RegisterSpecialSaleEndTimeEvent(BindablePropertyValueChangeDelegate<long>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        mSpecialSaleEndTime.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterSpecialSaleEndTimeEvent(BindablePropertyValueChangeDelegate<long>.CallBack callBack)
    {
        mSpecialSaleEndTime.RemoveEvent(callBack);
    }
    #endregion

    #region 零散特价结束时间
    private static BindableProperty<long> mLimitFishSaleEndTime = new BindableProperty<long>();
    public static void RegisterLimitFishSaleEndTimeEvent(BindablePropertyValueChangeDelegate<long>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        mLimitFishSaleEndTime.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterLimitFishSaleEndTimeEvent(BindablePropertyValueChangeDelegate<long>.CallBack callBack)
    {
        mLimitFishSaleEndTime.RemoveEvent(callBack);
    }
    #endregion

    #region 概率Up结束时间
    private static BindableProperty<DateTime?> mHeiDongGaiLvUpEndTime = new BindableProperty<DateTime?>();
    public static void RegisterHeiDongGaiLvUpEndTimeEvent(BindablePropertyValueChangeDelegate<DateTime?>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        mHeiDongGaiLvUpEndTime.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterHeiDongGaiLvUpEndTimeEvent(BindablePropertyValueChangeDelegate<DateTime?>.CallBack callBack)
    {
        mHeiDongGaiLvUpEndTime.RemoveEvent(callBack);
    }
    #endregion

    #region 改率状态
    private static BindableProperty<HeiDongGaiLvUpState> mHeiDongGaiLvUpState = new BindableProperty<HeiDongGaiLvUpState>(true, HeiDongGaiLvUpState.Open);
    public static void RegisterHeiDongGaiLvUpStateEvent(BindablePropertyValueChangeDelegate<HeiDongGaiLvUpState>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        mHeiDongGaiLvUpState.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterHeiDongGaiLvUpStateEvent(BindablePropertyValueChangeDelegate<HeiDongGaiLvUpState>.CallBack callBack)
    {
        mHeiDongGaiLvUpState.RemoveEvent(callBack);
    }

    #endregion

    #region 是否跳过开奖动画
    private static BindableProperty<bool> mIsSkipKaiJiangAnima = new BindableProperty<bool>();
    public static void RegisterIsSkipKaiJiangAnimaEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        mIsSkipKaiJiangAnima.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterIsSkipKaiJiangAnimaEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        mIsSkipKaiJiangAnima.RemoveEvent(callBack);
    }

    #endregion

    #region 定轨相关
    /// <summary>
    /// Value1 holds the stored pinned-draw count; InitDingGuiBind sets Value2 to 2.
    /// </summary>
    private static BindablePropertyTwoValue<int, int> mDingGuiTimes = new BindablePropertyTwoValue<int, int>();
    public static void RegisterDingGuiTimesEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        mDingGuiTimes.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterDingGuiTimesEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack)
    {
        mDingGuiTimes.RemoveEvent(callBack);
    }

    public int GetCurDingGuiTimes()
    {
        return mDingGuiTimes.Value1;
    }
    /// <summary>
    /// Null when nothing is pinned, and set back to null by ClearDingGui.
    /// </summary>
    private static BindableProperty<HeiDongRandomRewardConfig> mDingGuiTarget = new BindableProperty<HeiDongRandomRewardConfig>();

    public HeiDongRandomRewardConfig GetCurDingGuiTarget()
    {
        return mDingGuiTarget.Value;
    }

    public static void RegisterDingGuiTargetEvent(BindablePropertyValueChangeDelegate<HeiDongRandomRewardConfig>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        mDingGuiTarget.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterDingGuiTargetEvent(BindablePropertyValueChangeDelegate<HeiDongRandomRewardConfig>.CallBack callBack)
    {
        mDingGuiTarget.RemoveEvent(callBack);
    }

    #endregion

    #region 红点

    /// <summary>
    /// The total dot is the OR of the exchange and sale dots, recomputed the same way by both
    /// setters below; the SS dot stays outside it.
    /// </summary>
    private void InitRedPointBind()
    {
        mHeiDongExchangeRedPoint.Value = CanAutoRefreshDuiHuanList();
        // CanGetMeiZhouFreeCuXiao reads the weekly count through a method that can reset and save
        // it.
        mHeiDongSaleRedPoint.Value = CanGetMeiZhouFreeCuXiao();
        mHeiDongHaveRedPoint.Value = mHeiDongExchangeRedPoint.Value || mHeiDongSaleRedPoint.Value;
        mHeiDongHaveSSPoint.Value = GetCanShowHeiDongSSPoint();
    }

    #region 总的

    private static BindableProperty<bool> mHeiDongHaveRedPoint = new BindableProperty<bool>();

    public static void RegisterHeiDongHaveRedPointEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        mHeiDongHaveRedPoint.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterHeiDongHaveRedPointEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        mHeiDongHaveRedPoint.RemoveEvent(callBack);
    }

    #endregion

    #region SS奖池
    private static BindableProperty<bool> mHeiDongHaveSSPoint = new BindableProperty<bool>();

    public static void RegisterHeiDongHaveSSPointEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        mHeiDongHaveSSPoint.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterHeiDongHaveSSPointEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        mHeiDongHaveSSPoint.RemoveEvent(callBack);
    }

    private bool GetCanShowHeiDongSSPoint()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetCanShowHeiDongSSPoint();
    }

    /// <summary>
    /// Stores the flag through GetGameDataLocal and clears the dot at once without reading it back.
    /// </summary>
    public void SetTodayIsShowHeiDongSSPoint()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetCanShowHeiDongSSPoint();
        mHeiDongHaveSSPoint.Value = false;
    }

    #endregion

    #region 促销
    private static BindableProperty<bool> mHeiDongSaleRedPoint = new BindableProperty<bool>();

    public void SetHeiDongSaleRedPoint(bool have)
    {
        mHeiDongSaleRedPoint.Value = have;
        mHeiDongHaveRedPoint.Value = mHeiDongExchangeRedPoint.Value || mHeiDongSaleRedPoint.Value;
    }

    public static void RegisterHeiDongSaleRedPointEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        mHeiDongSaleRedPoint.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterHeiDongSaleRedPointEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        mHeiDongSaleRedPoint.RemoveEvent(callBack);
    }

    #endregion

    #region 兑换
    private static BindableProperty<bool> mHeiDongExchangeRedPoint = new BindableProperty<bool>();

    public void SetHeiDongExchangeRedPoint(bool have)
    {
        mHeiDongExchangeRedPoint.Value = have;
        mHeiDongHaveRedPoint.Value = mHeiDongExchangeRedPoint.Value || mHeiDongSaleRedPoint.Value;
    }

    public static void RegisterHeiDongExchangeRedPointEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        mHeiDongExchangeRedPoint.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterHeiDongExchangeRedPointEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        mHeiDongExchangeRedPoint.RemoveEvent(callBack);
    }

    #endregion

    #endregion

    #region 保底
    /// <summary>
    /// Snapshot of the pity counter after the last normal draw; NeedRestart is true when that
    /// batch's best level was SS.
    /// </summary>
    private struct BaoDiRefreshData
    {
        public float Value;
        public bool NeedRestart;
    }
    private BaoDiRefreshData baoDiRefreshData;
    private static BindableProperty<int> mHeiDongBaoDiValue = new BindableProperty<int>();

    /// <summary>
    /// Returns the snapshot without resetting it, so repeated calls see the same values until the
    /// next normal draw.
    /// </summary>
    public void GetHeiDongBaoDiValue(out float baoDiValue, out bool needRestart)
    {
        baoDiValue = baoDiRefreshData.Value;
        needRestart = baoDiRefreshData.NeedRestart;
    }

    public static void RegisterHeiDongBaoDiValueEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        mHeiDongBaoDiValue.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterHeiDongBaoDiValueEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        mHeiDongBaoDiValue.RemoveEvent(callBack);
    }
    #endregion

    #region SS次数
    private static BindableProperty<int> mSSNotUpRewardTimes = new BindableProperty<int>();

    public static void RegisterSSNotUpRewardTimesEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        mSSNotUpRewardTimes.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterSSNotUpRewardTimesEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        mSSNotUpRewardTimes.RemoveEvent(callBack);
    }
    #endregion

    #region Up索引
    private static BindableProperty<int> mUpIndex = new BindableProperty<int>();

    public static void RegisterUpIndexEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        mUpIndex.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public static void UnregisterUpIndexEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        mUpIndex.RemoveEvent(callBack);
    }
    #endregion

    #endregion

    #region 抽奖

    private RenWuJianTingManager mRenWuJianTingManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
        }
    }

    #region 开关

    public bool GetIsSkipKaiJiangAnima()
    {
        return HeiDongDataService.GetIsSkipKaiJiangAnima();
    }

    /// <summary>
    /// Negates the stored flag, not the bindable, then pushes the result so both agree.
    /// </summary>
    public void ChangeIsSkipKaiJiangAnimaState()
    {
        bool isSkip = !GetIsSkipKaiJiangAnima();
        HeiDongDataService.SetIsSkipKaiJiangAnima(isSkip);
        mIsSkipKaiJiangAnima.Value = isSkip;
    }

    /// <summary>
    /// Flips the player's rate-up switch; the state still becomes Done when no unowned rate-up
    /// reward remains.
    /// </summary>
    public void ChangeGaiLvUpOpenState()
    {
        bool isOpen = !HeiDongDataService.GetIsOpenGaiLvUp();
        HeiDongDataService.SetIsOpenGaiLvUp(isOpen);
        SetGaiLvUpState(isOpen);
    }

    private void RefreshGaiLvUpState()
    {
        SetGaiLvUpState(HeiDongDataService.GetIsOpenGaiLvUp());
    }

    private void SetGaiLvUpState(bool isOpen)
    {
        // Done takes priority over the switch: GetGaiLvUpRandomReward is null once the current
        // index has no configs or every reward there is owned. It picks at random, but only null
        // versus not-null matters here.
        if (GetGaiLvUpRandomReward(GetCurUpIndex()) == null)
        {
            mHeiDongGaiLvUpState.Value = HeiDongGaiLvUpState.Done;
        }
        else
        {
            mHeiDongGaiLvUpState.Value = isOpen ? HeiDongGaiLvUpState.Open : HeiDongGaiLvUpState.Close;
        }
    }

    #endregion

    #region 抽奖
    /// <summary>
    /// Coroutine for a single draw or a ten-draw at 180 coins per draw. It checks the id and
    /// balance, reports the draw count to mRenWuJianTingManager and charges the coins, yielding
    /// between steps. Guide draws hand out the first openTimes guide configs in order and report
    /// SS. Normal draws roll levels, apply the pity rules and grant rewards, then save counters and
    /// stats. Early exits call JuhuaHide and pass null with C to onComplete.
    /// </summary>
    public IEnumerator RandomReward(HeiDongOpenType openType, bool isGuide, Action<List<HeiDongKaiJiangRewardData>, HeiDongRewardLevel> onComplete)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            JinxCommonPopup.JuhuaHide();
            onComplete?.Invoke(null, HeiDongRewardLevel.C);
            yield break;
        }
        // Ten costs 10 × 180 = 1800 coins, so a balance of 1799 ends with no draw.
        int openTimes = openType == HeiDongOpenType.Ten ? 10 : 1;
        int openCoinCount = openTimes * 180;
        int curCoinCount = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongCoinCount()).Replace(userId, "").Parse();
        if (openCoinCount > curCoinCount)
        {
            JinxCommonPopup.JuhuaHide();
            onComplete?.Invoke(null, HeiDongRewardLevel.C);
            yield break;
        }
        yield return null;
        HeiDongRewardLevel reardLevel = HeiDongRewardLevel.C;
        // The count is reported and the coins charged before any reward is picked.
        mRenWuJianTingManager.AddHeiDongChongCi(FaLaoHuHang.JiaFaLao(openTimes));
        AddHeiDongCoinCount(FaLaoHuHang.JiaFaLao($"{-openCoinCount}{userId}"), "HeiDongDataManager", "RandomReward", false);
        List<HeiDongKaiJiangRewardData> result = new();
        if (isGuide)
        {
            List<HeiDongRandomRewardConfig> guideConfigs = configService.GetGuideRewardConfigs();
            HeiDongKaiJiangRewardData randomResult;
            for (int i = 0; i < openTimes; i++)
            {
                // guideConfigs needs at least openTimes entries; each is copied before granting,
                // and only the last grant saves data.
                randomResult = RealChouJiangCollectRewardPure(new HeiDongRandomRewardConfig(guideConfigs[i]), false, i == openTimes - 1);
                yield return null;
                result.Add(randomResult);
            }
            FlurryStatisticsGame.HeiDong_GuideChouJiang(openTimes, result);
            // Guide draws always report SS as the batch level, whatever was granted.
            reardLevel = HeiDongRewardLevel.SS;
            guideConfigs = null;
        }
        else
        {
            // Three stored counters: baoDiValue drives the 50-draw pity, toNowValue the one-off
            // thresholds in RefreshLimitedSongTimes, everyOneToNowValue the repeating cycle in
            // RefreshSpecialSongTimes.
            int baoDiValue = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongBaoDiValue()).Replace(userId, "").Parse();
            yield return null;
            int toNowValue = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongLastGetSongBaoDiToNowValue()).Replace(userId, "").Parse();
            yield return null;
            int everyOneToNowValue = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongLastGetSongBaoDiEveryOneToNowValue()).Replace(userId, "").Parse();
            yield return null;
            List<string> rewardPool = configService.GetRewardPinJiePool();
            Dictionary<HeiDongRewardLevel, List<HeiDongRandomRewardConfig>> configs;
            // The rate-up pool is used only when it exists, the player's switch is on and an
            // unowned rate-up reward remains at the current index; otherwise the normal pool.
            if (configService.GetRewardGaiLvUpPoolByLevel() != null && HeiDongDataService.GetIsOpenGaiLvUp() && GetGaiLvUpRandomReward(GetCurUpIndex()) != null)
            {
                configs = configService.GetRewardGaiLvUpPoolByLevel();
            }
            else
            {
                configs = configService.GetRewardNormalPoolByLevel();
            }

            // Read once so every CanUseReward check in the batch uses the same server time.
            long curTicks = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
            HeiDongKaiJiangRewardData randomResult;
            // i advances only when the rolled level has configs. A level missing from configs
            // rolls again without using up a draw, but the counter changes from that roll remain.
            for (int i = 0; i < openTimes;)
            {
                int reardIndex = RandomEx.ForLoopNext(0, rewardPool.Count);
                // Each pool entry decodes to the level name with its own index text mixed in,
                // which is removed before the enum lookup; an unknown name falls back to C.
                HeiDongRewardLevel realReardLevel = EnumGetter<HeiDongRewardLevel>.GetEnum(FaLaoHuHang.JieFaLaoZi(rewardPool[reardIndex]).Replace(reardIndex.ToString(), ""), HeiDongRewardLevel.C);
                if (realReardLevel != HeiDongRewardLevel.SS)
                {
                    baoDiValue++;
                    toNowValue++;
                    everyOneToNowValue++;
                    // The two counters are saved at once because RefreshSpecialSongTimes and
                    // RefreshLimitedSongTimes read them back from storage, not from these locals.
                    HeiDongDataService.SetHeiDongLastGetSongBaoDiToNowValue(FaLaoHuHang.JiaFaLao($"{toNowValue}{userId}"), false);
                    HeiDongDataService.SetHeiDongLastGetSongBaoDiEveryOneToNowValue(FaLaoHuHang.JiaFaLao($"{everyOneToNowValue}{userId}"), false);
                    // The first rule that fires turns the roll into SS: the repeating cycle, then
                    // a one-off threshold, then the 50-draw pity.
                    if (RefreshSpecialSongTimes())
                    {
                        // RefreshSpecialSongTimes has already stored zero; resetting the local
                        // keeps the final save from writing the old count back.
                        everyOneToNowValue = 0;
                        realReardLevel = HeiDongRewardLevel.SS;
                    }
                    else if (RefreshLimitedSongTimes())
                    {
                        // Same for the one-off counter, which RefreshLimitedSongTimes has already
                        // zeroed in storage.
                        toNowValue = 0;
                        realReardLevel = HeiDongRewardLevel.SS;
                    }
                    else if (baoDiValue >= 50)
                    {
                        // E.g. after 49 non-SS rolls, the 50th non-SS roll brings baoDiValue to 50
                        // and is upgraded.
                        realReardLevel = HeiDongRewardLevel.SS;
                    }
                }
                if (realReardLevel == HeiDongRewardLevel.SS)
                {
                    // Any SS, rolled or forced, restarts the pity count at zero.
                    baoDiValue = 0;
                }
                // Lower enum values are better here (the batch starts at C and SS is the goal), so
                // reardLevel keeps the best level seen so far.
                if (reardLevel > realReardLevel)
                {
                    reardLevel = realReardLevel;
                }
                // Ten-draw guarantee: on the tenth draw, if nothing at S or better has come up,
                // this roll becomes S. i reaches 9 only in a ten-draw.
                if (i == 9 && reardLevel > HeiDongRewardLevel.S)
                {
                    realReardLevel = HeiDongRewardLevel.S;
                    reardLevel = realReardLevel;
                }
                if (configs.TryGetValue(realReardLevel, out var rewardConfigs))
                {
                    HeiDongRandomRewardConfig randomReward;
                    // Keeps picking until a reward accepts curTicks, so the loop ends only if the
                    // level holds at least one usable reward.
                    do
                    {
                        randomReward = rewardConfigs[RandomEx.ForLoopNext(0, rewardConfigs.Count)];
                    }
                    while (!randomReward.CanUseReward(curTicks));

                    // ChouJiangCollectRewardPure may swap an SS for the rate-up reward; only the
                    // last draw passes SaveDataNow as true.
                    randomResult = ChouJiangCollectRewardPure( new HeiDongRandomRewardConfig(randomReward), false, i == openTimes - 1);
                    yield return null;
                    result.Add(randomResult);
                    i++;
                }
            }
            // The bindable, the snapshot and storage all get the final pity value; of the three
            // counter writes only the last flushes.
            mHeiDongBaoDiValue.Value = baoDiValue;
            baoDiRefreshData.Value = baoDiValue;
            baoDiRefreshData.NeedRestart = reardLevel == HeiDongRewardLevel.SS;
            HeiDongDataService.SetHeiDongBaoDiValue(FaLaoHuHang.JiaFaLao($"{baoDiValue}{userId}"), false);
            HeiDongDataService.SetHeiDongLastGetSongBaoDiToNowValue(FaLaoHuHang.JiaFaLao($"{toNowValue}{userId}"), false);
            HeiDongDataService.SetHeiDongLastGetSongBaoDiEveryOneToNowValue(FaLaoHuHang.JiaFaLao($"{everyOneToNowValue}{userId}"), true);
            // Recomputed after granting so the state reflects the rewards just handed out.
            RefreshGaiLvUpState();
            yield return null;
            // chouJiangTimes counts batches per open type, while the daily total counts single
            // draws, e.g. a ten-draw adds 1 to the first and 10 to the second.
            int chouJiangTimes = HeiDongDataService.GetHeiDongChouJiangTotalTimes(openType);
            chouJiangTimes += 1;
            int oldtotalTimes = HeiDongDataService.GetHeiDongDailyChouJiangTotalTimes();
            int totalTimes = oldtotalTimes + (openType == HeiDongOpenType.Ten ? 10 : 1);
            HeiDongDataService.SetHeiDongChouJiangTotalTimes(openType, chouJiangTimes, false);
            HeiDongDataService.SetHeiDongDailyChouJiangTotalTimes(totalTimes, true);
            FlurryStatisticsGame.HeiDong_ChouJiang(GetBannerYuLanShanZhiId(), openType, totalTimes, chouJiangTimes, result);
            rewardPool = null;
            configs = null;
        }
        onComplete?.Invoke(result, reardLevel);
    }

    /// <summary>
    /// Starts a new repeating cycle: RandomSonType picks the next type from the last one and
    /// supplies its NeedChouTimes, and the count since the last one is reset to zero and flushed.
    /// </summary>
    private void RefreshSongTimes()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string lastSongType = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongLastGetSongBaoDiEveryOneSongType()).Replace(userId, "");
        SongData songData = HeiDongDataService.RandomSonType(EnumGetter<HeiDongSSSongType>.GetEnum(lastSongType, HeiDongSSSongType.Null));
        HeiDongDataService.SetHeiDongLastGetSongBaoDiEveryOneSongType(FaLaoHuHang.JiaFaLao($"{songData.curSongType}{userId}"), false);
        HeiDongDataService.SetHeiDongLastGetSongBaoDiEveryOneNeedTimes(FaLaoHuHang.JiaFaLao($"{songData.NeedChouTimes}{userId}"), false);
        HeiDongDataService.SetHeiDongLastGetSongBaoDiEveryOneToNowValue(FaLaoHuHang.JiaFaLao($"{0}{userId}"), true);
    }

    /// <summary>
    /// True only when a cycle exists and its count has passed the needed draws, e.g. need 30 and
    /// count 31; that also starts the next cycle. With no cycle it starts one and returns false.
    /// </summary>
    private bool RefreshSpecialSongTimes()
    {
        if (HeiDongDataService.isHaveChangQiSong())
        {
            string userId = userInfoService.GetJinxUserId();
            int lastSongTotalTimes = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongLastGetSongBaoDiEveryOneToNowValue()).Replace(userId, "").Parse();
            int lastSongNeedTimes = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongLastGetSongBaoDiEveryOneNeedTimes()).Replace(userId, "").Parse();
            if (lastSongTotalTimes > lastSongNeedTimes)
            {
                RefreshSongTimes();
                return true;
            }
            return false;
        }
        else
        {
            RefreshSongTimes();
            return false;
        }
    }

    /// <summary>
    /// Thresholds are tested in stored order; the first one the count has reached is removed and
    /// the count zeroed, so each threshold gives one SS. E.g. thresholds 20 and 60 with count 20
    /// remove 20, and the count then climbs from zero toward 60.
    /// </summary>
    private bool RefreshLimitedSongTimes()
    {
        string userId = userInfoService.GetJinxUserId();
        int songTotalTimes = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongLastGetSongBaoDiToNowValue()).Replace(userId, "").Parse();
        List<string> songs = HeiDongDataService.GetBaoDiSongMi();
        List<int> songIntsTimes = new();
        if (songs != null)
        {
            for (int i = 0; i < songs.Count; i++)
            {
                int songTimes = FaLaoHuHang.JieFaLaoZi(songs[i]).Replace(userId, "").Parse();
                songIntsTimes.Add(songTimes);
            }
            for (int i = 0; i < songIntsTimes.Count; i++)
            {
                if (songTotalTimes >= songIntsTimes[i])
                {
                    HeiDongDataService.RemoveBaoDiSongMi(i, false);
                    HeiDongDataService.SetHeiDongLastGetSongBaoDiToNowValue(FaLaoHuHang.JiaFaLao($"{0}{userId}"), false);
                    return true;
                }
            }
        }
        return false;
    }
    #endregion
    #region 定轨相关

    public string GetHeiDongDingGuiTimes()
    {
        return HeiDongDataService.GetHeiDongDingGuiTimes();
    }

    public void ChangeHeiDongDingGuiTarget(string configId)
    {
    }

    /// <summary>
    /// With the player's switch on, an SS roll is swapped for a random unowned rate-up reward at
    /// the current index; if none remains the rolled SS is kept. The switch is read from storage,
    /// not from the bindable state.
    /// </summary>
    private HeiDongKaiJiangRewardData ChouJiangCollectRewardPure(HeiDongRandomRewardConfig config, bool flushNow, bool SaveDataNow)
    {
        if (config.PinJie == ItemPinJie.SS)
        {
            if (HeiDongDataService.GetIsOpenGaiLvUp())
            {
                HeiDongRandomRewardConfig upReward = GetGaiLvUpRandomReward(GetCurUpIndex());
                if (upReward != null)
                {
                    config = upReward;
                }
            }
        }
        return RealChouJiangCollectRewardPure(config, flushNow, SaveDataNow);
    }

    /// <summary>
    /// Grants through CollectRewardPure, so pool removal and duplicate conversion apply to draws
    /// too, and wraps both rewards with the config's display data.
    /// </summary>
    private HeiDongKaiJiangRewardData RealChouJiangCollectRewardPure(HeiDongRandomRewardConfig config, bool flushNow, bool SaveDataNow)
    {
        CollectRewardPure(config.RewardTypeMi, config.RewardCountMi, config.PinJie, flushNow, SaveDataNow, "HeiDongDataManager", "RandomReward",
            out var originalReward, out var changedReward);
        return new HeiDongKaiJiangRewardData(originalReward, changedReward, config.Level, config.PinJie, config.NeedPlayQuanPing);
    }
    #endregion

    #region 改率服务器相关
    /// <summary>
    /// Once the rate-up period has ended, it reloads the config, stores the new tag and clears the
    /// non-up SS count. It then pushes the new end time, recomputes the state and stores index 0.
    /// </summary>
    public void CheckRewardGaiLvUp()
    {
        DateTime now = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        long? closeTimeTimeValue = GetGaiLvUpEndTime()?.Ticks;
        long nowValue = now.Ticks;
        // A null end time makes this comparison false, so nothing is reloaded.
        if (closeTimeTimeValue <= nowValue)
        {
            configService.ReloadGaiLvUp();
            HeiDongDataService.SetHeiDongLastGaiLvUpTarget(configService.GetGaiLvUpBiaoShi(), false);
            ClearSSNotUpRewardTimes();
            mHeiDongGaiLvUpEndTime.Value = GetGaiLvUpEndTime();
            RefreshGaiLvUpState();
            SetCurUpIndex(0);
        }
    }

    /// <summary>
    /// Seeds the bindable and snapshot from storage; NeedRestart starts false.
    /// </summary>
    private void InitBaoDiBind(string userId)
    {
        string baoDiValue = HeiDongDataService.GetHeiDongBaoDiValue();
        baoDiValue = FaLaoHuHang.JieFaLaoZi(baoDiValue).Replace(userId, "");
        mHeiDongBaoDiValue.Value = baoDiValue.Parse();
        baoDiRefreshData = new BaoDiRefreshData();
        baoDiRefreshData.Value = mHeiDongBaoDiValue.Value;
    }

    /// <summary>
    /// Keeps the pinned target only when the id is usable, a target is stored and it still resolves
    /// to a current rate-up reward; any failure clears target and count together. The stored id is
    /// decoded, stripped and re-encoded without the user id, the key form the rate-up config
    /// dictionaries are searched with.
    /// </summary>
    private void InitDingGuiBind(string userId)
    {
        // Set before any clearing, so it holds 2 on every path.
        mDingGuiTimes.Value2 = 2;
        bool needClear = false;
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            needClear = true;
        }
        else
        {
            string targetRewardType = HeiDongDataService.GetHeiDongDingGuiTarget();
            if (!string.IsNullOrEmpty(targetRewardType))
            {
                targetRewardType = FaLaoHuHang.JieFaLaoZi(targetRewardType).Replace(userId, "");
                //保险检查下,如果不是改率的目标就清掉
                mDingGuiTarget.Value = GetGaiLvUpRandomRewardByUniqueId(FaLaoHuHang.JiaFaLao(targetRewardType));
                // GetIsGaiLvUpReward(null) is false, so a target missing from the current configs,
                // or any target after the rate-up end time, is cleared.
                if (!GetIsGaiLvUpReward(mDingGuiTarget.Value))
                {
                    needClear = true;
                }
            }
            else
            {
                needClear = true;
            }
        }
        if (needClear)
        {
            ClearDingGui();
        }
        else
        {
            string timesMi = HeiDongDataService.GetHeiDongDingGuiTimes();
            string times = FaLaoHuHang.JieFaLaoZi(timesMi).Replace(userId, "");
            mDingGuiTimes.Value1 = times.Parse();
        }
    }

    /// <summary>
    /// The non-up SS count survives only while the stored rate-up tag equals the current config's
    /// tag; a new or missing tag is stored and the count cleared.
    /// </summary>
    private void InitSSNotUpRewardTimesBind(string userId)
    {
        bool needClear = false;
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            needClear = true;
        }
        else
        {
            string lastGaiLvUpBiaoshi = HeiDongDataService.GetHeiDongLastGaiLvUpTarget();
            string curGaiLvUpBiaoshi = configService.GetGaiLvUpBiaoShi();
            if (string.IsNullOrEmpty(lastGaiLvUpBiaoshi) || lastGaiLvUpBiaoshi != curGaiLvUpBiaoshi)
            {
                needClear = true;
                HeiDongDataService.SetHeiDongLastGaiLvUpTarget(curGaiLvUpBiaoshi, false);
            }
        }

        if (needClear)
        {
            ClearSSNotUpRewardTimes();
        }
        else
        {
            string timesMi = HeiDongDataService.GetHeiDongSSNotUpRewardTimes();
            string times = FaLaoHuHang.JieFaLaoZi(timesMi).Replace(userId, "");
            mSSNotUpRewardTimes.Value = times.Parse();
        }
    }

    public void ClearDingGui()
    {
        HeiDongDataService.DeleteHeiDongDingGuiTarget();
        HeiDongDataService.DeleteHeiDongDingGuiTimes();
        mDingGuiTimes.Value1 = 0;
        mDingGuiTarget.Value = null;
    }

    private void ClearSSNotUpRewardTimes()
    {
        HeiDongDataService.DeleteHeiDongSSNotUpRewardTimes();
        mSSNotUpRewardTimes.Value = 0;
    }

    public List<HeiDongRandomRewardConfig> GetCanDingGuiList()
    {
        return configService.GetCanDingGuiList();
    }

    /// <summary>
    /// Returns the stored index if it is a configured rate-up key; otherwise it falls back to the
    /// first key, saves it and refreshes the state. The nested refresh calls back into this method,
    /// which then finds the key just saved. The config dictionary must not be empty, as First()
    /// needs an element.
    /// </summary>
    public int GetCurUpIndex()
    {
        int curUpIndex = HeiDongDataService.GetCurUpIndex();
        var configs = configService.GetAllGaiLvUpRandomRewardConfigs();
        foreach ( var config in configs)
        {
            if (config.Key == curUpIndex)
            {
                return curUpIndex;
            }
        }
        curUpIndex = configService.GetAllGaiLvUpRandomRewardConfigs().First().Key;
        SetCurUpIndex(curUpIndex);
        RefreshGaiLvUpState();
        return curUpIndex;
    }

    /// <summary>
    /// Advances to the following key and saves it, so this changes state as well as returning it.
    /// </summary>
    public int GetNextrUpIndex()
    {
        int curUpIndex = GetCurUpIndex();
        int nextrUpIndex = GetNextrUpIndex(curUpIndex);
        SetCurUpIndex(nextrUpIndex);
        RefreshGaiLvUpState();
        return nextrUpIndex;
    }

    private void SetCurUpIndex(int index)
    {
        HeiDongDataService.SetCurUpIndex(index);
    }

    /// <summary>
    /// True when more than one rate-up index is configured.
    /// </summary>
    public bool HaveOtherUpIndex()
    {
        var configs = configService.GetAllGaiLvUpRandomRewardConfigs();
        return configs.Count > 1;
    }

    /// <summary>
    /// Searches each index's dictionary in enumeration order and returns the first match, or null.
    /// </summary>
    private HeiDongRandomRewardConfig GetGaiLvUpRandomRewardByUniqueId(string uniqueId)
    {
        var confgis = configService.GetAllGaiLvUpRandomRewardConfigs().Values;
        foreach (var itemConfig in confgis)
        {
            if (itemConfig != null && itemConfig.TryGetValue(uniqueId, out var config))
            {
                return config;
            }
        }
        return null;
    }

    /// <summary>
    /// Null when the index isn't configured or all its rewards are owned; otherwise a random
    /// unowned one, so repeated calls can return different rewards.
    /// </summary>
    private HeiDongRandomRewardConfig GetGaiLvUpRandomReward(int index)
    {
        if (configService.GetAllGaiLvUpRandomRewardConfigs().TryGetValue(index, out var configs))
        {
            var nowList = configs.Values.ToListEx(x => !JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(x.rewardType));
            if (nowList != null && nowList.Count > 0)
            {
                return nowList[RandomEx.ForLoopNext(0, nowList.Count)];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first key larger than curIndex in enumeration order, wrapping to the first key.
    /// E.g. with keys 1, 3 and 5, index 3 gives 5 and index 5 gives 1.
    /// </summary>
    private int GetNextrUpIndex(int curIndex)
    {
        var configs = configService.GetAllGaiLvUpRandomRewardConfigs();
        foreach (var config in configs)
        {
            if (config.Key > curIndex)
            {
                return config.Key;
            }
        }
        return configService.GetAllGaiLvUpRandomRewardConfigs().First().Key;
    }
    #endregion

    #region 促销

    public List<HeiDongCuXiaoConfig> GetNormalCuXiaoConfigs()
    {

        return configService.GetNormalCuXiaoConfigs();
    }

    public HeiDongLimitCuXiaoConfig GetMeiZhouCuXiaoConfig()
    {
        return configService.GetMeiZhouCuXiaoConfig();
    }

    public HeiDongLimitCuXiaoConfig GetMeiYueCuXiaoConfig()
    {
        return configService.GetMeiYueCuXiaoConfig();
    }

    public List<HeiDongLimitCuXiaoConfig> GetMeiZhouCuXiaoConfigs()
    {
        return configService.GetMeiZhouCuXiaoConfigs();
    }

    public List<HeiDongLimitCuXiaoConfig> GetLimitFishCuXiaoConfigs()
    {

        return configService.GetLimitFishCuXiaoConfigs();
    }

    public HeiDongLimitCuXiaoConfig GetSpecialCuXiaoConfig()
    {

        return configService.GetSpecialCuXiaoConfig();
    }

    public HeiDongLimitCuXiaoConfig GetFuPinCuXiaoConfig()
    {

        return configService.GetFuPinCuXiaoConfig();
    }

    public HeiDongLimitCuXiaoConfig GetMeiZhouFreeCuXiaoConfig()
    {
        return configService.GetMeiZhouFreeCuXiaoConfig();
    }

    /// <summary>
    /// Returns the encoded weekly purchase count and moves storage to the new key as it reads; a
    /// bad id gives the id followed by 99, encoded. At or past the Monday date derived from the
    /// last purchase date, the count resets to zero, the old key is deleted and the date becomes
    /// now. Otherwise a value under the old key is copied to the new key and deleted, else the new
    /// key is read.
    /// </summary>
    public string GetMeiZhouCuXiaoGouMaiCiShu(int saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "99");
        }
        string lastGouMaiRiQi = HeiDongDataService.GetLastGouMaiCuXiaoRiQi(saleID);
        long lastRefreshTicks = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDateTime(lastGouMaiRiQi, DayOfWeek.Monday));
        if (FaLaoHuHang.JieFaLaoChang(mCurSvTime) >= lastRefreshTicks)
        {
            string value = FaLaoHuHang.JiaFaLao(userId + "0");
            HeiDongDataService.SetCuXiaoNewGouMaiCiShu(saleID.ToString(), value, false);
            HeiDongDataService.DeleteCuXiaoGouMaiCiShu(saleID);
            HeiDongDataService.SetLastGouMaiCuXiaoRiQi(saleID, mCurSvTime, true);
            return value;
        }
        string countValue = HeiDongDataService.GetCuXiaoGouMaiCiShu(saleID);
        if (!string.IsNullOrEmpty(countValue))
        {
            HeiDongDataService.SetCuXiaoNewGouMaiCiShu(saleID.ToString(), countValue, false);
            HeiDongDataService.DeleteCuXiaoGouMaiCiShu(saleID);
        }
        else
        {
            countValue = HeiDongDataService.GetCuXiaoNewGouMaiCiShu(saleID);
        }
        return countValue;
    }

    /// <summary>
    /// Same as the weekly version, except the reset point is GetNextMonthDate applied to the last
    /// purchase date.
    /// </summary>
    public string GetMeiYueCuXiaoGouMaiCiShu(int saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "99");
        }
        string lastGouMaiRiQi = HeiDongDataService.GetLastGouMaiCuXiaoRiQi(saleID);
        long lastRefreshTicks = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextMonthDate(lastGouMaiRiQi, 1, 0));
        if (FaLaoHuHang.JieFaLaoChang(mCurSvTime) >= lastRefreshTicks)
        {
            string value = FaLaoHuHang.JiaFaLao(userId + "0");
            HeiDongDataService.SetCuXiaoNewGouMaiCiShu(saleID.ToString(), value, false);
            HeiDongDataService.DeleteCuXiaoGouMaiCiShu(saleID);
            HeiDongDataService.SetLastGouMaiCuXiaoRiQi(saleID, mCurSvTime, true);
            return value;
        }
        string countValue = HeiDongDataService.GetCuXiaoGouMaiCiShu(saleID);
        if (!string.IsNullOrEmpty(countValue))
        {
            HeiDongDataService.SetCuXiaoNewGouMaiCiShu(saleID.ToString(), countValue, false);
            HeiDongDataService.DeleteCuXiaoGouMaiCiShu(saleID);

        }
        else
        {
            countValue = HeiDongDataService.GetCuXiaoNewGouMaiCiShu(saleID);
        }
        return countValue;
    }

    /// <summary>
    /// No time-based reset; the returned value always comes from the new key.
    /// </summary>
    public string GetNormalCuXiaoGouMaiCiShu(int saleID)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao(userId + "99");
        }
        string countValue = HeiDongDataService.GetCuXiaoGouMaiCiShu(saleID);
        if (!string.IsNullOrEmpty(countValue))
        {
            HeiDongDataService.DeleteCuXiaoGouMaiCiShu(saleID);
        }
        return HeiDongDataService.GetCuXiaoNewGouMaiCiShu(saleID);
    }

    /// <summary>
    /// Takes the old key's value if present (deleting it), else the new key's, adds one and saves
    /// under the new key with the id before the number, e.g. 2 becomes 3. A separate lifetime total
    /// per sale is raised and logged.
    /// </summary>
    public void AddCuXiaoGouMaiCiShu(int saleID, string className, string funName, bool flushNow = false)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string countValue = HeiDongDataService.GetCuXiaoGouMaiCiShu(saleID);
        if (!string.IsNullOrEmpty(countValue))
        {
            HeiDongDataService.DeleteCuXiaoGouMaiCiShu(saleID);
        }
        else
        {
            countValue = HeiDongDataService.GetCuXiaoNewGouMaiCiShu(saleID);
        }
        countValue = FaLaoHuHang.JieFaLaoZi(countValue).Replace(userId, "");
        int oldCount = countValue.Parse();
        int newCount = oldCount + 1;
        HeiDongDataService.SetCuXiaoNewGouMaiCiShu(saleID.ToString(), FaLaoHuHang.JiaFaLao(userId + newCount), false);
        int totalCount = HeiDongDataService.GetCuXiaoTotalGouMaiCiShu(saleID) + 1;
        HeiDongDataService.SetCuXiaoTotalGouMaiCiShu(saleID, totalCount, flushNow);
        FlurryStatisticsGame.HeiDong_GouMaiCuXiao(className, funName, saleID, totalCount);
    }

    /// <summary>
    /// End is the stored start plus XianShiMiao seconds; a null config gives 0 ticks, so the sale
    /// reads as ended.
    /// </summary>
    private long GetSpecialCuXiaoEndTime(HeiDongLimitCuXiaoConfig config)
    {
        if (config == null)
        {
            return 0;
        }
        DateTime startDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetSpecialSaleStartTime(config.SaleID.ToString()))).AddSeconds(config.XianShiMiao);
        return startDateTime.Ticks;
    }

    /// <summary>
    /// The fish sale always lasts 300 seconds from its stored start.
    /// </summary>
    private long GetLimitFishCuXiaoEndTime()
    {
        DateTime startDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetSpecialSaleStartTime("LimitFish"))).AddSeconds(300);
        return startDateTime.Ticks;
    }

    /// <summary>
    /// Returns an encoded count: empty on a bad id, zero when the GameGate flag checked first is
    /// set, and the id with 99 when there is no config. Once 30 days have passed since the stored
    /// start the count resets to zero without moving the start; otherwise old-key values move to
    /// the new key.
    /// </summary>
    public string GetSpecialCuXiaoGouMaiCiShu()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        if (GameGate.IsReviewVersion)
        {
            return FaLaoHuHang.JiaFaLao(userId + "0");
        }
        HeiDongLimitCuXiaoConfig config = GetSpecialCuXiaoConfig();
        if (config == null)
        {
            return FaLaoHuHang.JiaFaLao(userId + "99");
        }
        DateTime finishDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetSpecialSaleStartTime(config.SaleID.ToString()))).AddDays(30);
        DateTime curDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (curDateTime.Ticks >= finishDateTime.Ticks)
        {
            string value = FaLaoHuHang.JiaFaLao(userId + "0");
            HeiDongDataService.SetCuXiaoNewGouMaiCiShu(config.SaleID.ToString(), value, false);
            HeiDongDataService.DeleteCuXiaoGouMaiCiShu(config.SaleID);
            return value;
        }
        string countValue = HeiDongDataService.GetCuXiaoGouMaiCiShu(config.SaleID);
        if (!string.IsNullOrEmpty(countValue))
        {
            HeiDongDataService.SetCuXiaoNewGouMaiCiShu(config.SaleID.ToString(), countValue, false);
            HeiDongDataService.DeleteCuXiaoGouMaiCiShu(config.SaleID);
        }
        else
        {
            countValue = HeiDongDataService.GetCuXiaoNewGouMaiCiShu(config.SaleID);
        }
        return countValue;
    }

    /// <summary>
    /// Starts the special sale only when the player has at least two login days and a config
    /// exists. It also needs at least 3 days since the previous start and the fish sale's 300
    /// seconds to be over. Starting records now as the start, zeroes the count and pushes now plus
    /// XianShiMiao as the end.
    /// </summary>
    private void SetSpecialSaleStart(bool flushNow)
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays() < 2)
        {
            return;
        }
        HeiDongLimitCuXiaoConfig config = configService.GetSpecialCuXiaoConfig();
        if (config == null)
        {
            return;
        }

        DateTime finishDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetSpecialSaleStartTime(config.SaleID.ToString()))).AddDays(3);
        DateTime curDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (curDateTime.Ticks < finishDateTime.Ticks)
        {
            return;
        }
        DateTime finishFishTime = new DateTime(FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetSpecialSaleStartTime("LimitFish"))).AddSeconds(300);
        if (curDateTime.Ticks < finishFishTime.Ticks)
        {
            return;
        }
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        HeiDongDataService.SetSpecialSaleStartTime(config.SaleID.ToString(), mCurSvTime, false);
        HeiDongDataService.SetCuXiaoNewGouMaiCiShu(config.SaleID.ToString(), FaLaoHuHang.JiaFaLao(userId + "0"), flushNow);
        mSpecialSaleEndTime.Value = curDateTime.AddSeconds(config.XianShiMiao).Ticks;
    }

    /// <summary>
    /// Starts a fish sale only when the player has at least two login days and the special sale has
    /// ended. A scheduled start must exist and have been reached, the day after the previous fish
    /// sale's end must have begun, and fewer than 3 may have started. Starting zeroes the count,
    /// consumes the schedule, raises the start counter and pushes now plus 300 seconds.
    /// </summary>
    public void SetLimitFishSaleStart(bool flushNow)
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays() < 2)
        {
            return;
        }
        HeiDongLimitCuXiaoConfig config = GetSpecialCuXiaoConfig();
        long finishTimes = GetSpecialCuXiaoEndTime(config);
        DateTime finishDateTime = new DateTime(finishTimes);
        DateTime curDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (curDateTime.Ticks < finishDateTime.Ticks)
        {
            return;
        }
        string id = "LimitFish";
        long canStartTimes = FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetSpecialSaleCanStartTime(id));
        if (canStartTimes <= 0)
        {
            return;
        }
        if (curDateTime.Ticks < canStartTimes)
        {
            return;
        }
        finishTimes = FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetSpecialSaleStartTime(id));
        // The day after the end, e.g. a sale started at 23:58 ends at 00:03 the next day, so the
        // next may only start from the midnight after that.
        finishDateTime = new DateTime(finishTimes).AddSeconds(300).Date.AddDays(1);
        if (curDateTime.Ticks < finishDateTime.Ticks)
        {
            return;
        }
        int startTimes = FaLaoHuHang.JieFaLaoZheng(HeiDongDataService.GetSpecialSaleStartTimes(id));
        // At most three fish sales start until RefreshLimitFishCanStartTime clears the counter.
        if (startTimes >= 3)
        {
            return;
        }
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        HeiDongDataService.SetCuXiaoNewGouMaiCiShu(id, FaLaoHuHang.JiaFaLao(userId + "0"), false);
        HeiDongDataService.DeleteSpecialSaleCanStartTime(id);
        HeiDongDataService.SetSpecialSaleStartTimes(id, FaLaoHuHang.JiaFaLao(startTimes + 1), flushNow);
        HeiDongDataService.SetSpecialSaleStartTime(id, mCurSvTime, false);
        mLimitFishSaleEndTime.Value = curDateTime.AddSeconds(300).Ticks;
    }

    /// <summary>
    /// Schedules the next fish sale start. It skips players under two login days, after three
    /// starts, when a schedule already exists, or before SetLimitFishSaleStart's end-day rule
    /// passes. The schedule is now plus RandomEx.ForLoopNext(0, 1) days.
    /// </summary>
    public void CheckLimitFishCanStartTime()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays() < 2)
        {
            return;
        }
        string id = "LimitFish";
        int startTimes = FaLaoHuHang.JieFaLaoZheng(HeiDongDataService.GetSpecialSaleStartTimes(id));
        if (startTimes >= 3)
        {
            return;
        }
        long canStartTimes = FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetSpecialSaleCanStartTime(id));
        if (canStartTimes > 0)
        {
            return;
        }
        DateTime curDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        long finishTimes = FaLaoHuHang.JieFaLaoChang(HeiDongDataService.GetSpecialSaleStartTime(id));
        DateTime finishDateTime = new DateTime(finishTimes).AddSeconds(300).Date.AddDays(1);
        if (curDateTime.Ticks < finishDateTime.Ticks)
        {
            return;
        }
        HeiDongDataService.SetSpecialSaleCanStartTime(id, FaLaoHuHang.JiaFaLao(curDateTime.AddDays(RandomEx.ForLoopNext(0, 1)).Ticks), true);
    }

    /// <summary>
    /// Clearing both lifts the three-start cap and lets CheckLimitFishCanStartTime schedule again.
    /// </summary>
    public void RefreshLimitFishCanStartTime()
    {
        string id = "LimitFish";
        HeiDongDataService.DeleteSpecialSaleStartTimes(id);
        HeiDongDataService.DeleteSpecialSaleCanStartTime(id);
    }

    /// <summary>
    /// Without a usable id the purchase count stays 99. Buyable while purchases are below the
    /// config limit and now is before the pushed end time; no config means not buyable.
    /// </summary>
    public bool CanBuySpecialSale()
    {
        string userId = userInfoService.GetJinxUserId();
        int limitBuyTimes = 99;
        if (!string.IsNullOrEmpty(userId) && !"-1".Equals(userId))
        {
            limitBuyTimes = FaLaoHuHang.JieFaLaoZi(GetSpecialCuXiaoGouMaiCiShu()).Replace(userId, "").Parse();
        }
        HeiDongLimitCuXiaoConfig config = GetSpecialCuXiaoConfig();
        if (config == null)
        {
            return false;
        }
        int globalLimitTimes = FaLaoHuHang.JieFaLaoZheng(config.LimitTimes);
        bool canBuy = false;
        if (limitBuyTimes < globalLimitTimes && FaLaoHuHang.JieFaLaoChang(mCurSvTime) < mSpecialSaleEndTime.Value)
        {
            canBuy = true;
        }
        return canBuy;
    }

    /// <summary>
    /// False once every fish sale item has reached its limit; otherwise only the end time decides.
    /// </summary>
    public bool CanBuyLimitFishCuXiao()
    {
        if (AllLimitFinishSaleIsBuy())
        {
            return false;
        }
        return FaLaoHuHang.JieFaLaoChang(mCurSvTime) < mLimitFishSaleEndTime.Value;
    }

    /// <summary>
    /// True on a bad id or when every weekly item has reached its limit; an empty list also counts
    /// as all bought. Reading the counts can reset and save them for a new week.
    /// </summary>
    public bool AllLimitSaleIsBuy()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            return true;
        }
        var configs = GetMeiZhouCuXiaoConfigs();
        bool allBuy = true;
        foreach (var item in configs)
        {
            int buyTimes = FaLaoHuHang.JieFaLaoZi(GetMeiZhouCuXiaoGouMaiCiShu(item.SaleID)).Replace(userId, "").Parse();
            int localLimitTimes = FaLaoHuHang.JieFaLaoZheng(item.LimitTimes);
            if (buyTimes < localLimitTimes)
            {
                allBuy = false;
                break;
            }
        }
        return allBuy;
    }

    public bool AllLimitFinishSaleIsBuy()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            return true;
        }
        var configs = GetLimitFishCuXiaoConfigs();
        bool allBuy = true;
        foreach (var item in configs)
        {
            int buyTimes = FaLaoHuHang.JieFaLaoZi(GetNormalCuXiaoGouMaiCiShu(item.SaleID)).Replace(userId, "").Parse();
            int localLimitTimes = FaLaoHuHang.JieFaLaoZheng(item.LimitTimes);
            if (buyTimes < localLimitTimes)
            {
                allBuy = false;
                break;
            }
        }
        return allBuy;
    }

    /// <summary>
    /// Requires the guide finished and some weekly item still buyable; due once the stored next
    /// date is reached.
    /// </summary>
    public bool CanAutoPopupLimitSaleWindow()
    {
        if (!IsFinishGuide() || AllLimitSaleIsBuy())
        {
            return false;
        }
        long curTickets = FaLaoHuHang.JieFaLaoChang(mCurSvTime);
        long nextAutoPopupTimes = HeiDongDataService.GetNextAutoPopupLimitSaleDate();
        return nextAutoPopupTimes <= curTickets;
    }

    /// <summary>
    /// Pushes the next popup to the Monday date from GetNextDayOfWeekDate.
    /// </summary>
    public void SetCanAutoPopupLimitSaleWindow(bool flushNow)
    {
        long nexCanPopupTicks = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDate(DayOfWeek.Monday).Ticks;
        HeiDongDataService.SetNextAutoPopupLimitSaleDate(nexCanPopupTicks, flushNow);
    }
    #endregion

    #region 兑换
    /// <summary>
    /// Unique ids picked since the last full roll; HashSet.Add returning false marks a repeat.
    /// </summary>
    private HashSet<string> CanNotRandomCache = new HashSet<string>();
    /// <summary>
    /// Builds the weighted pool: each eligible config goes in ExchangeProbability times, e.g.
    /// weight 3 gives three copies. Owned rewards are left out except owned non-SS ones whose
    /// decoded type starts with "e". The pool is shuffled at the end.
    /// </summary>
    private void InitExchangePool()
    {
        HeiDongExchangeConfigPool = new List<HeiDongExchangeConfig>();
        List<HeiDongExchangeConfig> configs = configService.GetHeiDongExchangeConfigs();
        for (int i = 0; i < configs.Count; i++)
        {
            HeiDongExchangeConfig config = configs[i];
            string reardType = FaLaoHuHang.JieFaLaoZi(config.RewardTypeMi);
            bool isCanCunZai = !IsOwnReward(reardType);
            if (!isCanCunZai && reardType.StartsWith("e") && config.PinJie != ItemPinJie.SS)
            {
                isCanCunZai = true;
            }
            if (isCanCunZai)
            {
                int count = FaLaoHuHang.JieFaLaoZheng(config.ExchangeProbability);
                for (int j = 0; j < count; j++)
                {
                    HeiDongExchangeConfigPool.Add(config);
                }
            }
        }
        RandomEx.Shuffle(HeiDongExchangeConfigPool);
    }

    private void InitDuiHuanBind(string userId)
    {
        string times = HeiDongDataService.GetRefreshExchangeListTimes();
        times = FaLaoHuHang.JieFaLaoZi(times).Replace(userId, "");
        mCurRefreshTimes.Value = times.Parse();
    }

    private List<HeiDongExchangeConfig> HeiDongExchangeConfigPool;

    /// <summary>
    /// Returns null on a bad id or too few exchange coins. Otherwise it charges the cost and
    /// appends the slot index formatted with "D2" plus a comma to the exchanged list, e.g. "04,"
    /// for slot 4. It then grants the reward with flush and logs it.
    /// </summary>
    public HeiDongDuiHuanRewardData ExchangeReward(HeiDongExchangeData config)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return null;
        }
        int exchangeCost = FaLaoHuHang.JieFaLaoZheng(config.ExchangeCost);
        int curCount = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetHeiDongExchangeCoinCount()).Replace(userId, "").Parse();
        if (exchangeCost > curCount)
        {
            return null;
        }
        AddHeiDongExchangeCoinCount(FaLaoHuHang.JiaFaLao($"{-exchangeCost}{userId}"), "HeiDongDataManager", "ExchangeReward", false);
        string exchangedList = HeiDongDataService.GetHeiDongExchangedList();
        exchangedList = string.IsNullOrEmpty(exchangedList) ? "" : FaLaoHuHang.JieFaLaoZi(exchangedList);
        exchangedList = exchangedList + config.Index.ToStringEX("D2") + ",";
        HeiDongDataService.SetHeiDongExchangedList(FaLaoHuHang.JiaFaLao(exchangedList), false);
        HeiDongDuiHuanRewardData afterResult = DuiHuanCollectRewardPure(config, true, true);
        FlurryStatisticsGame.HeiDong_DuiHuanJiangLi(afterResult, mCurRefreshTimes.Value, exchangeCost);
        return afterResult;
    }

    private HeiDongDuiHuanRewardData DuiHuanCollectRewardPure(HeiDongExchangeData config, bool flushNow, bool SaveDataNow)
    {
        CollectRewardPure(config.RewardTypeMi, config.RewardCountMi, config.PinJie, flushNow, SaveDataNow, "HeiDongDataManager", "ExchangeReward", 
            out var originalReward, out var changedReward);
        return new HeiDongDuiHuanRewardData(originalReward, changedReward);
    }

    /// <summary>
    /// Owned rewards count as exchanged unless they are non-SS with a type starting with "e", the
    /// same rule the pool uses. Otherwise the two-digit index is looked up in the exchanged list,
    /// e.g. "04" in "01,04,".
    /// </summary>
    public bool GetIsExchanged(HeiDongExchangeData config)
    {
        string rewardType = FaLaoHuHang.JieFaLaoZi(config.RewardTypeMi);
        if (IsOwnReward(rewardType))
        {
            if (!rewardType.StartsWith("e") || config.PinJie == ItemPinJie.SS)
            {
                return true;
            }
        }
        string exchangedList = HeiDongDataService.GetHeiDongExchangedList();
        if (string.IsNullOrEmpty(exchangedList))
        {
            return false;
        }
        exchangedList = FaLaoHuHang.JieFaLaoZi(exchangedList);
        return exchangedList.IndexOfEx(config.Index.ToStringEX("D2")) >= 0;
    }

    /// <summary>
    /// Uses the same weekly rule as CanAutoRefreshDuiHuanList; when due it rolls a new list and
    /// resets the paid refresh count, otherwise it parses the stored list.
    /// </summary>
    public List<HeiDongExchangeData> GetCurHeiDongExchangeConfig()
    {
        string exchangeList = HeiDongDataService.GetHeiDongExchangeList();
        bool isNeedUpdate = false;
        if (string.IsNullOrEmpty(exchangeList))
        {
            isNeedUpdate = true;
        }
        else
        {
            string lastRefreshDate = HeiDongDataService.GetHeiDongLastAutoRefreshExchangeListDate();
            var nextDayDate = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDateTime(lastRefreshDate, DayOfWeek.Monday);
            long lastDateTicks = FaLaoHuHang.JieFaLaoChang(nextDayDate);
            if (FaLaoHuHang.JieFaLaoChang(mCurSvTime) >= lastDateTicks)
            {
                isNeedUpdate = true;
            }
        }
        if (isNeedUpdate)
        {
            return AutoRandomNewHeiDongExchangeConfig();
        }
        else
        {
            return ReadHeiDongExchangeConfig(exchangeList);
        }
    }

    private List<HeiDongExchangeData> AutoRandomNewHeiDongExchangeConfig()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return null;
        }
        HeiDongDataService.SetHeiDongLastAutoRefreshExchangeListDate(mCurSvTime, false);
        // Here the id goes before the number; the Replace-based reads accept either order.
        HeiDongDataService.SetRefreshExchangeListTimes(FaLaoHuHang.JiaFaLao($"{userId}{0}"), false);
        mCurRefreshTimes.Value = 0;
        RandomNewHeiDongExchangeConfig(out var result);
        return result;
    }

    /// <summary>
    /// Entries are separated by ";" and their fields by ","; the first two fields are the index and
    /// pinJie. At most 9 entries are read, empty ones and those CheckRemovedReward flags are
    /// dropped, and BuChongHeiDongExchangeConfig fills the gaps. Any exception while parsing falls
    /// back to a full roll.
    /// </summary>
    private List<HeiDongExchangeData> ReadHeiDongExchangeConfig(string listMi)
    {
        List<HeiDongExchangeData> result = new();
        try
        {
            listMi = FaLaoHuHang.JieFaLaoZi(listMi);
            string[] strs = listMi.Split(";");
            int count = strs.Length;
            if (count > 9)
            {
                count = 9;
            }
            for (int i = 0; i < count; i++)
            {
                string str = strs[i];
                if (!string.IsNullOrEmpty(str))
                {
                    string[] dataStrs = str.Split(",");
                    HeiDongExchangeData addData = new HeiDongExchangeData(dataStrs[0].Parse(), EnumGetter<ItemPinJie>.GetEnum(dataStrs[1], ItemPinJie.C), dataStrs[2], dataStrs[3], dataStrs[4]);
                    if (!configService.CheckRemovedReward(addData))
                    {
                        result.Add(addData);
                    }
                }
            }
            BuChongHeiDongExchangeConfig(result);
        }
        catch (Exception e)
        {
            Debug.LogError("error===" + e.Message);
            RandomNewHeiDongExchangeConfig(out result);
        }
        
        return result;
    }

    /// <summary>
    /// Paid reroll costing 20 × times² diamonds, capped at 2000, where times is the rerolls already
    /// done: 0 costs nothing, 3 costs 180, and 11 would be 2420 but is capped. Returns null on a
    /// bad id or too few diamonds; the new count is stored before the diamonds are taken.
    /// </summary>
    public List<HeiDongExchangeData> ClickRandomNewHeiDongExchangeConfig()
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return null;
        }
        int times = FaLaoHuHang.JieFaLaoZi(HeiDongDataService.GetRefreshExchangeListTimes()).Replace(userId, "").Parse();
        int curCount = huoBiDataService.GetDiamondCount();
        int costCount = times * times * 20;
        if (costCount > 2000)
        {
            costCount = 2000;
        }
        if (curCount < costCount)
        {
            return null;
        }

        times++;
        HeiDongDataService.SetRefreshExchangeListTimes(FaLaoHuHang.JiaFaLao($"{times}{userId}"), false);
        huoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-costCount), "HeiDongDataManager", "ClickRandomNewHeiDongExchangeConfig", false, false, true);
        RandomNewHeiDongExchangeConfig(out var result);
        mCurRefreshTimes.Value = times;
        return result;
    }

    /// <summary>
    /// Rolls 9 slots from the weighted pool, saves them and clears the exchanged list, so a new
    /// list starts with nothing exchanged.
    /// </summary>
    private void RandomNewHeiDongExchangeConfig(out List<HeiDongExchangeData> result)
    {
        CanNotRandomCache.Clear();
        result = new();
        StringBuilder saveMiStr = new StringBuilder();
        bool haveFirstSS = false;
        for (int i = 0; i < 9; i++)
        {
            HeiDongExchangeConfig config;
            // Rejects types starting with "w" for players with under two login days and
            // GetUserChongzhi below 32800, before the id is recorded; every other pick passes only
            // if its unique id is new.
            bool canExchange()
            {
                if (FaLaoHuHang.JieFaLaoZi(config.RewardTypeMi).StartsWith("w") &&
                    JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays() < 2 &&
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserChongzhi() < 32800)
                {
                    return false;
                }
                return CanNotRandomCache.Add(config.UniqueId);
            }
            // The loop ends only once an acceptable new id is picked, so the pool must offer at
            // least 9 of them.
            do
            {
                config = HeiDongExchangeConfigPool[RandomEx.ForLoopNext(0, HeiDongExchangeConfigPool.Count)];
            } while (!canExchange());
            if (config.PinJie == ItemPinJie.SS && !haveFirstSS)
            {
                haveFirstSS = true;
            }
            HeiDongExchangeData newData = new HeiDongExchangeData(i, config);
            result.Add(newData);
            saveMiStr.Append(newData.ToSaveString() + ";");
        }
        // Any SS in the list may start the special sale, subject to SetSpecialSaleStart's own
        // gates.
        if (haveFirstSS)
        {
            SetSpecialSaleStart(false);
        }
        HeiDongDataService.SetHeiDongExchangeList(FaLaoHuHang.JiaFaLao($"{saveMiStr}"), false);
        HeiDongDataService.DeleteHeiDongExchangedList();
    }

    /// <summary>
    /// Sorts by index and fills each missing index 0 to 8 with a pick not yet in CanNotRandomCache,
    /// which must also differ by CheckXiangTong from any entry at that position. It then saves the
    /// whole list with flush; with 9 or more entries nothing is filled or saved.
    /// </summary>
    private void BuChongHeiDongExchangeConfig(List<HeiDongExchangeData> result)
    {
        result.Sort((x, y) => x.Index.CompareTo(y.Index));
        if (result.Count >= 9)
        {
            return;
        }

        StringBuilder saveMiStr = new StringBuilder();
        HeiDongExchangeConfig config;
        for (int i = 0; i < 9; i++)
        {
            bool hasData = i < result.Count;
            HeiDongExchangeData data = hasData ? result[i] : default;
            if (!hasData || data.Index != i)
            {
                do
                {
                    config = HeiDongExchangeConfigPool[RandomEx.ForLoopNext(0, HeiDongExchangeConfigPool.Count)];
                }
                while (!CanNotRandomCache.Add(config.UniqueId) || (hasData && data.CheckXiangTong(config)));
                HeiDongExchangeData newData = new HeiDongExchangeData(i, config);
                // Inserting shifts later entries up. E.g. with indices 0 and 2, the entry with
                // index 2 sits at i = 1, so a new 1 is inserted there, and at i = 2 the old entry
                // then matches.
                result.Insert(i, newData);
                if (newData.PinJie == ItemPinJie.SS)
                {
                    // Each SS filled in may try to start the special sale.
                    SetSpecialSaleStart(false);
                }
                saveMiStr.Append(newData.ToSaveString() + ";");
            }
            else
            {
                saveMiStr.Append(data.ToSaveString() + ";");
            }
        }
        HeiDongDataService.SetHeiDongExchangeList(FaLaoHuHang.JiaFaLao($"{saveMiStr}"), true);
    }
    #endregion

    #region 新手
    private ElmeTiaXiaoBaiModule module = ElmeTiaXiaoBaiModule.HeiDong;
    private static Action<HeiDongGuideStep> mOnGuideFinish;

    private HeiDongGuideStep mCurGuideStep;
    /// <summary>
    /// Loads the saved step the first time it is None; saved values below 1 are raised to 1 first.
    /// The setter only changes memory.
    /// </summary>
    private HeiDongGuideStep CurGuideStep
    {
        get
        {

            if (mCurGuideStep == HeiDongGuideStep.None)
            {
                int getNumber = ElmeTiaNeiHan.GetXiaoBaiSte(module);
                if (getNumber < 1)
                {
                    getNumber = 1;
                }
                mCurGuideStep = EnumGetter<HeiDongGuideStep>.GetEnum(getNumber, (int)HeiDongGuideStep.None);
            }
            return mCurGuideStep;
        }

        set
        {
            mCurGuideStep = value;
        }
    }

    /// <summary>
    /// Read once in InitGuide; while true, registering, unregistering and ShowGuideWindow do
    /// nothing.
    /// </summary>
    private static bool mIsFinishAllGuide;

    public static void RegisterOnGuideFinishEvent(Action<HeiDongGuideStep> onGuideFinish)
    {
        if (mIsFinishAllGuide)
        {
            return;
        }
        mOnGuideFinish += onGuideFinish;
    }

    public static void UnregisterOnGuideFinishEvent(Action<HeiDongGuideStep> onGuideFinish)
    {
        if (mIsFinishAllGuide)
        {
            return;
        }
        mOnGuideFinish -= onGuideFinish;
    }

    /// <summary>
    /// 初始化新手引导
    /// </summary>
    private void InitGuide()
    {
        // Also drops every listener, including any registered before init.
        mIsFinishAllGuide = ElmeTiaNeiHan.GetXiaoBaiAllWan(module);
        mOnGuideFinish = null;
    }

    /// <summary>
    /// 完成所有新手引导
    /// </summary>
    /// <returns></returns>
    public bool IsFinishGuide()
    {
        return ElmeTiaNeiHan.GetXiaoBaiAllWan(module);
    }

    /// <summary>
    /// 黑洞屋是否可以显示指引
    /// </summary>
    /// <returns></returns>
    public bool CanShowHomeGuide()
    {
        if (CurGuideStep > HeiDongGuideStep.StartGuide)
        {
            return false;
        }
        return GetHeiDongCanShowHomeGuide();
    }

    /// <summary>
    /// Requires newbie guide 10202 to have occurred, this guide finished, the equip guide not
    /// finished and the stored flag set.
    /// </summary>
    public bool CanShowEquipGuide()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202))
        {
            return false;
        }
        if (!IsFinishGuide())
        {
            return false;
        }
        if (ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.HeiDongEquip))
        {
            return false;
        }
        return GetHeiDongCanShowEquipGuide();
    }

    public bool GetHeiDongCanShowHomeGuide()
    {
        return HeiDongDataService.GetHeiDongCanShowHomeGuide();
    }

    public void SetHeiDongCanShowHomeGuide(bool canShow)
    {
        HeiDongDataService.SetHeiDongCanShowHomeGuide(canShow, true);
    }

    public bool GetHeiDongCanShowEquipGuide()
    {
        return HeiDongDataService.GetHeiDongCanShowEquipGuide();
    }

    public void SetHeiDongCanShowEquipGuide(bool canShow)
    {
        HeiDongDataService.SetHeiDongCanShowEquipGuide(canShow, true);
    }

    /// <summary>
    /// 开始新手引导
    /// </summary>
    public void StartGuide()
    {
        if (!IsFinishGuide())
        {
            ShowGuideWindow();
        }
    }

    /// <summary>
    /// 1.设置当前引导为下一项
    /// 2.强制显示当前引导
    /// </summary>
    public void TrySetToNextGuide()
    {
        // Nothing happens at the last step, when TryGetNext is false.
        if (CurGuideStep.TryGetNext(out var nextEnum))
        {
            CurGuideStep = nextEnum;
            ShowGuideWindow();
        }
    }

    /// <summary>
    /// 强制显示当前引导
    /// </summary>
    public void ShowGuideWindow()
    {
        if (mIsFinishAllGuide)
        {
            return;
        }

        GuideStepInvoker.StartGuide(module, CurGuideStep.ToString(), null, GuideOnFinishCallBack);
    }

    /// <summary>
    /// Reports the step current when the guide finishes, which differs from the one started if
    /// TrySetToNextGuide ran in between.
    /// </summary>
    private void GuideOnFinishCallBack()
    {
        mOnGuideFinish?.Invoke(CurGuideStep);
    }

    /// <summary>
    /// Null when all guides are done or the id is unusable; otherwise the stored marker decides.
    /// 7777 grants 1800 coins once and turns the marker into 9999, and 9999 returns null unchanged.
    /// Anything else overwrites the marker with another value and returns null.
    /// </summary>
    public JinxReward GetGuideHeiDongBi()
    {
        if (mIsFinishAllGuide)
        {
            return null;
        }
        string userId = userInfoService.GetJinxUserId();
        if (!string.IsNullOrEmpty(userId) && !"-1".Equals(userId))
        {
            string value = HeiDongDataService.GetIsGotGuideHeiDongBi();
            value = FaLaoHuHang.JieFaLaoZi(value).Replace(userId, "");
            //这个值意味着正常过新手却没领这个奖励
            if (value != "7777" && value != "9999")
            {
                HeiDongDataService.SetIsGotGuideHeiDongBi(FaLaoHuHang.JiaFaLao("ZuoBiLe"), true);
                return null;
            }
            else if (value == "7777")
            {
                // The marker changes to 9999 before the coins are added, so a second call finds
                // 9999 and grants nothing.
                HeiDongDataService.SetIsGotGuideHeiDongBi(FaLaoHuHang.JiaFaLao($"{userId}{9999}"), false);
                AddHeiDongCoinCount(FaLaoHuHang.JiaFaLao($"{userId}{1800}"), "HeiDongDataManager_Guide", "GetGuideHeiDongBi", true);
                return new JinxReward() { rewardType = "CJHeiDongBi", rewardCount = 1800 };
            }
        }
        return null;
    }
    #endregion

    #endregion
}
