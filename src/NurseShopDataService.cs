/*
 * Keeps the nurse event's counters in SunnyPlayerPrefs: chest counts, the LanYao, HongYao, JinYao
 * and LanHongYao counters, a daily free-chest allowance, a per-period JinYao tally and a day
 * counter. Callers pass and receive counts as strings. FaLaoHuHang.JieFaLaoZheng turns them into
 * ints for arithmetic, and FaLaoHuHang.JiaFaLao turns stored ints back into strings. The time
 * service gates the periodic steps: reading the free-chest count can refill it and bump the day
 * counter, and GetMaxNurse resets the JinYao tally when the time service reports a new period. The
 * badge checks read these counters together with the reward, config and advertising services.
 */
using System;
using System.Collections.Generic;
using PreviewLabs;

public class NurseShopDataService
{
    /// <summary>
    /// Storage keys shared by every method below; each counter lives under its own key.
    /// </summary>
    public static string NURSE_CHEST_COUNTS = GMKeys.K_NC_C;
    public static string NURSE_CHEST_TOTALCOUNTS = GMKeys.K_NC_TC;
    public static string NURSE_SALE_CHEST_COUNTS = GMKeys.K_NC_SC;
    public  static string NURSE_LANYAO_COUNTS = GMKeys.K_NLY_C;
    public  static string NURSE_HONGYAO_COUNTS = GMKeys.K_NHY_C;
    public  static string NURSE_JINYAO_COUNTS = GMKeys.K_NJY_C;
    public static string NURSE_LANHONGYAO_COUNTS = GMKeys.K_NLHY_C;
    public static string GET_NURSE_CHEST_DATETIME = GMKeys.K_NC_FD;

    /// <summary>
    /// Used both as a SunnyPlayerPrefs key for the JinYao tally and as the time-service key that
    /// decides when that tally resets.
    /// </summary>
    public static string TODAY_GET_NURSE_JIN_COUNTS = GMKeys.K_T_G_NJC;

    public static string JOIN_NURSE_EVENT_DAYS = GMKeys.K_J_NE_D;
    public static int LimitHushiLevel = 11;
    
    private string Key_OpenHuShiNotGoldCount = GMKeys.K_HS_OC_NG;
    /// <summary>
    /// Never assigned in this class, so it keeps the bool default unless set elsewhere; it switches
    /// the JinYao tally on or off in AddNurseJinYaoCount and GetMaxNurse.
    /// </summary>
    private bool NeedMaxJinYaoLimit;

    /// <summary>
    /// Daily free-chest cap in string form (JiaFaLao(1)): the value written on each refill, the
    /// clamp ceiling, and the value returned before the key exists.
    /// </summary>
    private string OnedayFreeNurseChestTime = FaLaoHuHang.JiaFaLao(1);

