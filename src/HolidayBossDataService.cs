/*
 * Stores the holiday boss event's player state: activation time, time-limited sale flags and
 * counts, boss damage and kills, tool and currency counts, piggy-bank and investment state,
 * skipped bosses, chests, and ad and draw counters. Each value lives either in SunnyPlayerPrefs or
 * as a timestamp in the time service, under a key from one of the key properties. Most keys come
 * from GMKeys, and per-item values append an id, so sale 3 with base key k is stored under k +
 * "3". Counters travel as strings in FaLaoHuHang.JiaFaLao form and are stored as given; only
 * GaoHai decodes them, in order to add. Daily values work by comparing a stored timestamp through
 * IsAfterLastTime, so some getters also write.
 */
using PreviewLabs;
using UnityEngine;
using System;

/// <summary>
/// 节日数据服务
/// </summary>
public class HolidayBossDataService : BrireRel.SingleTon<HolidayBossDataService> {

    /// <summary>
    /// No setup is needed, because every value is read from storage on demand and nothing is cached
    /// in fields.
    /// </summary>
    public override void OnInitService()
    {
        
    }
    //-----------------------数据存储------------


    ITimeService mTimeService {
        get {
            // The service is fetched from the factory on each access rather than kept, so every
            // call below uses whatever time service the factory returns at that moment.
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }


    //-----------计时活动开始-------------------

    /// <summary>
    /// 是否是激活活动
    /// </summary>
    /// <returns></returns>
    public bool IsActiveEvent()
    {


        // The event counts as active once the time service holds a timestamp under the start key.
        // ActiveEvent writes that stamp and DeleteActiveTime removes it.
        return mTimeService.isHasLastDateTimeKey(Key_StartTime);
    }

    /// <summary>
    /// 激活活动
    /// </summary>
    public void ActiveEvent(Action onSet)
    {

        // The onSet callback is handed to the time service, which decides whether and when to
        // invoke it. IsActiveEvent and GetActiveTime read the same key.
        mTimeService.SetLastDateTimeOnlyOnece(Key_StartTime, onSet);

    }

    /// <summary>
    /// 获取活动激活时间
    /// </summary>
    /// <returns></returns>
    public DateTime GetActiveTime()
    {
        // Returns the timestamp that ActiveEvent stored. The result for an event that was never
        // activated depends on the time service.
        return mTimeService.GetLastDateTime(Key_StartTime);
    }

    /// <summary>
    /// 获取活动激活天数
    /// </summary>
    /// <returns></returns>
    public string GetActivedDays()
    {
        // The day distance comes back from the time service as an int and is returned in the same
        // JiaFaLao string form the counters use, not as a number.
        return FaLaoHuHang.JiaFaLao(mTimeService.DistanceDayLastTime(Key_StartTime));
    }

    /// <summary>
    /// 删除活动激活
    /// </summary>
    public void DeleteActiveTime()
    {
        // Removing the stamp makes IsActiveEvent return false again.
        mTimeService.DeletLastTimeKEY(Key_StartTime);
    }

    /// <summary>
    /// 限时促销结束时间
    /// </summary>
    /// <returns></returns>

    public long GetTimeLimitSaleEndTime()
    {
        return SunnyPlayerPrefs.GetLong(Key_TimeLimitSaleStartTime);
    }
    /// <summary>
    /// 设置限时促销结束时间
    /// </summary>
    /// <param name="tick"></param>
    public void SetTimeLimitSaleEndTime(long tick)
    {
        // Stores the tick count as a long. Because TimeLimitSaleiIsStart checks this same prefs
        // key, this write is also what makes that method return true.
        SunnyPlayerPrefs.SetLong(Key_TimeLimitSaleStartTime, tick);
    }

    /// <summary>
    /// 设置限时促销已经触发
    /// </summary>
    public void SetTimeLimitSaleIsStart()
    {
        // Records the start through the time service under the same key name that the end-time
        // long uses in SunnyPlayerPrefs.
        mTimeService.SetLastDateTime(Key_TimeLimitSaleStartTime);
    }

    /// <summary>
    /// 限时促销是否已经触发
    /// </summary>
    /// <returns></returns>
    public bool TimeLimitSaleiIsStart()
    {
        return SunnyPlayerPrefs.HasKey(Key_TimeLimitSaleStartTime);
    }

    /// <summary>
    /// 限时促销已经开始天数
    /// </summary>
    /// <returns></returns>
    public int TimeLimitSaleIsStartDays()
    {
        // Counts days from the stamp that SetTimeLimitSaleIsStart writes through the time service.
        return mTimeService.DistanceDayLastTime(Key_TimeLimitSaleStartTime);
    }

    /// <summary>
    /// 删除限时促销开始时间
    /// </summary>
    public void DeleteTimeLimitSaleStart()
    {
        // Both stores are cleared, so neither TimeLimitSaleiIsStart nor the time service's day
        // count survives a reset.
        SunnyPlayerPrefs.DeleteKey(Key_TimeLimitSaleStartTime);
        mTimeService.DeletLastTimeKEY(Key_TimeLimitSaleStartTime);
    }

    /// <summary>
    /// 获取限时促销已经弹出的次数
    /// </summary>
    /// <returns></returns>
    public int GetTotalTimeLimitSalePopupTimes()
    {
        // A missing key means no popup has been counted yet, so 0 is returned without reading the
        // int.
        if (!SunnyPlayerPrefs.HasKey(Key_TotalTimeLimitSalePopupTimes))
        {
            return 0;
        }
        return SunnyPlayerPrefs.GetInt(Key_TotalTimeLimitSalePopupTimes);
    }
    /// <summary>
    /// 设置限时促销弹出次数
    /// </summary>
    /// <param name="times"></param>

    public void SetTotalTimeLimitSalePopupTimes(int times)
    {
        SunnyPlayerPrefs.SetInt(Key_TotalTimeLimitSalePopupTimes, times);
    }
    //----------------计时活动结束----------------------    



    //--------------------通用

    string Key_TimeLimitSaleStartTime
    {
        get
        {
            return GMKeys.K_HB_LSST;
        }
    }

    /// <summary>
    /// 限时促销已经出现的次数
    /// </summary>
    string Key_TotalTimeLimitSalePopupTimes
    {
        get
        {
            return GMKeys.K_HB_LSPT;
        }
    }

    /// <summary>
    /// 是否开始
    /// </summary>
    string Key_StartTime
    {
        get
        {
            return GMKeys.K_HB_ST;
        }
    }



    string Key_CurAttackedBossHp
    {
        get
        {
            return GMKeys.K_HB_AH;
        }
    }

    string Key_CurKillBossCount
    {
        get
        {
            return GMKeys.K_HB_KC;
        }
    }

    /// <summary>
    /// This is a base key: tool entries append the tool id, so tool "7" is stored under
    /// Key_CurToolCount + "7".
    /// </summary>
    string Key_CurToolCount
    {
        get
        {
            return GMKeys.K_HB_TC;
        }
    }
    string Key_CurBuyBoxCurrencyCount
    {
        get
        {
            return GMKeys.K_HB_BCC;
        }
    }

    string Key_CurBossProperty
    {
        get
        {
            return GMKeys.K_HB_BP;
        }
    }

    /// <summary>
    /// This base key is shared by the per-sale purchase count in prefs and the per-sale purchase
    /// stamp in the time service, and both append the sale id.
    /// </summary>
    string Key_BuySaleCount
    {
        get
        {
            return GMKeys.K_HB_BSC;
        }
    }

    public string Key_IsBuyLimitSale
    {
        get
        {
            return GMKeys.K_HB_BLS;
        }
    }

    public string Key_IsGotJinDuReward
    {

        get
        {
            return GMKeys.K_HB_GJD;
        }
    }


    /// <summary>
    /// 是否购买存钱罐
    /// </summary>
    public string Key_IsBuyCunQianGuan
    {
        get
        {
            return GMKeys.K_HB_BCQ;
        }
    }

    /// <summary>
    /// 存钱罐数量
    /// </summary>
    public string Key_CunQianCount
    {
        get
        {
            return GMKeys.K_HB_CQC;
        }
    }

    /// <summary>
    /// 已经投资
    /// </summary>
    public string Key_YiTouZi
    {
        get
        {
            return GMKeys.K_HB_YTZ;
        }
    }

    /// <summary>
    /// 投资开始时间
    /// </summary>
    public string Key_TouZiStartTime
    {
        get
        {
            return GMKeys.K_HB_TZE;
        }
    }

    /// <summary>
    /// 跳过的Boss列表
    /// </summary>
    public string Key_SkipBossLevel
    {
        get
        {
            return GMKeys.K_HB_SBI;
        }
    }

    /// <summary>
    /// 幸运宝箱数量
    /// </summary>
    public string Key_LuckyChestCount
    {
        get
        {
            return GMKeys.K_HB_LCC;
        }
    }

    public string Key_IsOpenDailyChest
    {
        get { return GMKeys.K_HB_ODC; }

    }

    public string Key_AdTimes
    {
        get
        {
            return GMKeys.K_HB_ADT;
        }
    }

    /// <summary>
    /// 广告增加的参加抽奖次数
    /// </summary>
    public string Key_ADAddJoinTimes
    {
        get { return GMKeys.K_HD_ADT; }
    }
    /// <summary>
    /// 累计达到特定条件先抽奖次数
    /// </summary>
    public string Key_JoinTimes
    {
        get
        {
            return GMKeys.K_HD_T;
        }
    }

    //-------------------------数据-----------------------

    //---------------------Boss-------------------------

    /// <summary>
    /// 当前玩家攻击boss的伤害
    /// </summary>
    /// <returns></returns>
    public string NaHai()
    {


        // Returns the stored string unchanged, or JiaFaLao(0) when nothing has been recorded.
        return GetJiaMiInt(Key_CurAttackedBossHp);
    }

    /// <summary>
    /// 设置玩家攻击Boss的伤害
    /// </summary>
    /// <param name="SHJM"></param>
    public void GaoHai(string SHJM)
    {

        int curHp = 0;
        // Without a stored value the total starts at 0, so the first call just stores the incoming
        // amount.
        if (SunnyPlayerPrefs.HasKey(Key_CurAttackedBossHp))
        {
            curHp = FaLaoHuHang.JieFaLaoZheng(SunnyPlayerPrefs.GetString(Key_CurAttackedBossHp));
        }

        // Accumulates: the stored total and the incoming string are both decoded, added, and the
        // sum is stored re-encoded. For example, a stored 120 plus an incoming 30 is saved as the
        // encoded 150.
        int addHp = FaLaoHuHang.JieFaLaoZheng(SHJM);

        SunnyPlayerPrefs.SetString(Key_CurAttackedBossHp, FaLaoHuHang.JiaFaLao(curHp + addHp));
    }

    /// <summary>
    /// 重置攻击伤害
    /// </summary>
    public void LingHai()
    {
        // Unlike ShanHai, which removes the key, this keeps the key holding an encoded zero. NaHai
        // returns JiaFaLao(0) in both cases.
        SunnyPlayerPrefs.SetString(Key_CurAttackedBossHp, FaLaoHuHang.JiaFaLao(0));
    }

    /// <summary>
    /// 删除攻击伤害
    /// </summary>
    public void ShanHai()
    {
        SunnyPlayerPrefs.DeleteKey(Key_CurAttackedBossHp);
    }

    /// <summary>
    /// 已经击杀的boss数量
    /// </summary>
    /// <returns></returns>
    public string NaSha()
    {
        return GetJiaMiInt(Key_CurKillBossCount);
    }

    /// <summary>
    /// 设置击杀的Boss数量
    /// </summary>
    /// <param name="shaC"></param>
    public void GaoSha(string shaC)
    {
        // Stores the caller's string as given and replaces the count; unlike GaoHai, nothing is
        // decoded or added.
        SunnyPlayerPrefs.SetString(Key_CurKillBossCount, shaC);
    }

    /// <summary>
    /// 删除击杀数量
    /// </summary>
    public void ShanSha()
    {
        SunnyPlayerPrefs.DeleteKey(Key_CurKillBossCount);
    }

    //------------------Boss--------------


    //------------------道具数量-----------------

    public string NaT(string toolID)
    {

        // Each tool has its own entry because the id is appended to the base key. A tool with no
        // entry reads as JiaFaLao(0).
        return GetJiaMiInt(Key_CurToolCount + toolID);
    }

    public void GaoT(string toolID, string GaoDianHuo)
    {

        // Replaces the string for that tool as given, without adding to the old value.
        SunnyPlayerPrefs.SetString(Key_CurToolCount + toolID, GaoDianHuo);
    }


    public void ShanT(string toolID)
    {

        SunnyPlayerPrefs.DeleteKey(Key_CurToolCount + toolID);

    }
    //------------------道具数量-----------------

    //--------------------爱心个数------------
    public string NaCC()
    {

        // Reads the currency string through the same missing-key fallback of JiaFaLao(0).
        return GetJiaMiInt(Key_CurBuyBoxCurrencyCount);
    }

    public void GaoCC(string GaoDianHuo)
    {
        SunnyPlayerPrefs.SetString(Key_CurBuyBoxCurrencyCount, GaoDianHuo);

    }

    public void ShanCC()
    {
        SunnyPlayerPrefs.DeleteKey(Key_CurBuyBoxCurrencyCount);
    }
    //--------------------爱心个数------------

    //--------------Boss属性
    /// <summary>
    /// /boss属性
    /// </summary>
    /// <returns></returns>
    public int GetBossProperty()
    {
        // A return of -1 marks that no boss property has been stored. Stored values are read with
        // QiaoGe_HuoD1T, the reader paired with the QiaoGe_SHuoD1T write in SetBossProperty.
        if (SunnyPlayerPrefs.HasKey(Key_CurBossProperty))
        {
            return SunnyPlayerPrefs.QiaoGe_HuoD1T(Key_CurBossProperty);

        }


        return -1;


    }

    public void SetBossProperty(int property)
    {
        SunnyPlayerPrefs.QiaoGe_SHuoD1T(Key_CurBossProperty, property);
    }

    public void DeleteBossProperty()
    {
        SunnyPlayerPrefs.DeleteKey(Key_CurBossProperty);
    }
    //--------------Boss属性

    //-----------------------限时促销购买次数/启用-------------    
    /// <summary>
    /// 获取当前已经购买的次数
    /// </summary>
    /// <param name="SaleId"></param>
    /// <returns></returns>

    public int GetBuySaleTimes(int SaleId)
    {
        // The key is the base key plus the sale id, so sale 12 uses Key_BuySaleCount + "12". A
        // missing key means 0 purchases.
        string key = Key_BuySaleCount + SaleId.ToString();
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return 0;
        }

        return SunnyPlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// 设置当前已经购买的次数
    /// </summary>
    /// <param name="SaleId"></param>
    /// <param name="times"></param>
    public void SetBuySaleTimes(int SaleId, int times)
    {
        string key = Key_BuySaleCount + SaleId.ToString();

        SunnyPlayerPrefs.SetInt(key, times);
    }


    /// <summary>
    /// 可以购买
    /// </summary>
    /// <param name="SaleId"></param>
    /// <returns></returns>
    public bool GetTodayDailySaleCanBuy(int SaleId)
    {
        // The result is IsAfterLastTime on the stamp that SetTodayDailySaleIsBuy writes under the
        // same composed key the purchase count uses.
        bool result = mTimeService.IsAfterLastTime(Key_BuySaleCount + SaleId.ToString());
        return result;
    }

    /// <summary>
    /// 已经购买
    /// </summary>
    /// <param name="SaleId"></param>

    public void SetTodayDailySaleIsBuy(int SaleId)
    {

        // Records the current time under the composed key, which GetTodayDailySaleCanBuy later
        // compares against.
        mTimeService.SetLastDateTime(Key_BuySaleCount + SaleId.ToString());
    }

    /// <summary>
    /// 删除购买次数
    /// </summary>
    /// <param name="SaleId"></param>
    public void DeleteBuySaleTimes(int SaleId)
    {
        // Only the prefs count is removed; the purchase stamp is cleared separately by
        // DeleteTodayDailySaleIsBuy.
        SunnyPlayerPrefs.DeleteKey(Key_BuySaleCount + SaleId.ToString());
    }

    /// <summary>
    /// 删除时间启用
    /// </summary>
    /// <param name="SaleId"></param>
    public void DeleteTodayDailySaleIsBuy(int SaleId)
    {
        mTimeService.DeletLastTimeKEY(Key_BuySaleCount + SaleId.ToString());
    }

    //////

    /// <summary>
    /// 已经购买
    /// </summary>
    /// <param name="SaleId"></param>
    /// <returns></returns>

    public bool GetTimeLimitSaleIsBuy(int SaleId)
    {
        bool isBuy = false;
        // Each sale id has its own flag, and an unset flag reads as not bought without calling
        // GetBool.
        string key = Key_IsBuyLimitSale + SaleId.ToString();
        if (!SunnyPlayerPrefs.HasKey(key))
        {

            return isBuy;
        }

        return SunnyPlayerPrefs.GetBool(key);
    }

    /// <summary>
    /// 设置是否购买
    /// </summary>
    /// <param name="SaleId"></param>
    /// <param name="isBuy"></param>
    public void SetTimeLimitSaleIsBuy(int SaleId, bool isBuy)
    {
        string key = Key_IsBuyLimitSale + SaleId.ToString();
        SunnyPlayerPrefs.SetBool(key, isBuy);

    }

    public void DeleteTimeLimitSaleIsBuy(int SaleId)
    {
        SunnyPlayerPrefs.DeleteKey(Key_IsBuyLimitSale + SaleId.ToString());
    }

    //-----------------------限时促销购买-------------     

    //----------------------进度礼包----------

    public bool GetJinDuRewardIsGot(int id)
    {
        bool isgot = false;

        // Each id gets its own flag key, and a missing key returns false.
        string key = Key_IsGotJinDuReward + id.ToString();
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return isgot;
        }

        return SunnyPlayerPrefs.GetBool(key);
    }

