/*
 * Stores the persistent player state of one event feature behind get, set and delete methods. Each
 * value lives in SunnyPlayerPrefs under a fixed key or a fixed prefix plus an id, or is a stored
 * date-time kept by the time service. Values are stored in different forms: the coin balance as
 * text encoded through FaLaoHuHang, sale counts through GanSiNiGeSB, inventories as
 * SecretKeyFactory AES text, and the rest as plain ints, bools, longs or strings. Most readers
 * return a default (0, false, an empty string or an encoded zero) when the key is absent, but
 * GetCunQianCount writes its default first. Two counters and a try flag compare a stored date-time
 * with the time service and reset or report false once it says the stored time has passed.
 */
using System;
using System.Text;
using BrireRel;
using PreviewLabs;

public class HuoWen_DataService : SingleTon<HuoWen_DataService>
{
    /// <summary>
    /// Read only by GetIsFinishAdWindow, and nothing in this class changes it from its initial
    /// false.
    /// </summary>
    private bool haveAdWindow = false;


    private string YouChouJiangBi { get { return GMKeys.K_HW_BI; } }
    private string HuoStartTimes { get { return GMKeys.K_HW_ST_5; } }  

    /// <summary>
    /// Keys without a GMKeys source are literal strings, so changing one of them leaves the value
    /// saved under the old key unread.
    /// </summary>
    private string Key_HuoWen_Inventory { get { return "K_HW_I_5"; } }
    private string key_ChouCount { get { return "K_HW_CC_5"; } }
    private string Key_HuoWen_ChouFinish { get { return "K_HW_CF_5"; } }
    private string key_BuySaleTimes { get { return "K_HW_GSR_5"; } }
    private string Key_SaleIsBuy { get { return GMKeys.K_HW_SIB_5; } }
    private string Key_TimeLimitSaleStartTime { get { return GMKeys.K_HW_LSST_5; } }
    private string Key_DuiHuanTimes { get { return "K_HW_DHT_3_"; } }
    private string Key_IsBuyTouZi { get { return "K_HW_BTZ"; } }
    private string Key_TouZiEndTime { get { return "K_HW_TZE"; } }
    private string Key_IsBuyCunQianGuan { get { return "K_HW_CQT"; } }
    private string Key_CunQianCount { get { return "K_HW_CQC"; } }
    private string Key_IsBuyLuckGift { get { return "K_HW_BLG"; } }

    private string Key_ItemList { get { return "K_HW_IL"; } }

    private string Key_ADAddJoinTimes { get { return GMKeys.K_HD_ADT; } }//看广告增加的抽奖次数
    private string Key_JoinTimes { get { return GMKeys.K_HD_T; } }//每天抽奖的次数

    private string Key_AdWindow { get { return "K_HW_ADW"; } }//每天的第一次抽奖需要等待广告结束后才能开始

    private string Key_isTry_HuoWenColth { get { return "K_HD_TC"; } } 

    public override void OnInitService()
    {
        

    }


    #region  channge

