/*
 * Runs one limited-time event for the game. It decides whether the event is unlocked, started, in
 * its battle phase or fully over, and it exposes the sale, exchange, piggy-bank, investment and
 * draw-count state that other screens read and write. Nearly every getter and setter passes
 * through to the HuoWen_DataService singleton, which persists state, or to HuoWen_ConfigService,
 * which holds static data. Because IsActiveEvent can start the event and IsUnlock reports
 * analytics, many read-only-looking calls (GetBattleEndTime, IsRealEnd, HaveRedPoint) have side
 * effects. The constructor fills the try-on equipment and model data before any getter reads them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HuoWen_Manager : IHuoDongService, IHuoDongHomeRuKou, ILimitTimesBattleRuKouService, IHuoDongBattleRuKouService, IHuoDongRewardService, IWenHaoXiangZiInGameConfig, IHuoDongInGameConfig
{
    private const bool IsOpenDebug = false;


    /// <summary>
    /// Used both as the travel count that unlocks the event (IsUnlock, tip texts) and as the number
    /// of days added after battle end in IsRealEnd.
    /// </summary>
    private const int unlockTravel = 4;

    /// <summary>
    /// Both init calls must run here, because GetTryEquip*, GetTryHair, GetTryWeapon and
    /// GetJinxBlaBlaBlaModelInfo read the fields they set without any null check.
    /// </summary>
    public HuoWen_Manager()
    {
        InitInGameTry();
        InitBlaBlaEquipInfo();
    }

    /// <summary>
    /// Re-queried on every access, so each time comparison below uses the server time at the moment
    /// of the call rather than a cached value.
    /// </summary>
    private string mCurSvTime
    {
        get
        {
            return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
        }
    }

    private HuoWen_DataService mDataService
    {
        get
        {
            return BrireRel.SingleTon<HuoWen_DataService>.ShareSingleTon;
        }
    }

    private HuoWen_ConfigService mConfigService
    {
        get
        {
            return BrireRel.SingleTon<HuoWen_ConfigService>.ShareSingleTon;
        }
    }

    public void UpdateHuoDongConfig(HuoDongConfig.Config config)
    {
    }

    public string GetEventName()
    {
        return mConfigService.GetEventName();
    }

    public void SetDataToLastData()
    {
    }

    public DateTime StartActiveTime()
    {
        return mConfigService.GetStartTime();
    }

    public DateTime EndActiveTime()
    {
        return mConfigService.GetCloseTime();
    }
    /// <summary>
    /// Stopped once the configured close time is at or before the current server time, so at
    /// exactly the close tick the event counts as stopped.
    /// </summary>
    public bool IsStopActiveEvent()
    {
        return EndActiveTime().Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }
    /// <summary>
    /// Not started while the configured start time is strictly after now, so at exactly the start
    /// tick the event counts as started.
    /// </summary>
    public bool IsNotStartActiveEvent()
    {
        return StartActiveTime().Ticks > FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }
    public bool CanActiveEvent()
    {
        return !IsNotStartActiveEvent() && !IsStopActiveEvent();
    }
    public void ActiveEvent()
    {
        mDataService.ActiveEvent(FlurryStatisticsGame.HuoWen_Start);
    }
    /// <summary>
    /// Has a side effect: while the player is unlocked and now is inside the configured window,
    /// every call runs ActiveEvent again. The returned flag comes from the data service, so it can
    /// stay true after the window closes.
    /// </summary>
    public bool IsActiveEvent()
    {
        if (IsUnlock() && CanActiveEvent())
        {
            ActiveEvent();
        }
        return mDataService.GetHuoDongIsStart();
    }
    public DateTime GetActiveTime()
    {
        return mDataService.GetActiveTime();
    }
    /// <summary>
    /// Returns the start of the double period as an encoded string: the personal activation time
    /// plus the configured number of days. IsInChongCiQi and GetStartChongCiLessDays decode it
    /// again with JieFaLaoChang.
    /// </summary>
    public string ChongCiStartTime()
    {
        DateTime chairTime = GetActiveTime();
        chairTime = chairTime.AddDays(mConfigService.GetHuoChiDoubleAfterStartTime());
        return FaLaoHuHang.JiaFaLao(chairTime.Ticks);
    }
    //玩法结束
    public bool IsEndBattle()
    {
        // GetBattleEndTime returns the current time when the event is not active, so this
        // comparison (now <= now) reports the battle as ended in that case.
        return GetBattleEndTime().Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }
    //终极结束
    public bool IsRealEnd()
    {
        // Short-circuits to ended only when the window is closed and the player never activated. A
        // player who activated earlier falls through to the date calculation even after close.
        if (!CanActiveEvent() && !IsActiveEvent())
        {
            return true;
        }
        // Final end is the later of battle end + 4 days and the configured close time. For
        // example, a battle ending on day 10 gives day 14, and a close on day 20 moves it to day
        // 20.
        var endTimeUltimate = GetBattleEndTime().AddDays(unlockTravel);
        if (endTimeUltimate.Ticks < EndActiveTime().Ticks)
        {
            endTimeUltimate = EndActiveTime();
        }
        return endTimeUltimate.Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }


    #region 促销逻辑

    public Dictionary<string, int> PoolItemRules()
    {
        return new Dictionary<string, int>();
    }
    #endregion


    public HuoDongXiongType GetHuoDongXiongType()
    {
        return HuoDongXiongType.Wynne;
    }

    #region 打印信息
    public static void Log(object message, UnityEngine.Object context = null)
    {
    }

    public static void LogError(object message, UnityEngine.Object context = null)
    {
    }
    #endregion

    public string NaChouJiangBi()
    {
        return mDataService.NaChouJiangBi();
    }

    public void GaoChouJiangBi(string GaoDianHuo, string ClassName, string FunName)
    {
        mDataService.GaoChouJiangBi(GaoDianHuo, ClassName, FunName);
    }

    public void ClearHuoWenBi(string ClassName, string FunName)
    {
        mDataService.ClearHuoWenBi();
        JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
    }
    public string GetHuoWenCost()
    {
        return mConfigService.GetHuoWenCost();
    }

    /// <summary>
    /// Per-key cache in front of the data service. Get_Inventory fills it on the first read, and
    /// Set_Inventory writes the data service first and then the cache, so later reads skip storage.
    /// </summary>
    private Dictionary<string, int> dic_Inventory = new Dictionary<string, int>();
    /// <summary>
    /// 促销用，取出抽奖奖励数量
    /// </summary>
    /// <param name="KeyInventory">促销用奖励编号,HuoWenReward_DataContainer.EnCN_Index_Item类型</param>
    /// <returns></returns>
    public int Get_Inventory(string KeyInventory)
    {
        int BuDuan;
        if (!dic_Inventory.TryGetValue(KeyInventory, out BuDuan))
        {
            BuDuan = mDataService.GetInventory(KeyInventory);
            dic_Inventory.Add(KeyInventory, BuDuan);
        }

        return BuDuan;
    }
    /// <summary>
    /// 促销用，添加或增加某促销用，抽奖奖励数量
    /// </summary>
    /// <param name="KeyInventory">促销用奖励编号,HuoWenReward_DataContainer.EnCN_Index_Item类型</param>
    /// <param name="setCount"></param>
    public void Set_Inventory(string KeyInventory, int setCount)
    {
        mDataService.SetInventory(KeyInventory, setCount);
        if (!dic_Inventory.ContainsKey(KeyInventory))
        {
            dic_Inventory.Add(KeyInventory, setCount);
        }
        else
        {
            dic_Inventory[KeyInventory] = setCount;
        }
    }

    /// <summary>
    /// 记录除了奖励以外，任何抽奖都会+1的次数
    /// </summary>
    /// <param name="addCount"></param>
    public void AddChouCount(int addCount)
    {
        // Read-modify-write of the stored total. For example, a stored 7 plus addCount 3 persists
        // 10. A negative addCount lowers the total, because no range check is applied.
        var count = GetChouCount() + addCount;
        mDataService.SetChouCount(count);

        Log($"记录抽奖次数:{addCount} 当前抽奖次数为:{count}");
    }

    public int GetChouCount()
    {
        return mDataService.GetChouCount();
    }

    public bool IsChouFinish()
    {
        return mDataService.IsChouFinish();
    }
    public void SetChouFinish(bool value)
    {
        mDataService.SetChouFinish(value);
    }


    public int UnlockTravel()
    {
        return unlockTravel;
    }

    /// <summary>
    /// Unlocked once the highest normal travel reached is at least 4. The analytics call fires on
    /// every unlocked check, and that includes the indirect checks made through IsActiveEvent.
    /// </summary>
    public bool IsUnlock()
    {
        bool res = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL") >= unlockTravel;
        if (res)
        {
            FlurryStatisticsGame.HuoWen_Unlock();
        }
        return res;
    }

    public string UnlockHuowenTypeLocText()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
    }



    private AdvertisingCollectionServiceImpl advertisingCollectionService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService();
        }
    }

    DailyADType dailyADType = DailyADType.HuoWenCoin;
    public int GetWatchADGetItemTime()
    {
        return advertisingCollectionService.GetWatchADGetItemTimesByDailyADType(dailyADType);
    }

    public void AD_ReduceGetTime()
    {
        advertisingCollectionService.ReduceWatchADGetItemTimesByDailyADType(dailyADType);
    }

    /// <summary>
    /// Shows the red point only when ad views remain today and the player can still earn coins by
    /// ad, which means activated, not past the final end, and draws not finished.
    /// </summary>
    public bool HaveRedPoint()
    {
        return GetWatchADGetItemTime() > 0 && CanWatchAdGetHuoWenCoin();
    }


    #region 促销
    public int GetBuySaleTimes(int SaleId)
    {
        return mDataService.GetBuySaleTimes(SaleId);
    }

    public void AddBuySaleTimes(int SaleId)
    {
        // Increments the stored purchase count for this sale id by one, starting from whatever the
        // data service returns for an unseen id.
        mDataService.SetBuySaleTimes(SaleId, GetBuySaleTimes(SaleId) + 1);
    }
    /// <summary>
    /// Daily reset happens lazily on read. If the sale was bought and the data service reports the
    /// last purchase day as past, the flag is cleared in storage and false is returned, so the sale
    /// becomes buyable again the next day.
    /// </summary>
    public bool GetTodayIsBuyDailySale(int SaleId)
    {
        bool isBuy = GetSaleIsBuy(SaleId);
        if (isBuy)
        {
            if (mDataService.GetBuySaleIsAfterLastDay(SaleId))
            {
                mDataService.SetSaleIsBuy(SaleId, false);
                isBuy = false;
            }
        }
        return isBuy;
    }
    /// <summary>
    /// Sets the bought flag and stamps the purchase day together, so the next
    /// GetTodayIsBuyDailySale call can decide when to reset it.
    /// </summary>
    public void SetTodayIsBuyDailySale(int SaleId)
    {
        SetSaleIsBuy(SaleId);
        mDataService.SetBuySaleLastDay(SaleId);
    }

    public bool GetSaleIsBuy(int SaleId)
    {
        return mDataService.GetSaleIsBuy(SaleId);
    }
    public void SetSaleIsBuy(int SaleId)
    {
        mDataService.SetSaleIsBuy(SaleId, true);
    }


    /// <summary>
    /// Returns false with endTime set to now when the event window is closed or every limit sale is
    /// bought. Otherwise it (re)starts a 12-hour countdown when none is running or when the last
    /// one started 3 or more days ago, and then returns the stored end tick.
    /// </summary>
    public bool TryGetTimeLimitSaleEndTime(out DateTime endTime)
    {
        var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (!CanActiveEvent())
        {
            endTime = curTime;
            return false;
        }

        if (AllLimitSaleIsBuy())
        {
            endTime = curTime;
            return false;
        }

        if (!mDataService.TimeLimitSaleIsStartDaoJiShi() || mDataService.TimeLimitSaleDistanceDayLastTime() >= 3)
        {
            // No new countdown is written after the final end. The previously stored end tick is
            // still returned with true.
            if (!IsRealEnd())
            {
                // For example, a call at 08:00 stores an end of 20:00 on the same day and records
                // today as the countdown's start day.
                mDataService.SetTimeLimitSaleEndTimeTick(curTime.AddHours(12).Ticks);
                mDataService.SetTimeLimitSaleLastDayTime();
            }
        }

        endTime = new DateTime(mDataService.GetTimeLimitSaleEndTimeTick());

        return true;
    }

    /// <summary>
    /// Returns the day count as an encoded string. When the event never started it encodes 0, so
    /// callers such as GetIsTryClothToday decode a zero.
    /// </summary>
    public string GetCurPassDayFromSelfStartHuoDong()
    {
        if (mDataService.GetHuoDongIsStart())
        {
            return mDataService.GetStartDays();
        }
        return FaLaoHuHang.JiaFaLao(0);
    }

    /// <summary>
    /// With an empty limit-sale list this returns true, which makes TryGetTimeLimitSaleEndTime
    /// report no active sale.
    /// </summary>
    public bool AllLimitSaleIsBuy()
    {
        foreach (var item in mConfigService.HuoWenLimitSaleDatas)
        {
            if (!mDataService.GetSaleIsBuy(item.SaleID))
            {
                return false;
            }
        }
        return true;
    }

    public string GetGoodsInfoId()
    {
        return HuoBiGoodsInfo.goodListID;
    }

    #endregion


    #region 兑换
    /// <summary>
    /// Calls IsActiveEvent, which may activate the event, and then IsRealEnd, which calls it again,
    /// so one check can run ActiveEvent twice.
    /// </summary>
    public bool CanWatchAdGetHuoWenCoin()
    {
        return IsActiveEvent() && !IsRealEnd() && !IsChouFinish();
    }

    public int GetDuiHuanTimes(int ConfigID)
    {
        return mDataService.GetDuiHuanTimes(ConfigID);
    }

    public void AddDuiHuanTimes(int ConfigID, int add)
    {
        // Adds to the stored exchange count for this config id. add is not range-checked, so any
        // int is accepted.
        mDataService.SetDuiHuanTimes(ConfigID, GetDuiHuanTimes(ConfigID) + add);
    }
    #endregion



    #region 存钱罐

    public bool GetIsBuyCunQianGuan()
    {
        return mDataService.GetIsBuyCunQianGuan();
    }
    public void SetIsBuyCunQianGuan(bool isBuy)
    {
        mDataService.SetIsBuyCunQianGuan(isBuy);
    }
    public int GetCunQianCount()
    {
        return mDataService.GetCunQianCount();
    }
    public void SetCunQianCount(int count)
    {
        mDataService.SetCunQianCount(count);
    }
    #endregion


    #region 棕色

    /// <summary>
    /// Investment is available only while its 24-hour countdown is running and the reward has not
    /// been claimed. Before StartTouZiDaoJiShi runs, the end time equals now, so this is false.
    /// </summary>
    public bool CanTouZi()
    {
        return GetTouZiEndTime().Ticks > FaLaoHuHang.JieFaLaoChang(mCurSvTime) && !GetYiLingQuTouZi();
    }

    /// <summary>
    /// 购买促销时使用
    /// 获取投资剩余时间
    /// </summary>
    public DateTime GetTouZiEndTime()
    {
        var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (mDataService.IsStartTouZiDaoJiShi())
        {
            return new DateTime(mDataService.GetTouZiEndTime());
        }
        return curTime;
    }

    /// <summary>
    /// The guard keeps the first end time, so repeated calls do not extend the 24-hour window. For
    /// example, a start at 10:00 ends at 10:00 the next day.
    /// </summary>
    public void StartTouZiDaoJiShi()
    {
        if (!mDataService.IsStartTouZiDaoJiShi())
        {
            var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            mDataService.SetTouZiEndTime(curTime.AddHours(24).Ticks);
        }
    }


    public BrownTouZiConfig GetTouZiConfig()
    {
        return mConfigService.TouZiConfig;
    }

    public bool GetYiLingQuTouZi()
    {
        return mDataService.GetYiLingQuTouZi();
    }

    public void SetYiLingQuTouZi()
    {
        mDataService.SetYiLingQuTouZi(true);
    }

    public string GetXingYLBMaoTai()
    {
        return mConfigService.GetXingYLBMaoTai();
    }
    public int GetXingYLBSPCount()
    {
        return mConfigService.GetXingYLBSPCount();
    }
    #endregion

    #region 惊喜礼包


    public bool IsBuyLuckGift()
    {
        return mDataService.IsBuyLuckGift();
    }
    public void SetIsBuyLuckGift()
    {
        mDataService.SetIsBuyLuckGift(true);
    }


    #endregion



    private JinxBlaBlaBla.ModelInfo blaBlaEquip;

    public JinxBlaBlaBla.ModelInfo GetJinxBlaBlaBlaModelInfo()
    {
        return blaBlaEquip;
    }


    /// <summary>
    /// Looked up by the "SinCoin" key on every access, and GetGoodsInfoId and IsHuoDongReward
    /// compare reward types against its goodListID.
    /// </summary>
    GoodsInfo HuoBiGoodsInfo
    {
        get
        {
            return BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo("SinCoin");
        }
    }

    public GoodsInfo GetHuoBiGoodsInfo()
    {
        return HuoBiGoodsInfo;
    }

    public GoodsInfo GetChestGoodsInfo()
    {
        return null;
    }

    public int GetCheckPoinHuoDongBi(int currecTravelcount)
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenCurrentData(currecTravelcount).CheckpointHuowenBi;
    }

    /// <summary>
    /// JMC is the encoded coin amount. The raw string is credited unchanged, and the decoded
    /// integer drives the piggy-bank share and the analytics.
    /// </summary>
    public void AddHuoDongCoin(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
        int curCount = FaLaoHuHang.JieFaLaoZheng(JMC);

        GaoChouJiangBi(JMC, "HuoDongInGameConfig_HuoWen", "AddHuoDongCoin");

        int returnMultiple = FaLaoHuHang.JieFaLaoZheng(GetCunQianGuanConfig().CunQianReturnMultiple);
        // Piggy-bank share is curCount × multiple / 100 in float, rounded by Mathf.RoundToInt. For
        // example, 30 coins at 50 gives 15, and 25 coins at 50 gives 12.5, which rounds to 12
        // under round-half-to-even.
        int cunCount = Mathf.RoundToInt(curCount * (returnMultiple / 100f));
        GetCunQianGuanConfig().AddCunQianCount(FaLaoHuHang.JiaFaLao(cunCount));

        FlurryStatisticsGame.HuodongCoin_GetCoin(WoDeMingZi, GetGoodsInfoId(), curCount);
        FlurryStatisticsGame.HuoWen_GetCoin(WoDeMingZi, curCount);
    }

    public void AddHuoDongChest(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
    }

    /// <summary>
    /// After more than 3 days since the player's own start, this always reports the try-on as
    /// already done for today, so the stored daily flag is only consulted during the first days.
    /// </summary>
    public bool GetIsTryClothToday()
    {
        if (FaLaoHuHang.JieFaLaoZheng(GetCurPassDayFromSelfStartHuoDong()) > 3)
        {
            return true;
        }
        return mDataService.GetIsTryClothToday();
    }

    public void SetIsTryClothToday()
    {
        mDataService.SetIsTryClothToday();
    }

    InGameTryEquipment inGameTry;
    void InitInGameTry()
    {
        inGameTry = new InGameTryEquipment
            (
            "e65_0",
            "e65_1",
            "e65_2",
            "e65_3",
            "h102_4",
            356
            );
    }

    public string GetTryEquip0()
    {
        return inGameTry.e0;
    }

    public string GetTryEquip1()
    {
        return inGameTry.e1;
    }

    public string GetTryEquip2()
    {
        return inGameTry.e2;
    }

    public string GetTryEquip3()
    {
        return inGameTry.e3;
    }

    public string GetTryHair()
    {
        return inGameTry.h;
    }

    /// <summary>
    /// A negative configured weapon falls back to the default item's id from the other data
    /// service. The value set in InitInGameTry is not negative, so the fallback is not taken with
    /// current data.
    /// </summary>
    public int GetTryWeapon()
    {
        int w = inGameTry.w;
        if (w < 0)
        {
            w = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().UniqueIdInt;
        }
        return w;
    }

    public string GetBlaBlaDuiHuaName()
    {
        return BlaBlaDuiHuaName;
    }

    public string BlaBlaDuiHuaName
    {
        get
        {
            return "e65_name";
        }
    }


    void InitBlaBlaEquipInfo()
    {
        blaBlaEquip = new JinxBlaBlaBla.ModelInfo
            (
            "h102_4",
            "e65_0",
            "e65_1",
            "e65_2",
            "e65_3",
            "k000",
            "FD_zui00_6",
            "FD_eyesball0_3",
            "FD_eyesball0_3",
            "FD_yanying00_4",
            1
            );
    }

    public ElmeTiaXiaoBaiModule GetXiaoBaiModule()
    {
        return mConfigService.XiaoBiaModule;
    }

    /// <summary>
    /// Builds the draw key list once and persists it as a comma-joined string. Later calls,
    /// including after restarts, split the stored value instead of rebuilding it.
    /// </summary>
    public string[] GetCurChouItemKeyInventoryList()
    {
        var keyInventoryList = mDataService.GetCurChouItemKeyInventoryList();
        if (string.IsNullOrEmpty(keyInventoryList))
        {
            var builder = new System.Text.StringBuilder();
            foreach (KeyValuePair<int, HuoWenReward_DataContainer.HuoWenReward_Item> kvp in mConfigService.RewardData.dic_UIIndexReward4Normal)
            {
                HuoWenReward_DataContainer.HuoWenReward_Item itemInfo = kvp.Value;
                var goodsInfo = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(itemInfo.goodInfoId);
                // For goods that pass isYYHaoinfo, the key of the item found by the same UI index
                // is used when one exists. Otherwise the normal item's own keyInventory is kept.
                if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(goodsInfo)
                    && mConfigService.RewardData.TryGetItemByUIIndex(itemInfo.UIIndex, out var reward))
                {
                    builder.Append(reward.keyInventory + ",");
                }
                else
                {
                    builder.Append(itemInfo.keyInventory + ",");
                }
            }
            // Strips the trailing comma. This needs at least one entry in
            // dic_UIIndexReward4Normal, because with none Remove(-1, 1) throws
            // ArgumentOutOfRangeException.
            keyInventoryList = builder.Remove(builder.Length - 1, 1).ToString();
            mDataService.SetCurChouItemKeyInventoryList(keyInventoryList);
        }
        // The order of the returned keys follows the dictionary's enumeration order at the time
        // the list was first built.
        return keyInventoryList.Split(',');
    }

    public List<HuoWenDuiHuanConfig> GetDuiHuanConfig()
    {
        return mConfigService.GetDuiHuanConfig();
    }

    public List<HuoWen_SaleData> HuoWenSaleDatas
    {
        get
        {
            return mConfigService.HuoWenSaleDatas;
        }
    }

    public List<HuoWen_SaleData> HuoWenLimitSaleDatas
    {
        get
        {
            return mConfigService.HuoWenLimitSaleDatas;
        }
    }

    public List<HuoWen_SaleData> HuoWenDailySaleDatas
    {
        get
        {
            return mConfigService.HuoWenDailySaleDatas;
        }
    }

    public HuoWenReward_DataContainer RewardData
    {
        get
        {
            return mConfigService.RewardData;
        }
    }

    /// <summary>
    /// Wipes every persisted per-event key so a later run starts fresh. Per-id keys are found by
    /// walking the current config lists, so ids missing from the config at clear time are not
    /// deleted.
    /// </summary>
    public void ClearEvent()
    {
        mDataService.DeleteIsBuyCunQianGuan();
        mDataService.DeleteCunQianCount();

        mDataService.DeleteSelfStartTime();
        mDataService.ShanChouJiangBi();
        mDataService.DeleteChouCount();
        mDataService.DeleteChouFinish();
        mDataService.DeleteTimeLimitSaleEndTimeTick();
        mDataService.DeleteYiLingQuTouZi();
        mDataService.DeleteIsBuyLuckGift();
        mDataService.DeleteTouZiEndTime();
        mDataService.DeleteCurChouItemKeyInventoryList();

        // Sale, daily-sale and limit-sale ids each have their purchase count and last-day stamp
        // removed. An id listed in more than one list is simply deleted again.
        foreach (var item in mConfigService.HuoWenSaleDatas)
        {
            mDataService.DeleteBuySaleTimes(item.SaleID);
            mDataService.DeleteBuySaleLastDay(item.SaleID);
        }
        foreach (var item in mConfigService.HuoWenDailySaleDatas)
        {
            mDataService.DeleteBuySaleTimes(item.SaleID);
            mDataService.DeleteBuySaleLastDay(item.SaleID);
        }
        foreach (var item in mConfigService.HuoWenLimitSaleDatas)
        {
            mDataService.DeleteBuySaleTimes(item.SaleID);
            mDataService.DeleteBuySaleLastDay(item.SaleID);
        }

        for (int i = 0; i < mConfigService.RewardData.list_HuoWenReward.Count; i++)
        {
            mDataService.DeleteInventory(mConfigService.RewardData.list_HuoWenReward[i].keyInventory);
        }

        foreach (var item in mConfigService.GetDuiHuanConfig())
        {
            mDataService.DeleteDuiHuanTimes(item.ID);
        }


        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().DeleteIsOpenedHuoWen();
        mDataService.DeleteCJJDT();
        mDataService.DeleteWatchADAddCJJoinTimes();
        mDataService.DeleteTryClothToday();
        mDataService.DeleteIsFinishAdWindow();

        // The battle guide record is removed only when the global flag asks for the guide to be
        // restarted.
        if (ElmeTiaNeiHan.NeedRestartHuoDongBattleGuide)
        {
            ElmeTiaNeiHan.DeleteXiaoBaiSet(GetBattleXiaoBaiModule());
        }
    }

    public string StopActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }
    public string NotStartActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayEventOpenTime") + StartActiveTime().ToString();
    }



    public string GameRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("202406EventName");
    }

    /// <summary>
    /// Arabic text reverses the order of the level text, the travel number and the unlock word. The
    /// bracketed tags stay attached to their parts in both orders.
    /// </summary>
    public string UnlockTips()
    {
        var unlockLan = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        var unlockLevel = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
        if (!GameLanguageIP.isAR)
        {
            return string.Format("[00F4FFFF]{0}[FFE163FF]{1}[808080FF]  |  [FFFFFFFF]{2}", unlockLevel, unlockTravel, unlockLan);
        }
        return string.Format("{0}[808080FF]  |  [FFE163FF]{1} [00F4FFFF]{2}", unlockLan, unlockTravel, unlockLevel);
    }
    public string RealEndTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayDuiHuanEvent_TimeOut");
    }
    public string PrefabPath()
    {
        return "UI/EN_CN/EN/HuoWen_Market";
    }

    public DateTime GetRuKouEndTime()
    {
        return GetBattleEndTime();
    }
    /// <summary>
    /// Same ordering rule as UnlockTips but as plain text joined by single spaces, for example
    /// "&lt;level&gt; 4 &lt;unlock&gt;" for non-Arabic languages.
    /// </summary>
    public string RuKouButtonUnlockTips()
    {
        string res;
        var unlockLan = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        var unlockLevel = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
        if (GameLanguageIP.isAR)
        {
            res = unlockLan + " " + unlockTravel.ToString() + " " + unlockLevel;
        }
        else
        {
            res = unlockLevel + " " + unlockTravel.ToString() + " " + unlockLan;
        }
        return res;
    }
    public string EndBattleTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }
    /// <summary>
    /// Battle end is the personal activation time plus the configured battle-duration days. When
    /// the event is not active it returns now, and it calls IsActiveEvent, which can activate the
    /// event.
    /// </summary>
    public DateTime GetBattleEndTime()
    {
        var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (!IsActiveEvent())
        {
            return curTime;
        }
        return GetActiveTime().AddDays(mConfigService.GethuoBattleChiXuDays());
    }

    public bool IsHuoDongReward(string rewardType)
    {
        return GetGoodsInfoId().Equals(rewardType);
    }
    /// <summary>
    /// Only credits the count when rewardType equals the coin goods id. Any other reward type is
    /// silently ignored.
    /// </summary>
    public void AddHuoDongReward(string rewardType, string rewardCount, string LM, string FFM)
    {
        if (GetGoodsInfoId().Equals(rewardType))
        {
            GaoChouJiangBi(rewardCount, LM, FFM);
        }
    }

    public int GetCJCS()
    {
        return mDataService.GetCJJDT();
    }

    public int GetWatchADAddCJJoinTimes()
    {
        return mDataService.GetWatchADAddCJJoinTimes();
    }

    /// <summary>
    /// Days between the start of the double period and the battle end. For example, activation on
    /// day 0, doubling after 5 days and a 7-day battle give 2.0. The value is negative if doubling
    /// starts after the battle ends.
    /// </summary>
    public double GetStartChongCiLessDays()
    {
        return (GetBattleEndTime() - new DateTime(FaLaoHuHang.JieFaLaoChang(ChongCiStartTime()))).TotalDays;
    }

    /// <summary>
    /// Becomes true from the exact double-start tick onward and then stays true, because no upper
    /// bound is checked.
    /// </summary>
    public bool IsInChongCiQi()
    {
        return FaLaoHuHang.JieFaLaoChang(ChongCiStartTime()) <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
    }

    /// <summary>
    /// The daily join cap switches to the double-period value once IsInChongCiQi is true, so a
    /// count reached under the normal cap can become legal again.
    /// </summary>
    public int GetMaxCJCS()
    {
        if (IsInChongCiQi())
        {
            return BrireRel.SingleTon<HuoWenBattleRuKouConfig>.ShareSingleTon.GetMaxDoubleJoinT();
        }
        return BrireRel.SingleTon<HuoWenBattleRuKouConfig>.ShareSingleTon.GetMaxJoinTNoDouble();
    }

    public void AddCJJDTOneTimes()
    {
        mDataService.SetCJJDT(GetCJCS() + 1);
    }

    /// <summary>
    /// The ad bonus cap likewise depends on the double period. CanWatchADAddJoinTimes compares the
    /// stored ad count against whichever cap applies at call time.
    /// </summary>
    public int WatchADAddCJJoinTimesMax()
    {
        if (IsInChongCiQi())
        {
            return BrireRel.SingleTon<HuoWenBattleRuKouConfig>.ShareSingleTon.GetCCAddJTbyAD();
        }
        return BrireRel.SingleTon<HuoWenBattleRuKouConfig>.ShareSingleTon.GetNormalAddJTbyAD();
    }

    public bool CanWatchADAddJoinTimes()
    {
        return GetWatchADAddCJJoinTimes() < WatchADAddCJJoinTimesMax();
    }

    /// <summary>
    /// Increments the stored ad-join count by one without checking the cap, so callers are expected
    /// to check CanWatchADAddJoinTimes first.
    /// </summary>
    public void AddWatchADAddCJJoinTimes()
    {
        mDataService.SetWatchADAddCJJoinTimes(GetWatchADAddCJJoinTimes() + 1);
    }

    public int GetCheckPointAddTimes(int currecTravelcount)
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenCurrentData(currecTravelcount).CheckpointAddTimes;

    }
    public int GetHuoWenCanAddShijianCishu()
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GethuoBattleAddShijianCishu();
    }

    public int GetHuoWenBattleAddShijianWhenRebirth()
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GethuoBattleAddShijianWhenRebirth();
    }

    public int GetHuoWenBattlePreToolAddTimes()
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GethuoBattlePreToolAddTimes();
    }
    public long GetHuoWenZhanBSJForMil()
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenBattleBaseLeftSeconds();
    }

    public string GetSuiJiHeZiPrefabName()
    {
        return "HuoDongSuiJiZhangAi";
    }

    public bool CanPopupAdWindow()
    {
        return false;
    }
    public void SetIsFinishAdWindow()
    {
        mDataService.SetIsFinishAdWindow(true);
    }

    #region 最后一关
    public string CheckLastBattleSpecialReward()
    {
        return FaLaoHuHang.JiaFaLao("BuYaoZuoBi");
    }

    public void SetIsGetLastBattleSpecialReward()
    {
    }
    #endregion


    public string HomeRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("TangPingMaoMao");
    }

    public GameBattleMode GetGameBattleMode()
    {
        return GameBattleMode.WenHaoXiangZi;
    }
    public bool GetIsCanGetChest()
    {
        return false;
    }
    public string GetJieSuanBiaoShiName()
    {
        return "YuanShiiConBlue";
    }

    public string GetJieSuanModelName()
    {
        return "202305EventName";
    }

    public string GetHuoBiGamePerfebLuJin()
    {
        return "BigEvent/2022_7.1/CoinInGame";
    }

    public string GetCheckPointHuoBiPrefabPath()
    {
        return "PrimitiveObjects/BigEvent/2022_7.1/CoinCheckPoint";
    }

    public string GetHuoBiGetParticalLuJin()
    {
        return "BigEvent/2022_7.1/CoinShiqu";
    }

    public string GetChestGetParticalLuJin()
    {
        return "NewYearChestTexiao";
    }

    public string GetHuoBiGetAudioKey()
    {
        return "SFX_pick_up_coin";
    }

    public ElmeTiaXiaoBaiModule GetBattleXiaoBaiModule()
    {
        return ElmeTiaXiaoBaiModule.WenHaoHeZiBattle;
    }

    public ICunQianGuanConfig GetCunQianGuanConfig()
    {
        return BrireRel.SingleTon<HuoWenCunQianGuanConfig>.ShareSingleTon;
    }

    public HuoDongRoleConfig HuoDongRoleConfig
    {
        get;
    }
}