    public void SetJinDuRewardIsGot(int id, bool isGot)
    {
        string key = Key_IsGotJinDuReward + id.ToString();

        SunnyPlayerPrefs.SetBool(key, isGot);
    }

    public void DeleteJinDuRewardIsGot(int id)
    {
        SunnyPlayerPrefs.DeleteKey(Key_IsGotJinDuReward + id.ToString());
    }

    //----------------------进度礼包----------

    //---------------存钱罐------------------

    public bool GetIsBuyCunQianGuan()
    {

        // HasKey is checked first, so a flag that was never set is false without calling GetBool.
        return SunnyPlayerPrefs.HasKey(Key_IsBuyCunQianGuan) && SunnyPlayerPrefs.GetBool(Key_IsBuyCunQianGuan);
    }

    public void SetIsBuyCunQianGuan(bool isBuy)
    {
        SunnyPlayerPrefs.SetBool(Key_IsBuyCunQianGuan, isBuy);
    }

    public void DeleteIsBuyCunQianGuan()
    {
        SunnyPlayerPrefs.DeleteKey(Key_IsBuyCunQianGuan);
    }

    public int GetCunQianCount()
    {
        if (!SunnyPlayerPrefs.HasKey(Key_CunQianCount))
        {

            // The first read seeds the count with 4500 and stores it. This getter therefore writes
            // when the key is missing, and later reads return the stored or updated value.
            SetCunQianCount(4500);

        }
        return SunnyPlayerPrefs.QiaoGe_HuoD1T(Key_CunQianCount);
    }