    /// <summary>
    /// Fetched from the factory on every access rather than cached, so each time-based method asks
    /// for the service again.
    /// </summary>
    ITimeService mTimeService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }
    #endregion

    #region 0:最高抽奖币

    /// <summary>
    /// Returns the balance as encoded text, not as an int, so callers decode it with
    /// FaLaoHuHang.JieFaLaoZheng as GaoChouJiangBi does.
    /// </summary>
    public string NaChouJiangBi()
    {
        // A value under the literal key K_HW_BI_5 is decrypted to an int, re-encoded with
        // FaLaoHuHang, written under YouChouJiangBi, and then the K_HW_BI_5 entry is deleted, so
        // later calls take the else branch.
        if (SunnyPlayerPrefs.HasKey("K_HW_BI_5"))
        {
            string value = FaLaoHuHang.JiaFaLao(GanSiNiGeSB.DecrypToInt(SunnyPlayerPrefs.GetString("K_HW_BI_5")));
            SunnyPlayerPrefs.SetString(YouChouJiangBi, value, true);

            SunnyPlayerPrefs.DeleteKey("K_HW_BI_5", true);

            return value;
        }
        else
        {
            if (!SunnyPlayerPrefs.HasKey(YouChouJiangBi))
            {
                // With no stored value, an encoded zero is returned, so decoding the result never
                // hits a missing key.
                return FaLaoHuHang.JiaFaLao(0);
            }
            return SunnyPlayerPrefs.GetString(YouChouJiangBi);
        }

    }

    /// <summary>
    /// Both the current balance and GaoDianHuo are encoded strings; they are decoded, summed and
    /// re-encoded. For example, a balance of 10 plus an amount of 5 stores the encoding of 15. A
    /// negative decoded amount lowers the balance, since nothing here checks the sign.
    /// </summary>
    public void GaoChouJiangBi(string GaoDianHuo, string ClassName, string FunName)
    {
        int oldHuoWenbi = FaLaoHuHang.JieFaLaoZheng(NaChouJiangBi());
        int zengjiabi = FaLaoHuHang.JieFaLaoZheng(GaoDianHuo);
        SunnyPlayerPrefs.SetString(YouChouJiangBi, FaLaoHuHang.JiaFaLao( oldHuoWenbi + zengjiabi), true);
        // Reports only the added amount, together with the caller's class and method names, and
        // not the new total.
        FlurryStatisticsGame.HuoWenBi_Totle_Get(zengjiabi, ClassName, FunName);
    }
    /// <summary>
    /// Unlike ShanChouJiangBi, the key stays present and holds an encoded zero.
    /// </summary>
    public void ClearHuoWenBi()
    {
        SunnyPlayerPrefs.SetString(YouChouJiangBi, FaLaoHuHang.JiaFaLao(0), true);
    }
    public void ShanChouJiangBi()
    {
        SunnyPlayerPrefs.DeleteKey(YouChouJiangBi, true);
    }
    #endregion

    #region 1: start time 
    /// <summary>
    /// 活动开始时间
    /// </summary>
    public void ActiveEvent(Action onSet)
    {
        // The time service receives onSet and is asked to set the start time only once, so calling
        // this again is meant to leave the first start time in place.
        mTimeService.SetLastDateTimeOnlyOnece(HuoStartTimes, onSet);
    }

    public bool GetHuoDongIsStart()
    {
        return mTimeService.isHasLastDateTimeKey(HuoStartTimes);
    }

    /// <summary>
    /// The day distance is returned as FaLaoHuHang-encoded text rather than a plain int.
    /// </summary>
    public string GetStartDays()
    {
        return FaLaoHuHang.JiaFaLao(mTimeService.DistanceDayLastTime(HuoStartTimes));
    }

    public DateTime GetActiveTime()
    {
        return mTimeService.GetLastDateTime(HuoStartTimes);
    }

    /// <summary>
    /// 删除开始时间
    /// </summary>
    public void DeleteSelfStartTime()
    {
        mTimeService.DeletLastTimeKEY(HuoStartTimes, true);
    }
    #endregion    

    #region 获取抽取道具的商城库存
    /// <summary>
    /// 获取抽取道具的商城库存
    /// </summary>
    /// <returns></returns>
    public int GetInventory(string KeyInventory)
    {
        int inventory = 0;
        // The item key is appended directly to the prefix, so KeyInventory "12" is stored under
        // "K_HW_I_512".
        string keyStr = Key_HuoWen_Inventory + KeyInventory;
        if (SunnyPlayerPrefs.HasKey(keyStr))
        {
            // int.Parse throws if the decoded text is not an integer; an absent key returns 0
            // instead.
            inventory = int.Parse(SecretKeyFactory.AESDeCode(SunnyPlayerPrefs.GetString(keyStr)));
        }
        return inventory;
    }
    /// <summary>
    /// 设置抽取道具的商城库存
    /// </summary>
    /// <param name="inventory"></param>
    public void SetInventory(string KeyInventory, int inventory)
    {
        // Written as AES-encoded decimal text so GetInventory can parse it back.
        string v = SecretKeyFactory.AESEnCode(inventory.ToString());
        SunnyPlayerPrefs.SetString(Key_HuoWen_Inventory + KeyInventory, v, true);
    }
    /// <summary>
    /// 删除道具库存
    /// </summary>
    /// <param name="KeyInventory"></param>
    public void DeleteInventory(string KeyInventory)
    {
        SunnyPlayerPrefs.DeleteKey(Key_HuoWen_Inventory + KeyInventory, true);
    }
    #endregion  

    #region 抽取次数
    /// <summary>
    /// Returns 0 when the key is absent, so deleting the count is equivalent to resetting it to
    /// zero.
    /// </summary>
    public int GetChouCount()
    {
        if (!SunnyPlayerPrefs.HasKey(key_ChouCount))
        {
            return 0;
        }
        return SunnyPlayerPrefs.GetInt(key_ChouCount);
    }
    public void SetChouCount(int count)
    {
        SunnyPlayerPrefs.SetInt(key_ChouCount, count, true);
    }
    public void DeleteChouCount()
    {
        SunnyPlayerPrefs.DeleteKey(key_ChouCount, true);
    }
    #endregion

    #region 是否抽取完成
    /// <summary>
    /// Returns false when the key is absent, which is how DeleteChouFinish makes the draw count as
    /// unfinished again.
    /// </summary>
    public bool IsChouFinish()
    {
        if (!SunnyPlayerPrefs.HasKey(Key_HuoWen_ChouFinish))
        {
            return false;
        }
        return SunnyPlayerPrefs.GetBool(Key_HuoWen_ChouFinish);
    }
    /// <summary>
    /// 设置抽取是否完成
    /// </summary>
    /// <param name="value"></param>
    public void SetChouFinish(bool value)
    {
        SunnyPlayerPrefs.SetBool(Key_HuoWen_ChouFinish, value, true);
    }
    public void DeleteChouFinish()
    {
        SunnyPlayerPrefs.DeleteKey(Key_HuoWen_ChouFinish, true);
    }
    #endregion

    #region 道具购买次数
    /// <summary>
    /// 获取商品限购的次数, 也是抽取的次数
    /// </summary>
    /// <returns></returns>
    public int GetBuySaleTimes(int SaleId)
    {
        // The sale id is appended as decimal text, so SaleId 3 is stored under "K_HW_GSR_53".
        string key = key_BuySaleTimes + SaleId;
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return 0;
        }
        return GanSiNiGeSB.DecrypToInt(SunnyPlayerPrefs.GetString(key));
    }
    /// <summary>
    /// 设置购买的进去的限购次数
    /// </summary>
    /// <param name="times"></param>
    public void SetBuySaleTimes(int SaleId, int times)
    {
        // Stored as GanSiNiGeSB-encrypted text; GetBuySaleTimes reads it back with DecrypToInt.
        SunnyPlayerPrefs.SetString(key_BuySaleTimes + SaleId, GanSiNiGeSB.Encryp(times), true); 
    }
    /// <summary>
    /// 删除购买次数
    /// </summary>
    public void DeleteBuySaleTimes(int SaleId)
    {
        SunnyPlayerPrefs.DeleteKey(key_BuySaleTimes + SaleId, true);
    }
    #endregion

    #region 道具限时售卖是否已买
    /// <summary>
    /// 获取道具限时出售的商品是否已购买
    /// </summary>
    /// <returns></returns>
    public bool GetSaleIsBuy(int SaleId)
    {
        // The same key string is also used by the time methods in the next region.
        string key = Key_SaleIsBuy + SaleId;
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return false;
        }
        return SunnyPlayerPrefs.GetBool(key);
    }
    /// <summary>
    /// 道具限时出售商品是否购买
    /// </summary>
    /// <param name="isBuy"></param>
    public void SetSaleIsBuy(int SaleId, bool isBuy)
    {
        SunnyPlayerPrefs.SetBool(Key_SaleIsBuy + SaleId, isBuy, true);
    }
    #endregion

    #region 道具限时售卖的时间判定
    /// <summary>
    /// Uses the key that also stores the purchased flag, Key_SaleIsBuy plus the sale id, as the
    /// time service's date-time key.
    /// </summary>
    public bool GetBuySaleIsAfterLastDay(int SaleId)
    {
        string key = Key_SaleIsBuy+SaleId;
        return mTimeService.IsAfterLastTime(key);
    }
    public void SetBuySaleLastDay(int SaleId)
    {  
        string key = Key_SaleIsBuy + SaleId;          
        mTimeService.SetLastDateTime(key, true);
    }
    /// <summary>
    /// Deletes the prefs entry and the time-service record under that same key, which also clears
    /// the purchased flag read by GetSaleIsBuy.
    /// </summary>
    public void DeleteBuySaleLastDay(int SaleId)
    {
        SunnyPlayerPrefs.DeleteKey(Key_SaleIsBuy + SaleId, true);
        mTimeService.DeletLastTimeKEY(Key_SaleIsBuy + SaleId, true);
    }

    #endregion

    #region TimeLimiteSale 

    /// <summary>
    /// 限时售卖是否有开始倒计时
    /// </summary>
    /// <returns></returns>
    public bool TimeLimitSaleIsStartDaoJiShi()
    {
        // Only checks that the prefs key exists; the stored value and the day count are not
        // examined.
        return SunnyPlayerPrefs.HasKey(Key_TimeLimitSaleStartTime);
    }
    /// <summary>
    /// 限时售卖开始到现在的天数
    /// </summary>
    /// <returns></returns>
    public int TimeLimitSaleDistanceDayLastTime()
    {
        return mTimeService.DistanceDayLastTime(Key_TimeLimitSaleStartTime);
    }

    /// <summary>
    /// 限时售卖开始时间设置
    /// </summary>
    public void SetTimeLimitSaleLastDayTime()
    {
        mTimeService.SetLastDateTime(Key_TimeLimitSaleStartTime, true);
    }
   

    /// <summary>
    /// 限时售卖未卖完的倒计时时间戳
    /// </summary>
    public long GetTimeLimitSaleEndTimeTick()
    {
        // Returns 0 when no countdown has started, so callers can treat 0 as no deadline.
        if (!TimeLimitSaleIsStartDaoJiShi()) { return 0; }
        return SunnyPlayerPrefs.GetLong(Key_TimeLimitSaleStartTime);
    }
    /// <summary>
    /// 限时售卖限未卖完的倒计时时间戳
    /// </summary>
    /// <param name="ticks"></param>
    public void SetTimeLimitSaleEndTimeTick(long ticks)
    {
        // The tick value shares Key_TimeLimitSaleStartTime with the start-time date-time used by
        // TimeLimitSaleDistanceDayLastTime.
        SunnyPlayerPrefs.SetLong(Key_TimeLimitSaleStartTime, ticks, true);        
    }
    /// <summary>
    /// 删除道具限时售卖
    /// </summary>
    public void DeleteTimeLimitSaleEndTimeTick()
    {
        // Removes both the long in prefs and the time-service record under the shared key, so both
        // the countdown and the day count are cleared.
        SunnyPlayerPrefs.DeleteKey(Key_TimeLimitSaleStartTime, true);
        mTimeService.DeletLastTimeKEY(Key_TimeLimitSaleStartTime, true);
    }

    #endregion  

    #region 道具兑换

    /// <summary>
    /// 获取兑换道具次数
    /// </summary>
    /// <returns></returns>
    public int GetDuiHuanTimes(int ConfigID)
    {
        // The config id is appended to a prefix that ends in an underscore, so ConfigID 7 is
        // stored under "K_HW_DHT_3_7".
        string key = Key_DuiHuanTimes + ConfigID;
        if (SunnyPlayerPrefs.HasKey(key))
        {
            return SunnyPlayerPrefs.GetInt(key);
        }
        return 0;
    }
    /// <summary>
    /// 设置兑换道具的次数
    /// </summary>
    public void SetDuiHuanTimes(int ConfigID, int times)
    {
        SunnyPlayerPrefs.SetInt(Key_DuiHuanTimes + ConfigID, times, true);
    }
    /// <summary>
    /// 删除兑换次数
    /// </summary>
    public void DeleteDuiHuanTimes(int ConfigID)
    {
        SunnyPlayerPrefs.DeleteKey(Key_DuiHuanTimes + ConfigID, true);
    }

    #endregion

    #region Touzi 投资

    /// <summary>
    /// 投资是否在倒计时
    /// </summary>
    /// <returns></returns>
    public bool IsStartTouZiDaoJiShi()
    {
        // A stored end time, of any value, counts as a running countdown until DeleteTouZiEndTime
        // removes the key.
        return SunnyPlayerPrefs.HasKey(Key_TouZiEndTime);
    }
    /// <summary>
    /// 投资倒计时 结束时间时间戳
    /// </summary>
    /// <returns></returns>
    public long GetTouZiEndTime()
    {
        if (SunnyPlayerPrefs.HasKey(Key_TouZiEndTime))
        {
            return SunnyPlayerPrefs.GetLong(Key_TouZiEndTime);
        }
        return 0;
    }
    /// <summary>
    /// Callers pass the end moment as ticks; GetTouZiEndTime returns the same long and 0 when
    /// unset.
    /// </summary>
    public void SetTouZiEndTime(long ticks)
    {
        SunnyPlayerPrefs.SetLong(Key_TouZiEndTime, ticks, true);
    }
    public void DeleteTouZiEndTime()
    {
        SunnyPlayerPrefs.DeleteKey(Key_TouZiEndTime, true);
    }

    #endregion   

    #region YiLingQuTouZi

    /// <summary>
    /// 是否已领取投资
    /// </summary>
    /// <returns></returns>
    public bool GetYiLingQuTouZi()
    {
        // The HasKey check short-circuits, so an absent key reads as false without calling
        // GetBool.
        return SunnyPlayerPrefs.HasKey(Key_IsBuyTouZi) && SunnyPlayerPrefs.GetBool(Key_IsBuyTouZi);

    }
    /// <summary>
    /// 设置领取投资
    /// </summary>
    public void SetYiLingQuTouZi(bool yiLingQu)
    {
        SunnyPlayerPrefs.SetBool(Key_IsBuyTouZi, yiLingQu, true);
    }
    public void DeleteYiLingQuTouZi()
    {
        SunnyPlayerPrefs.DeleteKey(Key_IsBuyTouZi, true);
    }
    #endregion

    #region IsBuyCunQianGuan 是否购买了存钱罐

    /// <summary>
    /// 获取是否购买存钱罐礼包
    /// </summary>
    /// <returns></returns>
    public bool GetIsBuyCunQianGuan()
    {
        return SunnyPlayerPrefs.HasKey(Key_IsBuyCunQianGuan) && SunnyPlayerPrefs.GetBool(Key_IsBuyCunQianGuan);
    }
    public void SetIsBuyCunQianGuan(bool isBuy)
    {
        SunnyPlayerPrefs.SetBool(Key_IsBuyCunQianGuan, isBuy, true);
    }

    public void DeleteIsBuyCunQianGuan()
    {
        SunnyPlayerPrefs.DeleteKey(Key_IsBuyCunQianGuan, true);
    }

    #endregion

    #region CunQianCount 存钱罐累计金额

    /// <summary>
    /// 获取存钱罐礼包累计金额
    /// </summary>
    /// <returns></returns>
    public int GetCunQianCount()
    {
        // On first read, the starting amount 4500 is stored before being returned, so later reads
        // and the Set method work from a present key.
        if (!SunnyPlayerPrefs.HasKey(Key_CunQianCount))
        {
            SetCunQianCount(4500 );
        }
        return SunnyPlayerPrefs.GetInt(Key_CunQianCount);
    }
    public void SetCunQianCount(int count)
    {
        SunnyPlayerPrefs.SetInt(Key_CunQianCount, count, true);
    }
    public void DeleteCunQianCount()
    {
        SunnyPlayerPrefs.DeleteKey(Key_CunQianCount, true);
    }

    #endregion

    #region IsBuyLuckGift 是否购买幸运礼包

    /// <summary>
    /// 幸运礼包是否买了
    /// </summary>
    /// <returns></returns>
    public bool IsBuyLuckGift()
    {
        return SunnyPlayerPrefs.HasKey(Key_IsBuyLuckGift) && SunnyPlayerPrefs.GetBool(Key_IsBuyLuckGift);
    }

    /// <summary>
    /// 设置购买幸运礼包状态
    /// </summary>
    public void SetIsBuyLuckGift(bool isBuy)
    {
        SunnyPlayerPrefs.SetBool(Key_IsBuyLuckGift, isBuy, true);
    }
    public void DeleteIsBuyLuckGift()
    {
        SunnyPlayerPrefs.DeleteKey(Key_IsBuyLuckGift, true);
    }

    #endregion

    #region 获得的道具id 集合
    /// <summary>
    /// 抽到的道具id 集合
    /// </summary>
    /// <returns></returns>
    public string GetCurChouItemKeyInventoryList()
    {

        // Returns the raw stored string with no parsing; an empty string means nothing is
        // recorded.
        if (SunnyPlayerPrefs.HasKey(Key_ItemList))
        {
            return SunnyPlayerPrefs.GetString(Key_ItemList);
        }
        return "";
    }
    /// <summary>
    /// 抽到的道具id 集合
    /// </summary>
    /// <returns></returns>
    public void SetCurChouItemKeyInventoryList(string value)
    {
        SunnyPlayerPrefs.SetString(Key_ItemList, value, true);
    }
    public void DeleteCurChouItemKeyInventoryList()
    {
        SunnyPlayerPrefs.DeleteKey(Key_ItemList, true);
    }
    #endregion

    #region 每日抽奖增加的次数

    /// <summary>
    /// 设置每日抽奖的次数
    /// </summary>
    /// <param name="Cisu"></param>
    public void SetCJJDT(int Cisu)
    {
        SunnyPlayerPrefs.SetInt(Key_JoinTimes, Cisu, true);
        // Each change to the daily count is followed by a SaveUserData call through JinxHttpClien,
        // so it is also triggered by the reset in GetCJJDT.
        JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
    }

    /// <summary>
    /// 获店每日抽奖的次数
    /// </summary>
    /// <returns></returns>
    public int GetCJJDT()
    {
        // When the time service reports that the stored time has passed, the count is reset to 0
        // and a new date-time is stored, so the next call returns the saved count until that
        // date-time passes again.
        if (mTimeService.IsAfterLastTime(Key_JoinTimes))
        {
            SetCJJDT(0);
            mTimeService.SetLastDateTime(Key_JoinTimes, true);
            return 0;
        }

        return SunnyPlayerPrefs.GetInt(Key_JoinTimes);
    }

    /// <summary>
    /// 删除每日抽奖增加的次数
    /// </summary>
    public void DeleteCJJDT()
    {
        // Both the date-time and the count are removed; with no date-time, GetCJJDT relies on how
        // IsAfterLastTime treats a missing key.
        mTimeService.DeletLastTimeKEY(Key_JoinTimes, true);
        SunnyPlayerPrefs.DeleteKey(Key_JoinTimes, true);
    }

    #endregion

    #region 通过看广告增加的奖品屋的次数

    /// <summary>
    /// 获取看广告增加的奖品屋的次数
    /// </summary>
    /// <returns></returns>
    public int GetWatchADAddCJJoinTimes()
    {
        // Same reset pattern as GetCJJDT, but SetWatchADAddCJJoinTimes makes no SaveUserData call,
        // so this reset is only written locally.
        if (mTimeService.IsAfterLastTime(Key_ADAddJoinTimes))
        {
            SetWatchADAddCJJoinTimes(0);
            mTimeService.SetLastDateTime(Key_ADAddJoinTimes, true);
            return 0;
        }

        return SunnyPlayerPrefs.GetInt(Key_ADAddJoinTimes);
    }

    /// <summary>
    /// 设置看广告增加的抽奖次数
    /// </summary>
    /// <returns></returns>
    public void SetWatchADAddCJJoinTimes(int times)
    {
        SunnyPlayerPrefs.SetInt(Key_ADAddJoinTimes, times, true);
    }

    /// <summary>
    /// 删除看广告增加的次数
    /// </summary>
    public void DeleteWatchADAddCJJoinTimes()
    {
        mTimeService.DeletLastTimeKEY(Key_ADAddJoinTimes, true);
        SunnyPlayerPrefs.DeleteKey(Key_ADAddJoinTimes, true);
    }

    #endregion

    #region 每天第一次进入抽奖界面需要等待广告结束才能开始使用

    public bool GetIsFinishAdWindow()
    {
        // While haveAdWindow is false the stored flag is not consulted and true is returned.
        if(!haveAdWindow)
        {
            return true;
        }

        // When the flag is consulted, a missing key counts as not finished.
        if(!SunnyPlayerPrefs.HasKey(Key_AdWindow))
        {
            return false;
        }

        return SunnyPlayerPrefs.GetBool(Key_AdWindow);
    }

    public void SetIsFinishAdWindow(bool isFinish)
    {
        SunnyPlayerPrefs.SetBool(Key_AdWindow, isFinish, true);
    } 

    public void DeleteIsFinishAdWindow()
    {
        SunnyPlayerPrefs.DeleteKey(Key_AdWindow, true);       
    }

    #endregion

    #region 每日是否试穿奖品屋服装

    public bool GetIsTryClothToday()
    {
        // With no stored date-time there is no record of trying, so the result is false.
        if(!mTimeService.isHasLastDateTimeKey(Key_isTry_HuoWenColth))
        {
            return false;
        }
        // Once the time service reports that the stored time has passed, the earlier try no longer
        // counts and false is returned.
        if (mTimeService.IsAfterLastTime(Key_isTry_HuoWenColth))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only a date-time is stored, with no bool, so GetIsTryClothToday judges the result purely
    /// from that time.
    /// </summary>
    public void SetIsTryClothToday()
    {
        mTimeService.SetLastDateTime(Key_isTry_HuoWenColth, true);
    }

    public void DeleteTryClothToday()
    {
        mTimeService.DeletLastTimeKEY(Key_isTry_HuoWenColth, true);
    }
    #endregion
}