    /// <summary>
    /// Fetched from the factory on every access rather than cached.
    /// </summary>
    private ITimeService gmTime
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); }
    }
    #region 对护士统计

    public void AddNurseChestCount(string count)
    {
        // Adds without a sign check, so a negative amount lowers the stored count.
        int _Count = FaLaoHuHang.JieFaLaoZheng(count);
        int _InitCount = 0;
        if (SunnyPlayerPrefs.HasKey(NurseShopDataService.NURSE_CHEST_COUNTS))
            _InitCount = SunnyPlayerPrefs.GetInt(NurseShopDataService.NURSE_CHEST_COUNTS);
        SunnyPlayerPrefs.SetInt(NurseShopDataService.NURSE_CHEST_COUNTS, _InitCount + _Count, true);
    }

    public void AddTotalNurseChestCount(string count)
    {
        int _Count = FaLaoHuHang.JieFaLaoZheng(count);
        // Unlike the other adders, zero or negative amounts leave the total untouched.
        if(_Count <= 0)
        {
            return;
        }
        
        int _InitCount = 0;
        if (SunnyPlayerPrefs.HasKey(NurseShopDataService.NURSE_CHEST_TOTALCOUNTS))
            _InitCount = SunnyPlayerPrefs.GetInt(NurseShopDataService.NURSE_CHEST_TOTALCOUNTS);
        SunnyPlayerPrefs.SetInt(NurseShopDataService.NURSE_CHEST_TOTALCOUNTS, _InitCount + _Count, true);
    }

    public void AddNurseSaleChestCount(string count)
    {
        int _Count = FaLaoHuHang.JieFaLaoZheng(count);
        int _InitCount = 0;
        if (SunnyPlayerPrefs.HasKey(NurseShopDataService.NURSE_SALE_CHEST_COUNTS))
            _InitCount = SunnyPlayerPrefs.GetInt(NurseShopDataService.NURSE_SALE_CHEST_COUNTS);
        SunnyPlayerPrefs.SetInt(NurseShopDataService.NURSE_SALE_CHEST_COUNTS, _InitCount + _Count, true);
    }

    public string GetNurseChestCount()
    {
        return GetNurseEventSpecilKeyCount(NURSE_CHEST_COUNTS);
    }

    public string GetTotalGetNurseChestCount()
    {
        return GetNurseEventSpecilKeyCount(NURSE_CHEST_TOTALCOUNTS);
    }

    public string GetNurseSaleChestCount()
    {
        return GetNurseEventSpecilKeyCount(NURSE_SALE_CHEST_COUNTS);
    }

    public void AddNurseLanYaoCount(string count)
    {
        AddNurseEventSpecilKeyCount(NurseShopDataService.NURSE_LANYAO_COUNTS, count);
    }

    public string GetNurseLanYaoCount()
    {
        return GetNurseEventSpecilKeyCount(NurseShopDataService.NURSE_LANYAO_COUNTS);
    }

    public void AddNurseHongYaoCount(string count)
    {
        AddNurseEventSpecilKeyCount(NurseShopDataService.NURSE_HONGYAO_COUNTS, count);
    }

    public string GetNurseHongYaoCount()
    {
        return GetNurseEventSpecilKeyCount(NurseShopDataService.NURSE_HONGYAO_COUNTS);
    }

    public void AddNurseJinYaoCount(string count)
    {
        if (NeedMaxJinYaoLimit)
        {
            // The daily tally counts only positive grants, while the line after this block still
            // adds count to the JinYao counter whatever its sign.
            int _Count = FaLaoHuHang.JieFaLaoZheng(count);
            if (_Count > 0)
            {
                int _Temp = _Count;
                if (SunnyPlayerPrefs.HasKey(NurseShopDataService.TODAY_GET_NURSE_JIN_COUNTS))
                    _Temp += SunnyPlayerPrefs.GetInt(NurseShopDataService.TODAY_GET_NURSE_JIN_COUNTS);

                SunnyPlayerPrefs.SetInt(NurseShopDataService.TODAY_GET_NURSE_JIN_COUNTS, _Temp, true);
            }
        }

        AddNurseEventSpecilKeyCount(NurseShopDataService.NURSE_JINYAO_COUNTS, count);
    }

    public string GetNurseJinYaoCount()
    {
        return GetNurseEventSpecilKeyCount(NurseShopDataService.NURSE_JINYAO_COUNTS);
    }

    public void AddNurseLanHongYaoCount(string count)
    {
        AddNurseEventSpecilKeyCount(NurseShopDataService.NURSE_LANHONGYAO_COUNTS, count);
    }

    public string GetNurseLanHongCount()
    {
        return GetNurseEventSpecilKeyCount(NurseShopDataService.NURSE_LANHONGYAO_COUNTS);
    }

    public void SetFreeNurseChestCount(string num)
    {
        SetHaveMaxTimeCount(NurseShopDataService.GET_NURSE_CHEST_DATETIME, OnedayFreeNurseChestTime, num);
    }

    /// <summary>
    /// Has side effects: a read after the time service reports the last refill time has passed
    /// refills the allowance, stamps the time and adds one join day, so each such period counts
    /// once.
    /// </summary>
    public string GetFreeNurseChestCount()
    {
        // Once the event is complete, this returns zero and skips the refill and the day counter.
        if (GetIsCompleteHuShiEvent())
        {
            return FaLaoHuHang.JiaFaLao(0);
        }

        //活动每日领取免费宝箱
        if (gmTime.IsAfterLastTime(GET_NURSE_CHEST_DATETIME))
        {
            SetFreeNurseChestCount(OnedayFreeNurseChestTime);
            gmTime.SetLastDateTime(GET_NURSE_CHEST_DATETIME, true);
            AddJoinNurseEventDay();
        }

        // Falls back to the cap when the key was never written, so a first read shows one free
        // chest.
        return GetHaveMaxTimeCount(GET_NURSE_CHEST_DATETIME, OnedayFreeNurseChestTime);
    }

    /// <summary>
    /// Reports whether today's JinYao tally has hit its cap of 6. With the limit on, a new period
    /// resets the tally to 0 and returns false. Otherwise it reads the stored tally: 5 gives false
    /// and 6 gives true.
    /// </summary>
    public bool GetMaxNurse()
    {
        if (NeedMaxJinYaoLimit)
        {
            int _InitTodayGetCount = 0;
            if (gmTime.IsAfterLastTime(TODAY_GET_NURSE_JIN_COUNTS))
            {
                SunnyPlayerPrefs.SetInt(NurseShopDataService.TODAY_GET_NURSE_JIN_COUNTS, _InitTodayGetCount,
                    true);
                gmTime.SetLastDateTime(NurseShopDataService.TODAY_GET_NURSE_JIN_COUNTS, true);
            }
            else
            {
                if (SunnyPlayerPrefs.HasKey(NurseShopDataService.TODAY_GET_NURSE_JIN_COUNTS))
                    _InitTodayGetCount = SunnyPlayerPrefs.GetInt(NurseShopDataService.TODAY_GET_NURSE_JIN_COUNTS);
            }

            int MaxCount = 6;
            return _InitTodayGetCount >= MaxCount;
        }

        //删除更新时生成的数据
        if (SunnyPlayerPrefs.HasKey(TODAY_GET_NURSE_JIN_COUNTS))
        {
            SunnyPlayerPrefs.DeleteKey(TODAY_GET_NURSE_JIN_COUNTS, true);
        }

        if (gmTime.isHasLastDateTimeKey(TODAY_GET_NURSE_JIN_COUNTS))
        {
            gmTime.DeletLastTimeKEY(TODAY_GET_NURSE_JIN_COUNTS, true);
        }

        return false;
    }

    public bool NeedShowSaleNewTips()
    {
        // Both conditions must hold: the local flag allows the sale badge and the advertising
        // service reports a positive JinYao count.
        return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetCanShowNurseSaleNew() &&
               JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService()
                                 .GetWatchADGetJinYaoCount > 0;
    }

    public bool NeedShowChestNewTips()
    {
        // Goes through GetFreeNurseChestCount, so showing this badge can itself trigger the daily
        // refill.
        return FaLaoHuHang.JieFaLaoZheng(GetFreeNurseChestCount()) > 0;
    }

    public bool NeedShowNurseDuiHuanNewTips()
    {
        // Returns true at the first exchange item that is not yet owned and whose four
        // requirements are all met. An empty list gives false. For example, HongYao 5 against
        // NeedHongYao 3 passes, but LanYao 1 against NeedLanYao 2 fails that item.
        List<JinxNurseDuiHuanItemInfo> list = JinxNurseConfigService.ShareSingleTon.GetNurseDuiHuanList();

        for (int i = 0; i < list.Count; i++)
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                                   .GetRewardIsOwn(list[i].NurseDuiHuanReward.rewardType) &&
                FaLaoHuHang.JieFaLaoZheng(GetNurseHongYaoCount()) >= FaLaoHuHang.JieFaLaoZheng(list[i].NeedHongYao) &&
                FaLaoHuHang.JieFaLaoZheng(GetNurseLanYaoCount()) >= FaLaoHuHang.JieFaLaoZheng(list[i].NeedLanYao) &&
                FaLaoHuHang.JieFaLaoZheng(GetNurseJinYaoCount()) >= FaLaoHuHang.JieFaLaoZheng(list[i].NeedJinYao) &&
                FaLaoHuHang.JieFaLaoZheng(GetNurseLanHongCount()) >= FaLaoHuHang.JieFaLaoZheng(list[i].NeedLanHongYao))
                return true;
        }

        return false;
    }

    /// <summary>
    /// A missing key counts as 0, so the first add stores count itself; no clamping or sign check.
    /// </summary>
    private void AddNurseEventSpecilKeyCount(string Key, string count)
    {
        int _Count = FaLaoHuHang.JieFaLaoZheng(count);
        int _InitCount = 0;
        if (SunnyPlayerPrefs.HasKey(Key))
            _InitCount = SunnyPlayerPrefs.GetInt(Key);
        SunnyPlayerPrefs.SetInt(Key, _InitCount + _Count, true);
    }

    /// <summary>
    /// A missing key reads as JiaFaLao(0), so callers always get a string to pass through
    /// JieFaLaoZheng.
    /// </summary>
    private string GetNurseEventSpecilKeyCount(string Key)
    {
        if (!SunnyPlayerPrefs.HasKey(Key))
        {
            return FaLaoHuHang.JiaFaLao(0);
        }

        return FaLaoHuHang.JiaFaLao(SunnyPlayerPrefs.GetInt(Key));
    }

    //====================================
    //获取活动开始的天数，包括第一天
    //====================================
    private int GetJoinNurseEventDay()
    {
        if (!SunnyPlayerPrefs.HasKey(NurseShopDataService.JOIN_NURSE_EVENT_DAYS))
        {
            return 0;
        }
        else
        {
            return SunnyPlayerPrefs.GetInt(NurseShopDataService.JOIN_NURSE_EVENT_DAYS);
        }
    }

    private void AddJoinNurseEventDay()
    {
        SunnyPlayerPrefs.SetInt(JOIN_NURSE_EVENT_DAYS, GetJoinNurseEventDay() + 1, true);
    }

    /// <summary>
    /// Clamps the stored value to at most MaxNum: with MaxNum 1, num 3 stores 1 and num 0 stores 0.
    /// There is no lower bound, so a negative num is stored as given.
    /// </summary>
    private void SetHaveMaxTimeCount(string _KEY, string MaxNum, string num)
    {
        int _Num = FaLaoHuHang.JieFaLaoZheng(num);
        int _MaxNum = FaLaoHuHang.JieFaLaoZheng(MaxNum);

        if (_Num >= _MaxNum)
        {
            SunnyPlayerPrefs.SetInt(_KEY, _MaxNum, true);
            return;
        }

        SunnyPlayerPrefs.SetInt(_KEY, _Num, true);
    }

    private string GetHaveMaxTimeCount(string _KEY, string StartNum)
    {
        if (SunnyPlayerPrefs.HasKey(_KEY))
        {
            return FaLaoHuHang.JiaFaLao(SunnyPlayerPrefs.GetInt(_KEY));
        }

        return StartNum;
    }

    public bool GetIsUnlockHuShiEvent()
    {
        // Unlocks at LimitHushiLevel or above; a level of exactly 11 already qualifies.
        return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level >=
               LimitHushiLevel;
    }

    /// <summary>
    /// 护士活动全完成
    /// 1.开启黑卡
    /// 2.完成黑卡战令任务
    /// </summary>
    /// <returns></returns>
    public bool GetIsCompleteHuShiEvent()
    {
        ZuoLuoData _ZuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(114);

        // Both parts must hold: the string from JieFaLaoZi on IsOwn must equal UniqueId plus the
        // fixed suffix, and the ShanZhi data must report IsGetALL.
        return FaLaoHuHang.JieFaLaoZi(_ZuoLuoData.IsOwn).Equals(_ZuoLuoData.UniqueId + "_8888") &&
               JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(28).IsGetALL;
    }


    //护士活动翻倍
    public bool GetIsGaiLvUp()
    {
        // The server time comes back as a string, JieFaLaoChang turns it into a long, and
        // DateTime(long) reads that long as ticks.
        DateTime curDate = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // Both bounds are exclusive, so a time equal to the start or end falls outside the window.
        bool isrange = curDate > GameGate.sharedInstance.StartNurseGailvUpTime && curDate < GameGate.sharedInstance.endNurseGailvUpTime;
        return isrange;
    }


    public string GetOpenHuShiNotGoldCount()
    {
        // Stored as a string rather than an int and returned as stored, so it never passes through
        // JieFaLaoZheng here.
        if (!SunnyPlayerPrefs.HasKey(Key_OpenHuShiNotGoldCount))
        {
            return FaLaoHuHang.JiaFaLao(0);
        }

        return SunnyPlayerPrefs.GetString(Key_OpenHuShiNotGoldCount);
    }

    public void SetOpenHuShiNotGoldCount(string count)
    {
        SunnyPlayerPrefs.SetString(Key_OpenHuShiNotGoldCount, count, false);
    }

    #endregion
    
    /// <summary>
    /// Zeroes the four Yao counters, the chest and sale-chest counts and the NotGold count. It
    /// leaves the total chest count, free-chest allowance, JinYao tally and join-day counter
    /// unchanged.
    /// </summary>
    public void ClearData()
    {
        SunnyPlayerPrefs.SetInt(NurseShopDataService.NURSE_LANYAO_COUNTS, 0, true);
        SunnyPlayerPrefs.SetInt(NurseShopDataService.NURSE_HONGYAO_COUNTS, 0, true);
        SunnyPlayerPrefs.SetInt(NurseShopDataService.NURSE_JINYAO_COUNTS, 0, true);
        SunnyPlayerPrefs.SetInt(NurseShopDataService.NURSE_LANHONGYAO_COUNTS, 0, true);
        SunnyPlayerPrefs.SetInt(NurseShopDataService.NURSE_CHEST_COUNTS, 0, true);
        SunnyPlayerPrefs.SetInt(NurseShopDataService.NURSE_SALE_CHEST_COUNTS, 0, true);

        SunnyPlayerPrefs.SetString(Key_OpenHuShiNotGoldCount, FaLaoHuHang.JiaFaLao(0), true);
    }
}