    public void SetCunQianCount(int count)
    {
        // Uses the same write helper as SetBossProperty, and GetCunQianCount reads it back with
        // the paired helper.
        SunnyPlayerPrefs.QiaoGe_SHuoD1T(Key_CunQianCount, count);
    }

    public void DeleteCunQianCount()
    {
        SunnyPlayerPrefs.DeleteKey(Key_CunQianCount);
    }

    public bool GetYiTouZi()
    {
        // Like GetIsBuyCunQianGuan, a never-set flag is false.
        return SunnyPlayerPrefs.HasKey(Key_YiTouZi) && SunnyPlayerPrefs.GetBool(Key_YiTouZi);
    }

    public void SetYiTouZi(bool isTouZi)
    {
        SunnyPlayerPrefs.SetBool(Key_YiTouZi, isTouZi);
    }

    public void DeleteYiTouZi()
    {
        SunnyPlayerPrefs.DeleteKey(Key_YiTouZi);
    }

    public long GetTouZiStartTime()
    {
        if (SunnyPlayerPrefs.HasKey(Key_TouZiStartTime))
        {
            // Returns the tick that was stored; -1 signals that no start has been recorded.
            return SunnyPlayerPrefs.GetLong(Key_TouZiStartTime);
        }
        return -1;
    }


