/*
 * Tracks how many times per day the player may watch an ad for each DailyADType reward, and when
 * the next ad for each becomes available. Each counter is an int in SunnyPlayerPrefs paired with a
 * date key in the time service. A getter that sees a new day through IsAfterLastTime refills the
 * counter to its daily cap and restamps the date, so reading a count can write state. Reduce*
 * lowers a count, except that free coins count upward and pace each ad with the delays in
 * limitTimeSecond. Get*ByDailyADType dispatches to the matching counter, reset date or unlock
 * check.
 */
using System;
using PreviewLabs;

public class AdvertisingCollectionServiceImpl
{
    /// <summary>
    /// Daily caps; each is the refill value on a new day and the upper clamp in
    /// SetHaveMaxTimeCount.
    /// </summary>
    private const int OnedayWatchADGetBlindBoxTimes = 1;

    private const int OnedayWatchADGetJinYaoTimes = 1;

    private const int onedayWatchADGetYRCoinTimes = 1;

    private const int WatchADGetHuoWenCoinMaxTimesOneDay = 3;

    /// <summary>
    /// Each of these service properties asks the shared factory again on every access; nothing is
    /// cached in the instance.
    /// </summary>
    private ITimeService gmTime
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }

    private GameStatisticsService Gamestatic
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }

    private RoleService roleService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
        }
    }

    private INewbieGuideService newbieGuideService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
        }
    }

    /// <summary>
    /// For the blind box, and likewise the YuRen coin, the same key is given to the time service as
    /// the date key and to SunnyPlayerPrefs as the count key.
    /// </summary>
    private string WATCHAD_GET_BLINDBOX_DATETIME = GMKeys.K_WAD_BB_DT;

    private string WATCHAD_GET_JINYAO_DATETIME = GMKeys.K_NGY_WAD;

    private string key_Can_Get_freeChest_byAD_num
    {
        get
        {
            return GMKeys.KC_FREE;
        }
    }

    private string GET_YUREN_WATCHADGETCOIN_TIME_KEY
    {
        get
        {
            return GMKeys.K_T_YR_ADC;
        }
    }

    private string key_ads_freecoin_num
    {
        get
        {
            return GMKeys.K_NADS;
        }
    }

    private string key_ads_freecoin_time_point
    {
        get
        {
            return GMKeys.K_TADS;
        }
    }

    private string key_ads_freecoin_day_jugde
    {
        get
        {
            return GMKeys.K_DATE_ADS;
        }
    }

    private string GET_FREECHEST_BYAD_TIME_KEY
    {
        get
        {
            return GMKeys.K_FC_AD_TIMES;
        }
    }

    private string GET_LASTFREECHEST_TIME_KEY
    {
        get
        {
            return GMKeys.K_T_GET_LC;
        }
    }

    private string key_Can_Get_freeChest_num
    {
        get
        {
            return GMKeys.K_FC_NUM;
        }
    }

    /// <summary>
    /// One entry per free-coin ad a day, so Length (6) is the daily free-coin limit; entry i is the
    /// wait in seconds before ad i opens after ad i-1 is watched.
    /// </summary>
    public static float[] limitTimeSecond = new float[6]
    {
         0f, 300f, 600f, 600f, 600f, 600f
    };

    private string MARKET_FREEICE_TIMES = GMKeys.K_S_FT;
    private string key_CanGet_HuoWenCoinTimes = GMKeys.K_HW_CT_5;

    /// <summary>
    /// Stores num capped at MaxNum, so a refill can never exceed the daily cap; only the upper
    /// bound is applied.
    /// </summary>
    private void SetHaveMaxTimeCount(string _KEY, int MaxNum, int num)
    {
        SunnyPlayerPrefs.SetInt(_KEY, (num >= MaxNum) ? MaxNum : num, true);
    }

    /// <summary>
    /// Reads without writing, so a counter that was never saved reports StartNum (the cap) until
    /// something stores it.
    /// </summary>
    private int GetHaveMaxTimeCount(string _KEY, int StartNum)
    {
        if (SunnyPlayerPrefs.HasKey(_KEY))
        {
            return SunnyPlayerPrefs.GetInt(_KEY);
        }
        return StartNum;
    }

    public void SetWatchADGetBlindBoxCount(int num)
    {
        SetHaveMaxTimeCount(WATCHAD_GET_BLINDBOX_DATETIME, OnedayWatchADGetBlindBoxTimes, num);
    }

    /// <summary>
    /// Stamps today's date without touching the blind-box count.
    /// </summary>
    public void SetWatchADGetBlindBoxIsAfterLastDay()
    {
        gmTime.SetLastDateTime(WATCHAD_GET_BLINDBOX_DATETIME, true);
    }

    /// <summary>
    /// Reading this is the daily reset: on the first read after the stored date has passed it
    /// refills to the cap and restamps the date before returning the stored value.
    /// </summary>
    public int GetWatchADGetBlindBoxCount
    {
        get
        {
            if (gmTime.IsAfterLastTime(WATCHAD_GET_BLINDBOX_DATETIME))
            {
                SetWatchADGetBlindBoxCount(OnedayWatchADGetBlindBoxTimes);
                gmTime.SetLastDateTime(WATCHAD_GET_BLINDBOX_DATETIME, true);
            }
            return GetHaveMaxTimeCount(WATCHAD_GET_BLINDBOX_DATETIME, OnedayWatchADGetBlindBoxTimes);
        }
    }

    public void SetWatchADGetJinYaoCount(int num)
    {
        SetHaveMaxTimeCount(WATCHAD_GET_JINYAO_DATETIME, OnedayWatchADGetJinYaoTimes, num);
    }

    public int GetWatchADGetJinYaoCount
    {
        get
        {
            // Once the nurse event is complete this returns 0 before the reset check runs, so the
            // counter is no longer refilled or restamped.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService().GetIsCompleteHuShiEvent())
            {
                return 0;
            }
            if (gmTime.IsAfterLastTime(WATCHAD_GET_JINYAO_DATETIME))
            {
                SetWatchADGetJinYaoCount(OnedayWatchADGetJinYaoTimes);
                gmTime.SetLastDateTime(WATCHAD_GET_JINYAO_DATETIME, true);
            }
            return GetHaveMaxTimeCount(WATCHAD_GET_JINYAO_DATETIME, OnedayWatchADGetJinYaoTimes);
        }
    }

    private int FreechestbyADMaxTimesAday
    {
        get
        {
            return 1;
        }
    }

    public int GetCanGetFreeChestByADTimes
    {
        get
        {
            // Unlike the blind box, the date lives under GET_FREECHEST_BYAD_TIME_KEY and the count
            // under key_Can_Get_freeChest_byAD_num.
            if (gmTime.IsAfterLastTime(GET_FREECHEST_BYAD_TIME_KEY))
            {
                SetCanGetFreeChestByADTimes(FreechestbyADMaxTimesAday);
                gmTime.SetLastDateTime(GET_FREECHEST_BYAD_TIME_KEY, true);
            }
            return GetHaveMaxTimeCount(key_Can_Get_freeChest_byAD_num, FreechestbyADMaxTimesAday);
        }
    }

    public void SetCanGetFreeChestByADTimes(int num)
    {
        SetHaveMaxTimeCount(key_Can_Get_freeChest_byAD_num, FreechestbyADMaxTimesAday, num);
    }

    /// <summary>
    /// The cap is 1 plus the YueKaAddFreeChestTimes value, read anew each time; with 1 extra the
    /// cap is 2, and SetCanGetFreeChestTimes clamps to whatever it is at that moment.
    /// </summary>
    private int FreechestMaxGetTimes
    {
        get
        {
            return 1 + JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().YueKaAddFreeChestTimes();
        }
    }

    public int GetCanGetFreeChestTimes
    {
        get
        {
            if (gmTime.IsAfterLastTime(GET_LASTFREECHEST_TIME_KEY))
            {
                SetCanGetFreeChestTimes(FreechestMaxGetTimes);
                gmTime.SetLastDateTime(GET_LASTFREECHEST_TIME_KEY, true);
            }
            return GetHaveMaxTimeCount(key_Can_Get_freeChest_num, FreechestMaxGetTimes);
        }
    }

    public void SetCanGetFreeChestTimes(int num)
    {
        SetHaveMaxTimeCount(key_Can_Get_freeChest_num, FreechestMaxGetTimes, num);
    }

    public int GetCanGetYuRenCoinTimes
    {
        get
        {
            if (gmTime.IsAfterLastTime(GET_YUREN_WATCHADGETCOIN_TIME_KEY))
            {
                SetCanGetYuRenCoinTimes(onedayWatchADGetYRCoinTimes);
                gmTime.SetLastDateTime(GET_YUREN_WATCHADGETCOIN_TIME_KEY, true);
            }
            return GetHaveMaxTimeCount(GET_YUREN_WATCHADGETCOIN_TIME_KEY, onedayWatchADGetYRCoinTimes);
        }
    }

    private void SetCanGetYuRenCoinTimes(int num)
    {
        SetHaveMaxTimeCount(GET_YUREN_WATCHADGETCOIN_TIME_KEY, onedayWatchADGetYRCoinTimes, num);
    }

    /// <summary>
    /// A missing key is saved as 0 here, so the first read creates the counter; this counts ads
    /// watched, not ads left.
    /// </summary>
    public int GetNumFreecoin
    {
        get
        {
            if (SunnyPlayerPrefs.HasKey(key_ads_freecoin_num))
            {
                return SunnyPlayerPrefs.GetInt(key_ads_freecoin_num);
            }
            SetNumFreecoin(0);
            return 0;
        }
    }

    private void SetNumFreecoin(int num)
    {
        SunnyPlayerPrefs.SetInt(key_ads_freecoin_num, num, false);
    }

    /// <summary>
    /// Writes the raw value with no clamp, the same way the private SetNumFreecoin does.
    /// </summary>
    public void SetNumFreecoin_Cheat(int num)
    {
        SunnyPlayerPrefs.SetInt(key_ads_freecoin_num, num, false);
    }

    /// <summary>
    /// Example: with a count of 0, i becomes 1, 6 - 1 = 5 is recorded as not yet taken and the next
    /// ad opens 300 s after current server time; at i = 6 there is no delay entry, so the next-time
    /// key is deleted instead.
    /// </summary>
    public void AddNumFreeCoin()
    {
        int i = GetNumFreecoin;
        i++;
        SetNumFreecoin(i);
        Gamestatic.SetLastNotGetFreeCoinTimes(limitTimeSecond.Length - i);
        if (i < limitTimeSecond.Length)
        {
            // Server time goes through FaLaoHuHang.JieFaLaoChang to give ticks for the DateTime.
            DateTime dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            SetNextFreeCoinDateTime(dateTime.AddSeconds(limitTimeSecond[i]).Ticks, false);
        }
        else
        {
            DelectNextFreeCoinDateTime();
        }
    }

    /// <summary>
    /// Writes the K_HB_TADS marker before the first QiaoGe_SLChang write; GetNextFreeCoinDateTime
    /// checks that marker to see whether the stored time was written this way.
    /// </summary>
    public void SetNextFreeCoinDateTime(long nextTime, bool flush = true)
    {
        if (!SunnyPlayerPrefs.HasKey(GMKeys.K_HB_TADS))
        {
            SunnyPlayerPrefs.QiaoGe_SHuoD1T(GMKeys.K_HB_TADS, 1, true);
        }
        SunnyPlayerPrefs.QiaoGe_SLChang(key_ads_freecoin_time_point, nextTime, flush);
    }

    /// <summary>
    /// Returns -1 when no next time is stored, as after AddNumFreeCoin deletes it on the last daily
    /// ad; callers test for a negative value.
    /// </summary>
    public long GetNextFreeCoinDateTime
    {
        get
        {
            if (!SunnyPlayerPrefs.HasKey(key_ads_freecoin_time_point))
            {
                return -1L;
            }
            // With no marker, the value is read with GetLong and written back through
            // SetNextFreeCoinDateTime, so the QiaoGe_GLChang read below finds it stored through
            // QiaoGe_SLChang.
            if (!SunnyPlayerPrefs.HasKey(GMKeys.K_HB_TADS))
            {
                SunnyPlayerPrefs.QiaoGe_SHuoD1T(GMKeys.K_HB_TADS, 1, true);
                SetNextFreeCoinDateTime(SunnyPlayerPrefs.GetLong(key_ads_freecoin_time_point));
            }
            return SunnyPlayerPrefs.QiaoGe_GLChang(key_ads_freecoin_time_point);
        }
    }

    private void DelectNextFreeCoinDateTime()
    {
        SunnyPlayerPrefs.DeleteKey(key_ads_freecoin_time_point, true);
    }

    /// <summary>
    /// Returns true only on the first call after the day changes, and that call also resets the
    /// free-coin state.
    /// </summary>
    public bool GetFreeCoinIsAfterLastDay()
    {
        bool afterLastDay = gmTime.IsAfterLastTime(key_ads_freecoin_day_jugde);
        if (afterLastDay)
        {
            SetFreeCoinIsAfterLastDay();
        }
        return afterLastDay;
    }

    /// <summary>
    /// Unread free-coin ads are only flagged once guide 10200 has occurred; the reset after the
    /// flagging runs either way.
    /// </summary>
    public void SetFreeCoinIsAfterLastDay()
    {
        if (newbieGuideService.IsGuideOccured(10200))
        {
            // A gap of more than one day means yesterday's ads were not offered at all, so all 6
            // are recorded as not taken; otherwise the leftover count stored by AddNumFreeCoin
            // decides.
            if (gmTime.DistanceDayLastTime(key_ads_freecoin_day_jugde) > 1)
            {
                Gamestatic.SetLastNotGetFreeCoinTimes(limitTimeSecond.Length);
                Gamestatic.SetCanGetLastNotFreeCoin(true);
            }
            else if (Gamestatic.GetLastNotGetFreeCoinTimes() > 0)
            {
                Gamestatic.SetCanGetLastNotFreeCoin(true);
            }
        }
        // DistanceDayLastTime above must read the old date before SetLastDateTime overwrites it
        // here.
        SetNumFreecoin(0);
        gmTime.SetLastDateTime(key_ads_freecoin_day_jugde, true);
        DateTime dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // limitTimeSecond[0] is 0, so the first ad of the new day is open at once.
        SetNextFreeCoinDateTime(dateTime.AddSeconds(limitTimeSecond[0]).Ticks);
    }

    private int GetCanWatchADGetHuoWenCoinTimes
    {
        get
        {
            // Returns 0 before the reset check, so no refill or date stamp happens while the
            // HuoWen manager disallows ads.
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager().CanWatchAdGetHuoWenCoin())
            {
                return 0;
            }
            if (gmTime.IsAfterLastTime(key_CanGet_HuoWenCoinTimes))
            {
                SetCanWatchADGetHuoWenCoinTimes(WatchADGetHuoWenCoinMaxTimesOneDay);
                gmTime.SetLastDateTime(key_CanGet_HuoWenCoinTimes, true);
            }
            return GetHaveMaxTimeCount(key_CanGet_HuoWenCoinTimes, WatchADGetHuoWenCoinMaxTimesOneDay);
        }
    }

    private void SetCanWatchADGetHuoWenCoinTimes(int num)
    {
        SetHaveMaxTimeCount(key_CanGet_HuoWenCoinTimes, WatchADGetHuoWenCoinMaxTimesOneDay, num);
    }

    /// <summary>
    /// Returns how many ads of this type are still available today; types not listed give 0.
    /// </summary>
    public int GetWatchADGetItemTimesByDailyADType(DailyADType type)
    {
        int result = 0;
        switch (type)
        {
            case DailyADType.SuperBox_Box:
                result = GetWatchADGetBlindBoxCount;
                break;
            case DailyADType.NurseGold:
                result = GetWatchADGetJinYaoCount;
                break;
            case DailyADType.FreeChest:
                // Free chests not needing an ad are offered before ad chests, so the ad count only
                // shows once the free count reaches 0.
                result = ((GetCanGetFreeChestTimes <= 0) ? GetCanGetFreeChestByADTimes : GetCanGetFreeChestTimes);
                break;
            case DailyADType.YuRenCoin:
                result = GetCanGetYuRenCoinTimes;
                break;
            case DailyADType.FreeCoin:
                // GetNumFreecoin counts ads watched, so the remainder is 6 minus it; after 2 ads
                // this gives 4.
                result = limitTimeSecond.Length - GetNumFreecoin;
                break;
            case DailyADType.HuoWenCoin:
                result = GetCanWatchADGetHuoWenCoinTimes;
                break;
        }
        return result;
    }

    /// <summary>
    /// Each getter call here may first apply the daily refill, so the decrement works on today's
    /// value.
    /// </summary>
    public void ReduceWatchADGetItemTimesByDailyADType(DailyADType type)
    {
        switch (type)
        {
            case DailyADType.SuperBox_Box:
                SetWatchADGetBlindBoxCount(GetWatchADGetBlindBoxCount - 1);
                break;
            case DailyADType.NurseGold:
                SetWatchADGetJinYaoCount(GetWatchADGetJinYaoCount - 1);
                break;
            case DailyADType.FreeChest:
                // Takes a chest from the free count first and from the ad count only when that is
                // exhausted, matching the choice in GetWatchADGetItemTimesByDailyADType.
                if (GetCanGetFreeChestTimes > 0)
                {
                    SetCanGetFreeChestTimes(GetCanGetFreeChestTimes - 1);
                }
                else
                {
                    SetCanGetFreeChestByADTimes(GetCanGetFreeChestByADTimes - 1);
                }
                break;
            case DailyADType.YuRenCoin:
                SetCanGetYuRenCoinTimes(GetCanGetYuRenCoinTimes - 1);
                break;
            case DailyADType.FreeCoin:
                // Free coins count upward and also set the wait before the next ad.
                AddNumFreeCoin();
                break;
            case DailyADType.HuoWenCoin:
                SetCanWatchADGetHuoWenCoinTimes(GetCanWatchADGetHuoWenCoinTimes - 1);
                break;
        }
    }

    public DateTime GetNextADDateTimeByDailyADType(DailyADType type)
    {
        // Types not listed fall back to one day after the current UTC time.
        DateTime dateTime = DateTime.UtcNow.AddDays(1.0);
        switch (type)
        {
            case DailyADType.SuperBox_Box:
                dateTime = GetWatchADGetItemDaoJiShiEndTime(WATCHAD_GET_BLINDBOX_DATETIME, GetWatchADGetBlindBoxCount);
                break;
            case DailyADType.NurseGold:
                dateTime = GetWatchADGetItemDaoJiShiEndTime(WATCHAD_GET_JINYAO_DATETIME, GetWatchADGetJinYaoCount);
                break;
            case DailyADType.FreeChest:
                dateTime = GetWatchADGetItemDaoJiShiEndTime(GET_FREECHEST_BYAD_TIME_KEY, GetCanGetFreeChestByADTimes);
                break;
            case DailyADType.YuRenCoin:
                dateTime = GetWatchADGetItemDaoJiShiEndTime(GET_YUREN_WATCHADGETCOIN_TIME_KEY, GetCanGetYuRenCoinTimes);
                break;
            case DailyADType.FreeCoin:
                // Called for its side effect: on a new day it resets the count and stores a fresh
                // next time before that time is read.
                GetFreeCoinIsAfterLastDay();
                // A negative time means all of today's free-coin ads are used, so the time comes
                // from the start of the following day.
                dateTime = ((GetNextFreeCoinDateTime < 0) ? GetWatchADGetItemDaoJiShiEndTime(key_ads_freecoin_day_jugde, 0) : new DateTime(GetNextFreeCoinDateTime));
                break;
            case DailyADType.HuoWenCoin:
                dateTime = GetWatchADGetItemDaoJiShiEndTime(key_CanGet_HuoWenCoinTimes, GetCanWatchADGetHuoWenCoinTimes);
                break;
        }
        return dateTime;
    }

    /// <summary>
    /// Returns the current server time when any ads remain, meaning the ad is available now.
    /// </summary>
    private DateTime GetWatchADGetItemDaoJiShiEndTime(string key, int lessTimes)
    {
        if (lessTimes > 0)
        {
            return new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        }
        DateTime lastDateTime = gmTime.GetLastDateTime(key);
        // Formatting as yyyy-MM-dd and parsing back drops the time of day, so a last date at 15:30
        // yields 00:00 of the next day.
        return DateTime.Parse(lastDateTime.AddDays(1.0).ToString("yyyy-MM-dd", JinxServerTimeServiceImpl.cultureInfo), JinxServerTimeServiceImpl.cultureInfo);
    }

    public bool IsUnlockADPointByDailyADType(DailyADType type)
    {
        bool result = false;
        switch (type)
        {
            // All three of these unlock with newbie guide step 10200.
            case DailyADType.SuperBox_Box:
            case DailyADType.FreeChest:
            case DailyADType.FreeCoin:
                result = newbieGuideService.IsGuideOccured(10200);
                break;
            case DailyADType.NurseGold:
                result = JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService().GetIsUnlockHuShiEvent();
                break;
            case DailyADType.YuRenCoin:
                result = ElmeTiaDSer.isUnlockYRShopHuodong();
                break;
            case DailyADType.HuoWenCoin:
                result = JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager().IsUnlock();
                break;
        }
        return result;
    }

    /// <summary>
    /// Only these three types log an event; the others log nothing.
    /// </summary>
    public void ClickADBtnUpdateFlurryByDailyADType(DailyADType type)
    {
        switch (type)
        {
            case DailyADType.NurseGold:
                FlurryStatisticsGame.WatchAD_GetHuShiJinYao(false);
                break;
            case DailyADType.YuRenCoin:
                FlurryStatisticsGame.WatchAD_GetYRGift(false, 0);
                break;
            case DailyADType.FreeCoin:
                FlurryStatisticsGame.WatchAD_FreeCoin(false);
                break;
        }
    }

    /// <summary>
    /// True means no ad is needed: for a free chest while free chests remain, for free coins when
    /// the role service says so.
    /// </summary>
    public bool ItemIsNoADByDailyADType(DailyADType type)
    {
        bool result = false;
        switch (type)
        {
            case DailyADType.FreeChest:
                result = GetCanGetFreeChestTimes > 0;
                break;
            case DailyADType.FreeCoin:
                result = roleService.IsNoADsFreeCoin();
                break;
        }
        return result;
    }
}