    public void StartTouZiDaoJiShi(long tick)
    {
        // Only the first call stores a tick. Later calls keep the original start until
        // DeleteTouZiEndTime removes the key.
        if (!SunnyPlayerPrefs.HasKey(Key_TouZiStartTime))
        {
            SunnyPlayerPrefs.SetLong(Key_TouZiStartTime, tick);
        }

    }


    public void DeleteTouZiEndTime()
    {
        SunnyPlayerPrefs.DeleteKey(Key_TouZiStartTime);
    }


    //---------------存钱罐------------------


    /// <summary>
    /// 获取被跳过的Boss列表
    /// </summary>
    /// <returns></returns>
    public string GetSkipBossListString()
    {
        // With nothing stored the result is an empty string rather than null. Set values are kept
        // exactly as passed, in the comma-separated form the parameter doc shows, such as "64,66".
        if (SunnyPlayerPrefs.HasKey(Key_SkipBossLevel))
        {
            return SunnyPlayerPrefs.GetString(Key_SkipBossLevel);
        }
        return "";
    }

    /// <summary>
    /// 设置被跳过的Boss列表
    /// </summary>
    /// <param name="value">64,66</param>
    public void SetSkipBossListString(string value)
    {
        SunnyPlayerPrefs.SetString(Key_SkipBossLevel, value);
    }

    /// <summary>
    /// 删除跳过的Boss列表
    /// </summary>
    public void DeleteSkipBossListString()
    {
        SunnyPlayerPrefs.DeleteKey(Key_SkipBossLevel);
    }


    //--------------幸运宝箱-----------
    public string NaLC()
    {

        // Uses the same encoded-counter fallback as the boss and tool counts.
        return GetJiaMiInt(Key_LuckyChestCount);
    }

    public void GaoLC(string GaoDianHuo)
    {
        SunnyPlayerPrefs.SetString(Key_LuckyChestCount, GaoDianHuo);

    }

    public void DeleteLuckyChestCount()
    {
        SunnyPlayerPrefs.DeleteKey(Key_LuckyChestCount);
    }


    //--------------幸运宝箱-----------

    //---------每日宝箱--------

    public bool IsOpenDailyChest()
    {
        // Reading does not update the stamp; SetIsOpenedDailyChest records the open that this
        // check compares against.
        return mTimeService.IsAfterLastTime(Key_IsOpenDailyChest);
    }

    public void SetIsOpenedDailyChest()
    {

        mTimeService.SetLastDateTime(Key_IsOpenDailyChest);
    }


    /// <summary>
    /// Shared reader for the encoded counters. A missing key yields JiaFaLao(0), so callers get the
    /// same string form whether or not a value was ever stored.
    /// </summary>
    private string GetJiaMiInt(string key)
    {
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return FaLaoHuHang.JiaFaLao(0);
        }


        return SunnyPlayerPrefs.GetString(key);
    }


    public string GetJinRiShengYuAdTimes()
    {
        // Key_AdTimes holds both this prefs string and the refresh stamp in the time service.
        if (SunnyPlayerPrefs.HasKey(Key_AdTimes))
        {
            return SunnyPlayerPrefs.GetString(Key_AdTimes);
        }

        return FaLaoHuHang.JiaFaLao(0);

    }

    public void SetJinRiShengYuAdTimes(string times)
    {
        SunnyPlayerPrefs.SetString(Key_AdTimes, times);

    }

    public string GetNextRefreshAdTimesShiJian()
    {

        // The next refresh is the stamp from RecordNextRefreshAdTimesShiJian plus one day,
        // returned as the JiaFaLao form of its tick count. For example, a stamp at noon gives noon
        // of the following day.
        DateTime dt = mTimeService.GetLastDateTime(Key_AdTimes);
        dt = dt.AddDays(1);
        return FaLaoHuHang.JiaFaLao(dt.Ticks);
    }




    public void RecordNextRefreshAdTimesShiJian()
    {
        mTimeService.SetLastDateTime(Key_AdTimes);
    }


    public bool IsRecordNextRefreshAdTimesShiJian()
    {
        // Reports whether RecordNextRefreshAdTimesShiJian has stored a stamp yet.
        return mTimeService.isHasLastDateTimeKey(Key_AdTimes);
    }

    public void DeleteAdTimes()
    {
        // Clears both the prefs string and the time-service stamp that share Key_AdTimes.
        SunnyPlayerPrefs.DeleteKey(Key_AdTimes);


        mTimeService.DeletLastTimeKEY(Key_AdTimes);

    }



    public void SetCJJDT(int Cisu)
    {
        
        SunnyPlayerPrefs.SetInt(Key_JoinTimes,Cisu);
        // Every write is followed by SaveUserData on the shared HTTP client, so the daily reset in
        // GetCJJDT also triggers that call.
        JinxHttpClien.SharedJinxHttpClien().SaveUserData();
        
    }


    public int GetCJJDT()
    {
        //刷新判断
        if (mTimeService.IsAfterLastTime(Key_JoinTimes))
        {

            // This is a daily reset: the count is zeroed first, then the stamp is renewed and 0 is
            // returned. Until IsAfterLastTime reports the new stamp as passed, calls return the
            // stored int.
            SetCJJDT(0);
            mTimeService.SetLastDateTime(Key_JoinTimes);

            return 0;
        }
        return SunnyPlayerPrefs.GetInt(Key_JoinTimes);
    }

    public void DeleteCJJDT()
    {
        
        mTimeService.DeletLastTimeKEY(Key_JoinTimes);
        SunnyPlayerPrefs.DeleteKey(Key_JoinTimes);
    }


    public int GetWatchADAddCJJoinTimes()
    {
        //刷新判断
        if (mTimeService.IsAfterLastTime(Key_ADAddJoinTimes))
        {

            // Uses the same daily reset as GetCJJDT, but SetWatchADAddCJJoinTimes stores the value
            // without calling SaveUserData.
            SetWatchADAddCJJoinTimes(0);
            mTimeService.SetLastDateTime(Key_ADAddJoinTimes);

            return 0;
        }
        return SunnyPlayerPrefs.GetInt(Key_ADAddJoinTimes);
    }

    public void SetWatchADAddCJJoinTimes(int times)
    {
        SunnyPlayerPrefs.SetInt(Key_ADAddJoinTimes, times);
    }

    public void DeleteWatchADAddCJJoinTimes()
    {
        mTimeService.DeletLastTimeKEY(Key_ADAddJoinTimes);
        SunnyPlayerPrefs.DeleteKey(Key_ADAddJoinTimes);
    }

    //------------火文的皮肤免费体验-----------------
    string Key_isTry_HuoWenColth
    {
        get
        {
            // The key is built from literal parts rather than taken from GMKeys, and the time
            // service stores the try-on stamp under it.
            return "K_"+"HB_"+ "HD_"+ "TC";
        }
    }


    /// <summary>
    /// 今日是否已经试穿过了
    /// </summary>
    /// <returns></returns>
    public bool GetIsTryClothToday()
    {
        // Having no stamp at all gives false, and a stamp the time service reports as passed also
        // gives false. Only a stamp that has not yet passed returns true.
        if (!mTimeService.isHasLastDateTimeKey(Key_isTry_HuoWenColth))
        {
            return false;
        }

        if (mTimeService.IsAfterLastTime(Key_isTry_HuoWenColth))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 最后一次试穿的时间
    /// </summary>
    public void SetIsTryClothToday()
    {
        // Records the current time through the time service. GetIsTryClothToday then returns true
        // until IsAfterLastTime reports this stamp as passed.
        mTimeService.SetLastDateTime(Key_isTry_HuoWenColth);
    }
    //------------火文的皮肤免费体验-----------------


}
