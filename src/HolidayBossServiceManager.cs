/*
 * Acts as the holiday boss event's single entry point for several activity interfaces, reading
 * tables from the HolidayBossConfigService singleton and persisted player progress from the
 * HolidayBossDataService singleton. Event timing compares config StartTime/EndTime with server
 * time, while the battle and ChongCiQi periods are measured from the stored activation time.
 * Counters for kills, tools, coins and lucky chests are kept as strings; each adder decodes with
 * FaLaoHuHang, adds, re-encodes, stores and logs to FlurryStatisticsGame. When IsOpenQuanFu is
 * set, the global kill count is fetched from and posted to the server. ClearEvent wipes every
 * stored key so the event can start over.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using Core.Kernel.Cipher;
using UnityEngine;
using Newtonsoft.Json;
#region HolidayBossExtends
public class HolidayBossServiceManager : IHuoDongService, IHuoDongHomeRuKou, ILimitTimesBattleRuKouService, IHuoDongBattleRuKouService, IHuoDongRewardService, IGoodBadBuLangInGameConfig, IHuoDongInGameConfig
{
    /// <summary>
    /// Threshold for IsUnlock (compared with the highest NORMALTRAVEL count) and the number shown
    /// in both unlock tip strings.
    /// </summary>
    private int unlockTravel = 4;

    /// <summary>
    /// Re-reads the singleton on each access instead of caching it; it supplies the event times,
    /// boss list, sale, reward and tool tables.
    /// </summary>
    private HolidayBossConfigService mConfigService
    {
        get
        {
            return SingleTon<HolidayBossConfigService>.ShareSingleTon;
        }
    }
    /// <summary>
    /// Holds every persisted value this class reads or writes; nothing about player progress is
    /// stored on the manager itself except the global kill count.
    /// </summary>
    private HolidayBossDataService mDataService
    {
        get
        {
            return SingleTon<HolidayBossDataService>.ShareSingleTon;
        }
    }
    /// <summary>
    /// Gates both server calls for the global kill count, in ZengSha and RefreshQuanFuKillCount.
    /// </summary>
    public bool IsOpenQuanFu
    {
        get
        {
            return this.mConfigService.IsOpenQuanFu;
        }
    }

    public void SetDataToLastData()
    {
    }
    /// <summary>
    /// Deletes the fixed per-event keys first, then the keys indexed by IDs. Those IDs are taken
    /// from the current config tables, so only entries whose IDs are still listed in config get
    /// removed.
    /// </summary>
    public void ClearEvent()
    {
        mDataService.DeleteIsBuyCunQianGuan();
        mDataService.DeleteCunQianCount();
        mDataService.ShanHai();
        mDataService.ShanSha();
        mDataService.ShanCC();
        mDataService.DeleteBossProperty();
        mDataService.DeleteTimeLimitSaleStart();
        mDataService.DeleteYiTouZi();
        mDataService.DeleteTouZiEndTime();
        mDataService.DeleteSkipBossListString();
        mDataService.DeleteLuckyChestCount();
        mDataService.DeleteActiveTime();
        mDataService.DeleteAdTimes();

        // Tool counts are stored per tool config ID, so each configured bomb tool must be cleared
        // by its ID.
        var BossBombToolConfigs = this.mConfigService.BossBombToolConfigs;
        foreach (var config in BossBombToolConfigs)
        {
            this.mDataService.ShanT(config.ID);
        }

        // Each sale has three stored values keyed by SaleID: purchase count, limited-time bought
        // flag and today's daily bought flag.
        var AllSaleConfigs = this.mConfigService.HolidayBossAllSaleConfigs;
        foreach (var config in AllSaleConfigs)
        {
            this.mDataService.DeleteBuySaleTimes(config.SaleID);
            this.mDataService.DeleteTimeLimitSaleIsBuy(config.SaleID);
            this.mDataService.DeleteTodayDailySaleIsBuy(config.SaleID);
        }
        var JinDuConfigs = this.mConfigService.HolidayBossRewardConfigs;
        foreach (var config in JinDuConfigs)
        {
            this.mDataService.DeleteJinDuRewardIsGot(config.ID);
        }
        // Server reward IDs share the same JinDuRewardIsGot store as the personal reward IDs, so
        // both tables are cleared through the same call.
        JinDuConfigs = this.mConfigService.HolidayBossServerRewardConfigs;
        foreach (var config in JinDuConfigs)
        {
            this.mDataService.DeleteJinDuRewardIsGot(config.ID);
        }
        mDataService.DeleteCJJDT();
        mDataService.DeleteWatchADAddCJJoinTimes();
        
        // The battle guide progress is reset only when ElmeTiaNeiHan asks for the guide to
        // restart; otherwise it survives the reset.
        if (ElmeTiaNeiHan.NeedRestartHuoDongBattleGuide) {
            ElmeTiaNeiHan.DeleteXiaoBaiSet(GetBattleXiaoBaiModule());
        }
    }
    public HuoDongRoleConfig HuoDongRoleConfig
    {
        get; 
    }
    public void UpdateHuoDongConfig(HuoDongConfig.Config config)
    {
    }
    public string GetEventName()
    {
        return SingleTon<HolidayBossConfigService>.ShareSingleTon.HolidayBossEventBaseConfig.EventName;
    }
    /// <summary>
    /// True only while StartTime &lt;= server time &lt; EndTime, because IsNotStartActiveEvent uses
    /// a strict &gt; and IsStopActiveEvent uses &lt;=.
    /// </summary>
    public bool CanActiveEvent()
    {
        if (!this.IsNotStartActiveEvent()
            && !this.IsStopActiveEvent())
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public DateTime StartActiveTime()
    {
        return this.mConfigService.HolidayBossEventBaseConfig.StartTime;
    }
    public DateTime EndActiveTime()
    {
        return this.mConfigService.HolidayBossEventBaseConfig.EndTime;
    }
    public bool IsStopActiveEvent()
    {
        // Server time is converted to ticks with JieFaLaoChang, so the event counts as stopped
        // from the exact EndTime tick onward.
        if (this.EndActiveTime().Ticks <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool IsNotStartActiveEvent()
    {
        if (this.StartActiveTime().Ticks > FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void ActiveEvent()
    {
        this.mDataService.ActiveEvent(FlurryStatisticsGame.NianShouOnStart);
    }
    /// <summary>
    /// This is not a pure query: whenever the player is unlocked and the config window is open, it
    /// calls ActiveEvent on every call before reading the stored flag. After the window closes it
    /// simply returns whatever was stored. Callers such as IsRealEnd, TryGetTimeLimitSaleEndTime
    /// and GetCurPassDayFromSelfStartHuoDong trigger this side effect too.
    /// </summary>
    public bool IsActiveEvent()
    {
        if (this.IsUnlock()
            && this.CanActiveEvent())
        {
            ActiveEvent();
        }

        return this.mDataService.IsActiveEvent();
    }
    public DateTime GetActiveTime()
    {
        return this.mDataService.GetActiveTime();
    }
    public string ChongCiStartTime()
    {
        //开始时间+重刺时长
        var chongCiTime = this.GetActiveTime();
        // The offset counts from the player's activation time, not from the config StartTime.
        // Example: activation at day 0 with ChongCiQiStartDays 5 gives day 5. The result is
        // returned as ticks through JiaFaLao and decoded again with JieFaLaoChang by IsInChongCiQi
        // and GetStartChongCiLessDays.
        chongCiTime = chongCiTime.AddDays((double)mConfigService.HolidayBossEventBaseConfig.ChongCiQiStartDays);
        return FaLaoHuHang.JiaFaLao(chongCiTime.Ticks);
    }
    public bool IsRealEnd()
    {
        // Outside the window and never activated counts as ended at once; IsActiveEvent may still
        // activate the event here when the window is open.
        if (!this.CanActiveEvent() && !IsActiveEvent())
        {
            return true;
        }

        // The deadline is the later of battle end + 4 days and the config EndTime. Example:
        // activation day 0 and BattleKeepDays 7 give a battle end at day 7, plus 4 is day 11; an
        // EndTime of day 20 moves the deadline to day 20, while an EndTime of day 9 leaves it at
        // day 11.
        var RealEndTime = this.GetBattleEndTime().AddDays(4);
        if (RealEndTime.Ticks < EndActiveTime().Ticks) {
            RealEndTime = EndActiveTime();
        }
        if (RealEndTime.Ticks <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public System.Collections.Generic.Dictionary<string, int> PoolItemRules()
    {
        // Returns a new empty dictionary on each call, so no pool rules apply.
        return new Dictionary<string, int>();
    }
    public HuoDongXiongType GetHuoDongXiongType()
    {
        return HuoDongXiongType.Wynne;
    }
    public DateTime GetBattleEndTime()
    {
        // The battle lasts BattleKeepDays from the stored activation time, so two players who
        // activated on different days get different end times.
        var startActvTime = this.GetActiveTime();
        var EndTime = startActvTime.AddDays(mConfigService.HolidayBossEventBaseConfig.BattleKeepDays);
        return EndTime;
    }
    public string RuKouButtonUnlockTips()
    {
        var result = "";

        var unlock = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        var normal = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
        // When GameLanguageIP.isAR is set, the two localized words swap places around the travel
        // count; otherwise the result reads normal, count, unlock.
        if (GameLanguageIP.isAR)
        {
            result = unlock + " " + this.unlockTravel.ToString() + " " + normal;
        }
        else
        {
            result = normal + " " + this.unlockTravel.ToString() + " " + unlock;
        }
        return result;
    }

    public bool IsEndBattle()
    {
        var battleEndTime = this.GetBattleEndTime();
        // The battle counts as ended from the exact end tick onward; GetRuKouEndTime reports the
        // same moment.
        if (battleEndTime.Ticks <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
        {
            return true;
        }
        return false;
    }

    public string EndBattleTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }
    public string StopActiveTips()
    {
        // Uses the same localized key as EndBattleTips.
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }
    public string NotStartActiveTips()
    {
        // The start time is appended with the default DateTime.ToString(), so its format follows
        // the current culture.
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayEventOpenTime") + this.StartActiveTime().ToString();
    }
    public string UnlockTips()
    {
        var unlock = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        var normal = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
        // Same word order rule as RuKouButtonUnlockTips, but each part is wrapped in a bracketed
        // color tag and the count is passed as an int to string.Format.
        if (GameLanguageIP.isAR)
        {
            return string.Format("{0}[808080FF]  |  [FFE163FF]{1} [00F4FFFF]{2}", unlock, this.unlockTravel, normal);
        }
        else
        {
            return string.Format("[00F4FFFF]{0}[FFE163FF]{1}[808080FF]  |  [FFFFFFFF]{2}", normal, this.unlockTravel, unlock);
        }
    }
    public string RealEndTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayDuiHuanEvent_TimeOut");
    }
    public string PrefabPath()
    {
        return mConfigService.HolidayBossEventBaseConfig.PrefabPath;
    }
    public DateTime GetRuKouEndTime()
    {
        // The entrance closes at battle end rather than at the config EndTime.
        return this.GetBattleEndTime();
    }
    public string CheckLastBattleSpecialReward()
    {
        // Returns the same fixed value on every call and reads no player state.
        return FaLaoHuHang.JiaFaLao("BuYaoZuoBi");
    }
    public void SetIsGetLastBattleSpecialReward()
    {
    }
    public string HomeRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JokerMeEmpire");
    }

    public bool IsUnlock() {
        // Unlocked once the best NORMALTRAVEL count reaches unlockTravel; with the value 4, a
        // count of 4 unlocks and 3 does not.
        return
            (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL") >= this.unlockTravel);
    }
    public int UnlockTravel() {
        return this.unlockTravel;
    }
    
    /// <summary>
    /// 获取礼包倒计时
    /// </summary>
    public bool TryGetTimeLimitSaleEndTime(out DateTime endTime)
    {
        // Current server time serves both as the fallback out value and as the base for a new sale
        // window.
        var curDeTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // Nothing is shown before activation; note that IsActiveEvent may activate the event here.
        if (!this.IsActiveEvent())
        {
            endTime = curDeTime;
            return false;
        }
        // During the first three days after activation, the countdown appears only once every
        // limited sale is bought. Example: on day 2 with one sale still unbought the method
        // returns false; on day 4, or with all sales bought, it continues.
        if (!this.LimitSaleIsSoldOut() && FaLaoHuHang.JieFaLaoZheng(this.GetCurPassDayFromSelfStartHuoDong()) <= 3)
        {
            endTime = curDeTime;
            return false;
        }
        // A new sale window opens when none was ever started or the current one started more than
        // 3 days ago.
        if (!mDataService.TimeLimitSaleiIsStart()
            || mDataService.TimeLimitSaleIsStartDays() > 3)
        {
            var timesInfo = mDataService.GetTotalTimeLimitSalePopupTimes();
            // At most 5 windows are opened in total: the last one opens when the stored count is 4
            // and raises it to 5. Example: a LimitTime of 24 gives an end time of now + 24 hours.
            if (timesInfo < 5) {
                mDataService.SetTimeLimitSaleEndTime(curDeTime.AddHours(this.mConfigService.RichHolidayBossSaleConfig.LimitTime).Ticks);
                mDataService.SetTimeLimitSaleIsStart();
                mDataService.SetTotalTimeLimitSalePopupTimes(timesInfo+1);
                // Both the rich and the poor sale flags are reset, so a new window offers both as
                // unbought.
                SetTimeLimitSaleIsBuy(this.mConfigService.RichHolidayBossSaleConfig.SaleID, false);
                SetTimeLimitSaleIsBuy(this.mConfigService.PoorHolidayBossSaleConfig.SaleID, false);
            }
            
        }
        // Once the cap is reached, or while the current window is still within 3 days, the stored
        // end time is returned unchanged and may already lie in the past.
        endTime = new DateTime(mDataService.GetTimeLimitSaleEndTime());
        return true;

    }
    ///获取限时礼包是否购买
    public bool GetTimeLimitSaleIsBuy(int SaleId)
    {
        return mDataService.GetTimeLimitSaleIsBuy(SaleId);
    }
    ///获存限时礼包是否购买
    public void SetTimeLimitSaleIsBuy(int SaleId, bool isBuy)
    {
        mDataService.SetTimeLimitSaleIsBuy(SaleId, isBuy);
    }
    public string GetCurPassDayFromSelfStartHuoDong()
    {
        //当前累计天数
        if (IsActiveEvent())
        {
            return this.mDataService.GetActivedDays();
        }
        return FaLaoHuHang.JiaFaLao(0);
    }
    public bool LimitSaleIsSoldOut()
    {
        // Stops at the first unbought limited sale; an empty limited sale table counts as sold
        // out.
        var result = true;
        var limitSaleCount = this.mConfigService.HolidayBossLimitSaleConfigs;
        foreach (var item in limitSaleCount)
        {
            if (!GetTimeLimitSaleIsBuy(item.SaleID))
            {
                result = false;
                break;
            }

        }

        return result;
    }
    public string NaHai()
    {
        // These three forward to the data service under different names: ZengHai stores through
        // GaoHai, and ShanHai calls LingHai, which is a different call from the
        // mDataService.ShanHai used in ClearEvent.
        return this.mDataService.NaHai();
    }
    public void ZengHai(string SHJM)
    {
        this.mDataService.GaoHai(SHJM);
    }
    public void ShanHai()
    {
        this.mDataService.LingHai();
    }

    //获取Boss配置
    public HolidayBossConfig GetCurrentBossConfig ()
    {
        // The boss list repeats by taking the kill count modulo its length. Example: with 5 bosses
        // and 7 kills the index is 2. An empty list makes the int modulo throw
        // DivideByZeroException.
        int sha = FaLaoHuHang.JieFaLaoZheng(this.NaSha());
        return this.mConfigService.BossConfigs[sha % mConfigService.BossConfigs.Count];
    }
    public HolidayBossConfig GetLastBossConfig()
    {
        // Reads the final entry; GetLowRewardProbability and GetHightRewardProbability use it once
        // kills pass the list length.
        return this.mConfigService.BossConfigs[this.mConfigService.BossConfigs.Count - 1];
    }
    public void ZengSha()
    {
        //这里把击杀Boss次数增加
        if (IsOpenQuanFu)
        {
            //提交全服击杀Boss的次数到服务器
            JinxHttpClien.SharedJinxHttpClien().PostKillBossCount(null);
        }
        // Read-modify-write on the encoded kill count: decode, add one, encode, store.
        this.mDataService.GaoSha(FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(NaSha()) + 1));
    }
    public string NaSha()
    {
        return this.mDataService.NaSha();
    }

    public string NaT(string toolID)
    {
        return this.mDataService.NaT(toolID);
    }
    /// <summary>
    /// Finds the tool config for this level and property; a combination with no config reads as an
    /// encoded 0 instead of failing.
    /// </summary>
    public string NaT(ZhaDanLevel pinJie, BossProperty property)
    {
        var toolConfig = mConfigService.GetBossBombToolConfig(pinJie, property);
        if (toolConfig != null)
        {
            return NaT(toolConfig.ID);
        }
        else
        {
            return FaLaoHuHang.JiaFaLao(0);
        }
    }
    public void ZengT(string toolID, string GaoDianHuo, string WoDeMingZi, string NiDeMingzi)
    {
        // The decoded value is a signed delta. Zero returns before any write or log, a positive
        // delta is logged as a gain and a negative one as a use.
        int num_add = FaLaoHuHang.JieFaLaoZheng(GaoDianHuo);
        if (num_add == 0)
        {
            return;
        }
        // Example: a stored 5 and a delta of -2 store an encoded 3 and log NianShouUseTool with -2
        // and 3.
        var num_after = FaLaoHuHang.JieFaLaoZheng(NaT(toolID)) + num_add;
        this.mDataService.GaoT(toolID, FaLaoHuHang.JiaFaLao(num_after));

        if (num_add > 0)
        {
            FlurryStatisticsGame.NianShouGetTool(toolID, num_add, WoDeMingZi, NiDeMingzi, num_after);
        }
        else
        {
            FlurryStatisticsGame.NianShouUseTool(toolID, num_add, WoDeMingZi, NiDeMingzi, num_after);
        }
    }
    public void ZengT(ZhaDanLevel pinJie, BossProperty property, string GaoDianHuo, string WoDeMingZi, string NiDeMingzi)
    {
        // A level and property pair with no tool config is silently ignored.
        var toolConfig = mConfigService.GetBossBombToolConfig(pinJie, property);
        if (toolConfig == null)
        {
            return;
        }
        
        ZengT(toolConfig.ID, GaoDianHuo,WoDeMingZi,NiDeMingzi);
    }
    public string NaCC()
    {
        return mDataService.NaCC();
    }
    public void ZengCC(string GaoDianHuo, string WoDeMingZi, string NiDeMingzi)
    {
        // Same delta pattern as ZengT, applied to the event coin; logs use GoodsId as the item
        // name.
        int num_add = FaLaoHuHang.JieFaLaoZheng(GaoDianHuo);
        if (num_add == 0)
        {
            return;
        }
        var num_after = FaLaoHuHang.JieFaLaoZheng(NaCC()) + num_add;
        this.mDataService.GaoCC(FaLaoHuHang.JiaFaLao(num_after));

        if (num_add > 0)
        {
            FlurryStatisticsGame.NianShouGetCoin(this.GoodsId, num_add, WoDeMingZi, NiDeMingzi, num_after);
        }
        else
        {
            FlurryStatisticsGame.NianShouUseCoin(this.GoodsId, num_add, WoDeMingZi, NiDeMingzi, num_after);
        }
    }

    public bool TryGetBossProperty(out BossProperty property)
    {
        // A negative stored value means no property has been set: the method returns false, and
        // Fire is only a placeholder for the out value.
        var propertyInt = this.mDataService.GetBossProperty();
        if (propertyInt >= 0)
        {
            property = EnumGetter<BossProperty>.GetEnum(propertyInt, 0);
            return true;
        }
        property = BossProperty.Fire;
        return false;
    }
    ///设置Boss的属性
    public void SetBossProperty(BossProperty property)
    {
        // Stored as the enum's int value, which TryGetBossProperty converts back.
        this.mDataService.SetBossProperty((int)property);
    }
    //购买特惠礼包相关
    public int GetBuySaleTimes(int SaleId)
    {
        return mDataService.GetBuySaleTimes(SaleId);
    }
    public void AddBuySaleTimes(int SaleId)
    {
        // The purchase is logged with the new count and the decoded kill count before the count is
        // saved.
        var times = GetBuySaleTimes(SaleId) + 1;
        FlurryStatisticsGame.NianShouOnBuyLiBaoSuccess(SaleId, times, FaLaoHuHang.JieFaLaoZheng(this.NaSha()));
        mDataService.SetBuySaleTimes(SaleId, times);
    }

    public bool GetJinDuRewardIsGot(int id)
    {
        return mDataService.GetJinDuRewardIsGot(id);
    }

    public void SetJinDuRewardIsGot(int id, bool isGot)
    {
        // Personal and server reward IDs share this store, so the two tables must not reuse the
        // same ID.
        mDataService.SetJinDuRewardIsGot(id, isGot);
    }
    //获取免费的宝箱
    public bool GetHaveFreeChest()
    {
        return mDataService.IsOpenDailyChest();
    }
    ///设置今天免费宝箱已开启
    public void SetIsOpenedDailyChest()
    {
        mDataService.SetIsOpenedDailyChest();

    }
    ///是否触发红点
    public bool HaveRedPoint()
    {
        // The red point depends only on the free chest flag.
        return this.GetHaveFreeChest();
    }

    ///今日限量礼包是否可购买
    public bool GetTodayDailySaleCanBuy(int SaleId)
    {
        return this.mDataService.GetTodayDailySaleCanBuy(SaleId);
    }
    ///今日获取限量礼包
    public void SetTodayDailySaleIsBuy(int SaleId)
    {
        this.mDataService.SetTodayDailySaleIsBuy(SaleId);
    }
    


    public bool KillBossTryGetHair(HolidayBossConfig config, out JinxReward reward)
    {
        // Returns false only when both rewards are missing; if just one is missing, its
        // probability comes back as -1, which becomes -10000 and never beats a draw. The && then
        // stops before that null reward's rewardType is read.
        if (this.LowHair == null && this.HightHair == null)
        {
            reward = null;
            return false;
        }
        // Probabilities are scaled to a 0..9999 integer draw; UnityEngine.Random.Range with ints
        // excludes its upper bound.
        int range = 10000;
        int randPercentage = UnityEngine.Random.Range(0, range);

        int sRangeLow = System.Convert.ToInt32(this.GetLowRewardProbability(config) * range);
        int sRangeHight = System.Convert.ToInt32(this.GetHightRewardProbability(config) * range);

        // Thresholds from 0 through 9500 are lowered by 150 (low) or 120 (high), with a floor of
        // 10 or 5 when the result goes negative. Example: 0.05 gives 500, then 350; 0.01 gives
        // 100, then -50, then 10. Values above 9500 are left as they are.
        if (sRangeLow >= 0 && sRangeLow <= 9500)
        {
            sRangeLow -= 150;
            if (sRangeLow < 0)
            {
                sRangeLow = 10;
            }
        }
        if (sRangeHight >= 0 && sRangeHight <= 9500)
        {
            sRangeHight -= 120;
            if (sRangeHight < 0)
            {
                sRangeHight = 5;
            }
        }

        // Low reward wins first if the draw is under its threshold and the player does not already
        // own it. Example: a threshold of 350 and a draw of 200 give LowHair.
        if (randPercentage < sRangeLow
            && !JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(LowHair.rewardType))
        {
            reward = LowHair;
            return true;
        }
        else if (UnityEngine.Random.Range(range, 2 * range) - range < sRangeHight
            && !JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(HightHair.rewardType))
        {
            reward = HightHair;
            return true;
        }


        reward = null;
        return false;
    }

    /// <summary>
    /// 获取低价奖励的概率
    /// </summary>
    public float GetLowRewardProbability(HolidayBossConfig config)
    {
        // Returns -1 when there is no low reward; KillBossTryGetHair relies on this to skip it.
        if (this.LowHair == null)
        {
            return -1f;
        }
        float resulrProbability = config.LowRewardProbability;
        int progress = FaLaoHuHang.JieFaLaoZheng(NaSha());
        // Once kills reach the boss list length, the passed config is ignored and the last boss's
        // probability grows by 0.1 per extra kill. Example: 10 bosses, 12 kills and a last value
        // of 0.2 give 0.4; exactly 10 kills give 0.2.
        if (progress >= this.mConfigService.BossConfigs.Count)//说明超过
        {
            int remain = progress - this.mConfigService.BossConfigs.Count;
            resulrProbability = GetLastBossConfig().LowRewardProbability + 0.1f * remain;
        }
        return resulrProbability;
    }

    public float GetHightRewardProbability(HolidayBossConfig config)
    {
        if (this.HightHair == null)
        {
            return -1f;
        }
        float resulrProbability = config.HightRewardProbability;
        int progress = FaLaoHuHang.JieFaLaoZheng(NaSha());
        // Same rule as the low reward, but the step is 0.001. Example: 10 bosses, 15 kills and a
        // last value of 0.01 give 0.015.
        if (progress >= this.mConfigService.BossConfigs.Count)//说明超过
        {
            int remain = progress - this.mConfigService.BossConfigs.Count;
            resulrProbability = GetLastBossConfig().HightRewardProbability + 0.001f * remain;
        }
        return resulrProbability;
    }


    public int BossCount()
    {
        return mConfigService.BossConfigs.Count;
    }

    public bool GetYiTouZi()
    {
        return mDataService.GetYiTouZi();
    }

    public void SetYiTouZi(bool isTouZi)
    {
        mDataService.SetYiTouZi(isTouZi);
    }
    /// <summary>
    /// 获取投资倒计时
    /// </summary>
    public bool TryGetTouZiEndTime(out DateTime endTime)
    {
        // Server time is used as the fallback out value when no TouZi start is stored.
        var curDeTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        var touZiStartTime = mDataService.GetTouZiStartTime();
        if (touZiStartTime <= 0)
        {
            endTime = curDeTime;
            return false;
        }
        // A stored start of 0 or less means TouZi never started. Otherwise the end is always start
        // + 2 days; example: a start at day 3 noon ends at day 5 noon.
        endTime = new DateTime(touZiStartTime).AddDays(2);//设计要求投资购买时长固定为2天
        return true;
    }

    public void StartTouZiDaoJiShi()
    {
        //直接判断购买投资时间
        mDataService.StartTouZiDaoJiShi(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
    }
    //可跳过玩家对应级别是否出现
    public bool GetBossLevelCanSkip(int jishaCount)
    {
        // The list is stored as encoded text of two-digit entries, each followed by a semicolon,
        // and is checked by substring search. Example: with "03;12;" a kill count of 3 formats as
        // "03" and is found. An empty or null list returns false.
        var valueResult = FaLaoHuHang.JieFaLaoZi(mDataService.GetSkipBossListString());
        if (String.IsNullOrEmpty(valueResult))
        {
            return false;
        }
        return valueResult.IndexOf(IntTool.ToStringEX(jishaCount, "D2")) >= 0;

    }
    public void AddSkipBossLevel(int jishaCount)
    {
        var valueResult = FaLaoHuHang.JieFaLaoZi(mDataService.GetSkipBossListString());
        // Appends without checking for duplicates, then re-encodes the whole string.
        valueResult += IntTool.ToStringEX(jishaCount, "D2") + ";";
        mDataService.SetSkipBossListString(FaLaoHuHang.JiaFaLao(valueResult));
    }
    //幸运宝箱 次数
    public string GetLuckyChestCount()
    {
        return mDataService.NaLC();
    }
    public void AddLuckyChestCount(string GaoDianHuo, string WoDeMingZi, string NiDeMingzi)
    {
        // Same signed-delta pattern as ZengCC; logs use LuckyChestName as the item name.
        int num_add = FaLaoHuHang.JieFaLaoZheng(GaoDianHuo);
        if (num_add == 0)
        {
            return;
        }
        var num_after = FaLaoHuHang.JieFaLaoZheng(GetLuckyChestCount()) + num_add;
        this.mDataService.GaoLC(FaLaoHuHang.JiaFaLao(num_after));

        if (num_add > 0)
        {
            FlurryStatisticsGame.NianShouGetLC(this.LuckyChestName, num_add, WoDeMingZi, NiDeMingzi, num_after);
        }
        else
        {
            FlurryStatisticsGame.NianShouUseLC(this.LuckyChestName, num_add, WoDeMingZi, NiDeMingzi, num_after);
        }
    }

    //存钱罐
    public int GetCunQianCount()
    {
        // These CunQianGuan accessors pass plain ints; the string encoding is applied in
        // HolidayBossCunQianGuanConfig.
        return mDataService.GetCunQianCount();
    }
    public void SetCunQianCount(int count)
    {
        mDataService.SetCunQianCount(count);
    }
    public bool GetIsBuyCunQianGuan()
    {
        return mDataService.GetIsBuyCunQianGuan();
    }
    public void SetIsBuyCunQianGuan(bool isBuy)
    {
        mDataService.SetIsBuyCunQianGuan(isBuy);

    }

    /// <summary>
    /// 全服击杀Boss数
    /// </summary>
    private int addr_QuanFuKillCount;
    private int _QuanFuKillCount;
    public int QuanFuKillCount
    {
        get
        {
            // The backing field holds value XOR a random mask together with a hash of that masked
            // value. A read recomputes the hash and throws if the field changed without going
            // through the setter.
            var str_mm = MD5Ex.encrypt(this._QuanFuKillCount);
            if (!this._md5_QuanFuKillCount.Equals(str_mm))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            // Example: storing 100 with mask 7 keeps 99, and reading gives 99 ^ 7 = 100.
            return _QuanFuKillCount ^ addr_QuanFuKillCount;
        }
        private set
        {
            // The int overload of Random.Range gives a mask from 0 to 65534, and it is renewed on
            // every write.
            this.addr_QuanFuKillCount = UnityEngine.Random.Range(0, UInt16.MaxValue); 
            this._QuanFuKillCount = value ^ addr_QuanFuKillCount;
            this._md5_QuanFuKillCount = MD5Ex.encrypt(this._QuanFuKillCount);
        }
    }

    private string _md5_QuanFuKillCount = "";
    public HolidayBossServiceManager()
    {
        // Setting 0 first runs the setter, so the hash matches the masked field before any read;
        // the server refresh then completes through its callback.
        this.QuanFuKillCount = 0;
        this.RefreshQuanFuKillCount(null);
    }
    public void RefreshQuanFuKillCount(Action<int> OnFinishRefresh)
    {
        // When IsOpenQuanFu is off, nothing is fetched and OnFinishRefresh is never called.
        if (IsOpenQuanFu)
        {
            //获取全服击杀Boss的次数从服务器
            JinxHttpClien.SharedJinxHttpClien().GetKillBossCount((count) =>
            {
                // Negative counts from the server are ignored, and the callback is skipped for
                // them; a valid count is stored before the callback runs.
                if (count >= 0)
                {
                    this.QuanFuKillCount = count;
                    OnFinishRefresh?.Invoke(count);
                }

            });
        }
    }

    public int GetXiaoBaiSte() {
        var r = ElmeTiaNeiHan.GetXiaoBaiSte(this.GetXiaoBaiModule());
        // A guide step below 1 is raised to 1, so callers always get a step of at least 1.
        if (r < 1) {
            r = 1;
        }
        return r;
    }

    public int GetRewardPageXiaoBaiSte() {
        var r = ElmeTiaNeiHan.GetXiaoBaiSte(this.RewardPageXiaoBiaModule);
        if (r < 1) {
            r = 1;
        }
        return r;
    }

    //每日可观看广告次数
    public string GetShengYuAdTimes()
    {
        // Reading also performs the daily reset: if no refresh time was ever recorded, or the
        // recorded time has passed, the remaining count is set to MaxAdTimes, a new refresh time
        // is recorded and MaxAdTimes is returned.
        if (!mDataService.IsRecordNextRefreshAdTimesShiJian() /* 说明没有记录过 就是没有记录一天的开始*/) {
            mDataService.SetJinRiShengYuAdTimes(mConfigService.MaxAdTimes);//直接设置最大值
            mDataService.RecordNextRefreshAdTimesShiJian();
            return mConfigService.MaxAdTimes;
        }
        if (FaLaoHuHang.JieFaLaoChang(mDataService.GetNextRefreshAdTimesShiJian()) <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime())) /* 过了一天 */ {
            mDataService.SetJinRiShengYuAdTimes(mConfigService.MaxAdTimes);//直接设置最大值
            mDataService.RecordNextRefreshAdTimesShiJian();
            return mConfigService.MaxAdTimes;
        }

        return this.mDataService.GetJinRiShengYuAdTimes();
    }
    public void AddJinRiShengYuAdTimes()
    {
        // This decrements the remaining count by one, reading through GetShengYuAdTimes so any due
        // daily reset happens first. Example: 3 remaining are stored as 2, and 2 is logged.
        var sytimes = FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(this.GetShengYuAdTimes()) - 1);
        mDataService.SetJinRiShengYuAdTimes(sytimes);

        FlurryStatisticsGame.GongChang_WatchAd(sytimes);
    }
    public DateTime GetAdTomorrowEndTime()
    {
        // The next reset moment as recorded by the data service, decoded to ticks.
        return new DateTime(FaLaoHuHang.JieFaLaoChang(mDataService.GetNextRefreshAdTimesShiJian()));
    }

    public string ChestName
    {
        get
        {
            // Returns only the goodListID of the configured chest; GetChestGoodsInfo returns the
            // whole GoodsInfo.
            return this.mConfigService.HolidayBossEventBaseConfig.ChestName.goodListID;
        }
    }
    public string LuckyChestName
    {
        get
        {
            return this.mConfigService.HolidayBossEventBaseConfig.LuckyChestName;
        }
    }
    public string BoomToolTagName
    {
        get
        {
            return this.mConfigService.HolidayBossEventBaseConfig.BoomToolTagName;
        }
    }
    ///火币的ID
    public string GoodsId
    {
        get
        {
            // Event coin ID used by ZengCC logging and by the reward routing in IsHuoDongReward
            // and AddHuoDongReward.
            return this.mConfigService.HolidayBossEventBaseConfig.HuoBiGoodsId.goodListID;
        }
    }

    public string ShuiBossPrefabName
    {
        get
        {
            return this.mConfigService.HolidayBossEventBaseConfig.ShuiBossPrefabName;
        }
    }
    public string HuoBossPrefabName
    {
        get
        {
            return this.mConfigService.HolidayBossEventBaseConfig.HuoBossPrefabName;
        }
    }
    public string MuBossPrefabName
    {
        get
        {
            return this.mConfigService.HolidayBossEventBaseConfig.MuBossPrefabName;
        }
    }
    public string XuanBossPrefabName
    {
        get
        {
            return this.mConfigService.HolidayBossEventBaseConfig.XuanBossPrefabName;
        }
    }
    public string GuideChestName
    {
        get
        {
            return this.mConfigService.HolidayBossEventBaseConfig.GuideChestName;
        }
    }
    public Dictionary<string, JinxReward> GuideChestReward
    {
        get
        {
            return this.mConfigService.HolidayBossEventBaseConfig.GuideChestReward;
        }
    }
    public JinxReward LowHair
    {
        get
        {
            // A null value means the event has no such reward; KillBossTryGetHair and the
            // probability getters check for it.
            return this.mConfigService.HolidayBossEventBaseConfig.LowHair;
        }
    }
    public JinxReward HightHair
    {
        get
        {
            return this.mConfigService.HolidayBossEventBaseConfig.HightHair;
        }
    }

    public HolidayBossSaleConfig RichHolidayBossSaleConfig
    {
        get
        {
            return this.mConfigService.RichHolidayBossSaleConfig;
        }
    }
    public HolidayBossSaleConfig PoorHolidayBossSaleConfig
    {
        get
        {
            return this.mConfigService.PoorHolidayBossSaleConfig;
        }
    }
    public BrownTouZiConfig GetTouZiCost
    {
        get
        {
            return this.mConfigService.GetTouZiCost;
        }
    }

    public List<BrownLuckyConfig> GetBrownLuckyConfigs()
    {
        return this.mConfigService.GetBrownLuckyConfigs();
    }
    public List<int> GetLuckGiftPool()
    {
        return this.mConfigService.GetLuckGiftPool();
    }
    public HolidayBossRewardConfig GetHolidayBossRewardConfigByJiShaCount(int JiShaCount)
    {
        HolidayBossRewardConfig config;
        // Null when no reward config exists for exactly this kill count.
        if (this.mConfigService.DicSelfHolidayBossRewardConfig.TryGetValue(JiShaCount, out config))
        {
            return config;
        }
        return null;
    }

    public HolidayBossRewardConfig GetSelfNexttHolidayBossBigRewardConfigByJiShaCount(int JiShaCount)
    {
        //找到当前击杀列表的下一个大奖
        HolidayBossRewardConfig config = this.GetHolidayBossRewardConfigByJiShaCount(JiShaCount);
        // Scans forward from this kill count's entry, the entry itself included, for the first
        // IsBig reward. With no exact entry, IndexOf(null) gives -1, so the loop is skipped and
        // the last reward is returned, as when nothing big lies ahead. Example: big rewards at
        // kills 5 and 10 and a kill count of 6 give the kill 10 reward.
        for (int index = HolidayBossRewardConfigs.IndexOf(config); index >= 0 && index < HolidayBossRewardConfigs.Count; index++) {
            if (HolidayBossRewardConfigs[index].IsBig) {
                return HolidayBossRewardConfigs[index];
            }
        }
        UnityEngine.Debug.Log("Boss配置表未找到当前进度的下一个大奖，我们将返回最后一个奖励");
        return HolidayBossRewardConfigs[HolidayBossRewardConfigs.Count - 1];
    }

    public List<HolidayBossSaleConfig> HolidayBossNormalSaleConfigs
    {
        get
        {
            return this.mConfigService.HolidayBossNormalSaleConfigs;
        }
    }

    public HolidayBossSaleConfig HolidayBossDailySaleConfigs
    {
        get
        {
            return this.mConfigService.HolidayBossDailySaleConfigs;
        }
    }
    public List<HolidayBossSaleConfig> HolidayBossLimitSaleConfigs
    {
        get
        {
            return this.mConfigService.HolidayBossLimitSaleConfigs;
        }
    }
    public List<HolidayBossBombToolConfig> BossBombToolConfigs
    {
        get
        {
            return this.mConfigService.BossBombToolConfigs;
        }
    }
    public List<HolidayBossRewardConfig> HolidayBossRewardConfigs
    {
        get
        {
            return this.mConfigService.HolidayBossRewardConfigs;
        }
    }
    public List<HolidayBossRewardConfig> HolidayBossServerRewardConfigs
    {
        get
        {
            return this.mConfigService.HolidayBossServerRewardConfigs;
        }
    }
    public List<HolidayBossConfig> BossConfigs
    {
        get
        {
            return this.mConfigService.BossConfigs;
        }
    }
    public int GetQuanFuMaxKillCount
    {
        get
        {
            return this.mConfigService.GetQuanFuMaxKillCount;
        }
    }
    public Dictionary<int, JinxReward> GetDicSelfKillBossReward
    {
        get
        {
            return this.mConfigService.GetDicSelfKillBossReward;
        }
    }

    public GoodsInfo GetHuoBiGoodsInfo()
    {
        return this.mConfigService.HolidayBossEventBaseConfig.HuoBiGoodsId;
    }

    public GoodsInfo GetChestGoodsInfo()
    {
        return this.mConfigService.HolidayBossEventBaseConfig.ChestName;
    }
    public string GetHuoBiGamePerfebLuJin()
    {
        return "BigEvent/MiniCodeVPre/JokerBossCoinInGame";
    }
    public string GetCheckPointHuoBiPrefabPath()
    {
        return "PrimitiveObjects/BigEvent/JokerBossPre/CoinCheckPoint";
    }
    public string GetHuoBiGetParticalLuJin()
    {
        return "particles/JokerBossCoinShiqu";
    }
    public string GetChestGetParticalLuJin()
    {
        return "BigEvent/JokerBossPre/JokerBossChestTexiao";
    }
    public string GetHuoBiGetAudioKey()
    {
        return "SFX_pick_up_coin";
    }
    ///刷新后可以捡的火币次数
    public int GetCheckPoinHuoDongBi(int currecTravelcount)
    {
        // Comes from HuoWenBattleConfig for the given travel count rather than from this event's
        // config.
        return SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenCurrentData(currecTravelcount).CheckpointHuowenBi;
    }

    //关卡增加火币
    public void AddHuoDongCoin(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
        // Coins go in first; the CunQianGuan is then credited a percentage of the same amount.
        this.ZengCC(JMC, WoDeMingZi, NiDeMingzi);
        //存钱罐
        int cunQianReturnMultiple = FaLaoHuHang.JieFaLaoZheng(this.GetCunQianGuanConfig().CunQianReturnMultiple);
        // addCounts = round(coins × multiple / 100), and Mathf.RoundToInt rounds halves to even.
        // Example: 30 coins at 50 give 15; 25 coins at 50 give 12.5, which rounds to 12.
        int addCounts = Mathf.RoundToInt(FaLaoHuHang.JieFaLaoZheng(JMC) * (cunQianReturnMultiple *1.0f / 100.0f));
        this.GetCunQianGuanConfig().AddCunQianCount(FaLaoHuHang.JiaFaLao(addCounts));
    }
    public void AddHuoDongChest(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
    }
    public bool GetIsCanGetChest()
    {
        return false;
    }

    public string GetJieSuanBiaoShiName()
    {
        return "omega";
    }
    public string GetJieSuanModelName()
    {
        return "ZhongQiuEventName";
    }

    public bool GetIsTryClothToday()
    {
        // After day 3 since activation the cloth counts as already tried, whatever the stored flag
        // says. Example: day 4 returns true without reading the flag.
        if (FaLaoHuHang.JieFaLaoZheng(this.GetCurPassDayFromSelfStartHuoDong())>3)
        {
            return true;
        }
        return this.mDataService.GetIsTryClothToday();
    }
    public void SetIsTryClothToday()
    {
        mDataService.SetIsTryClothToday();
    }

    public string GetTryEquip0()
    {
        return mConfigService.InGameTry.e0;
    }

    public string GetTryEquip1()
    {
        return mConfigService.InGameTry.e1;
    }

    public string GetTryEquip2()
    {
        return mConfigService.InGameTry.e2;
    }

    public string GetTryEquip3()
    {
        return mConfigService.InGameTry.e3;
    }

    public string GetTryHair()
    {
        return mConfigService.InGameTry.h;

    }

    public int GetTryWeapon()
    {
        int wp = this.mConfigService.InGameTry.w;
        // A negative weapon ID in the config falls back to the UniqueIdInt of the default ZuoLuo.
        if (wp < 0)
        {
            wp = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().UniqueIdInt;
        }
        return wp;
    }

    public JinxBlaBlaBla.ModelInfo GetJinxBlaBlaBlaModelInfo() {
        return this.mConfigService.BlaBlaEquip;
    }
    public string GetBlaBlaDuiHuaName()
    {
        return this.mConfigService.BlaBlaDuiHuaName;
    }


    public ElmeTiaXiaoBaiModule GetXiaoBaiModule() {
        return this.mConfigService.XiaoBiaModule;
    }

    public ElmeTiaXiaoBaiModule RewardPageXiaoBiaModule {
        get {
            return this.mConfigService.RewardPageXiaoBiaModule;    
        }
        
    }

    //重刺期的起始天数
    public int ChongCiQiStartDays
    {
        get
        {
            return this.mConfigService.HolidayBossEventBaseConfig.ChongCiQiStartDays;
        }
    }
    //随机得到指定数量的炸弹奖励
    public Dictionary<string, JinxReward> GetluckyZhaDanRand(int count)
    {
        var rewards = new Dictionary<string, JinxReward>();
        string reawardType = "";
        // Draws count times and merges repeats by type; a count of 0 or less returns an empty
        // dictionary. Example: draws A, B, A give A with 2 and B with 1; JinxReward can be null,
        // so the retrieved entry is a reference and the increment updates the stored one.
        for (int i = 0; i < count; i++)
        {
            reawardType = this.mConfigService.GetluckyZhaDanRand();
            JinxReward reward;
            if (rewards.TryGetValue(reawardType, out reward))
            {
                reward.rewardCount = reward.rewardCount + 1;
            }
            else
            {
                reward = new JinxReward() {
                    rewardType = reawardType,
                    rewardCount = 1
                };
                rewards.Add(reawardType, reward);
            }
        }
        return rewards;
    }


    //随机boss属性
    public static BossProperty RandomPropertyForBoss(BossProperty original)
    {
        // All three pickers list every BossProperty value; they differ only in which
        // GetRandomElementEx or GetRandomElement call makes the pick.
        List<BossProperty> totalList = new List<BossProperty>();
        foreach (BossProperty item in Enum.GetValues(typeof(BossProperty)))
        {
            totalList.Add(item);
        }
        return totalList.GetRandomElementEx(BossProperty.Xuan, original);
    }
    //随机一个非无
    public static  BossProperty RandomPropertyNotNone()
    {
        List<BossProperty> totalList = new List<BossProperty>();
        foreach (BossProperty item in Enum.GetValues(typeof(BossProperty)))
        {
            totalList.Add(item);
        }
        return totalList.GetRandomElementEx(BossProperty.Xuan);
    }
    //随机任意boss属性
    public static BossProperty RandomProperty()
    {
        List<BossProperty> totalList = new List<BossProperty>();
        foreach (BossProperty item in Enum.GetValues(typeof(BossProperty)))
        {
            totalList.Add(item);
        }
        return totalList.GetRandomElement();
    }
	
    public static  KeZhiStatus KeZhiGuanXiLian(BossProperty x, BossProperty y)
    {
        // A Xuan side against a non-Xuan side gives a fixed result in either direction. In every
        // other case, both Xuan included, the status comes from the enum difference.
        if (x == BossProperty.Xuan
            && y != BossProperty.Xuan)
        {
            return KeZhiStatus.BeiKeZhi;
        }
        else if (x != BossProperty.Xuan && y == BossProperty.Xuan)
        {
            return KeZhiStatus.KeZhi;
        }
        else
        {
            // The difference is wrapped into the range 0..2 by adding 3 once and then cast to
            // KeZhiStatus. Example: (int)x 0 and (int)y 2 give -2, then 1; equal values give 0.
            int dvalue = (int)x - (int)y;
            if (dvalue < 0)
            {
                dvalue += 3;
            }
            return (KeZhiStatus)Enum.ToObject(typeof(KeZhiStatus), dvalue);
        }
    }


    public bool IsHuoDongReward(string rewardType)
    {
        // Coins and lucky chests match by exact name, bomb tools by prefix; any other type is not
        // an event reward.
        return rewardType.Equals(this.GoodsId)
            || rewardType.StartsWith(this.BoomToolTagName)
            || rewardType.Equals(this.LuckyChestName);
    }
    public void AddHuoDongReward(string rewardType, string rewardCount, string LM, string FFM)
    {
        // Checks run in the same order as IsHuoDongReward, and types that match none of them are
        // ignored.
        if (rewardType.Equals(this.GoodsId))
        {
            this.ZengCC(rewardCount, LM, FFM);
        }
        else if (rewardType.StartsWith(this.BoomToolTagName))
        {
            // The last two characters become the tool ID. Since pinJie is a string, the
            // ZengT(string, ...) overload runs, not the one taking ZhaDanLevel.
            var pinJie = rewardType.Substring(rewardType.Length - 2);
            this.ZengT(pinJie, rewardCount, LM, FFM);
        }
        else if (rewardType.Equals(this.LuckyChestName))
        {
            this.AddLuckyChestCount(rewardCount, LM, FFM);
        }
    }

    public GameBattleMode GetGameBattleMode()
    {
        return GameBattleMode.BuLang;
    }

    //获取已经参加的次数
    public int GetCJCS()
    {
        return this.mDataService.GetCJJDT();
    }
    public int GetWatchADAddCJJoinTimes()
    {
        return this.mDataService.GetWatchADAddCJJoinTimes();
    }

    public double GetStartChongCiLessDays()
    {
        // Fractional days between the ChongCiQi start and the battle end. Example: activation at
        // day 0, BattleKeepDays 7 and ChongCiQiStartDays 5 give 2.0; a later ChongCiQi start gives
        // a negative value.
        var currentDate = this.GetBattleEndTime();
        var chongCiStartTime = new DateTime(FaLaoHuHang.JieFaLaoChang(this.ChongCiStartTime()));
        return (currentDate - chongCiStartTime).TotalDays;
    }
    public bool IsInChongCiQi()
    {
        // Has no upper bound: once reached, it stays true, including after the battle ends.
        return FaLaoHuHang.JieFaLaoChang(this.ChongCiStartTime()) <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
    }
    //获取最大参加的次数
    public int GetMaxCJCS()
    {
        // The join cap depends on the phase: GetMaxDoubleJoinT during ChongCiQi,
        // GetMaxJoinTNoDouble otherwise.
        if (IsInChongCiQi()) {
            return SingleTon<HuoWenBattleRuKouConfig>.ShareSingleTon.GetMaxDoubleJoinT();
        }
        return SingleTon<HuoWenBattleRuKouConfig>.ShareSingleTon.GetMaxJoinTNoDouble();
    }
    //参加一次
    public void AddCJJDTOneTimes()
    {
        // Read-modify-write of the join count; the cap is checked elsewhere, not here.
        this.mDataService.SetCJJDT(this.GetCJCS() + 1);
    }

    public int WatchADAddCJJoinTimesMax()
    {
        if (IsInChongCiQi()) {
            return SingleTon<HuoWenBattleRuKouConfig>.ShareSingleTon.GetCCAddJTbyAD();
        }
        return SingleTon<HuoWenBattleRuKouConfig>.ShareSingleTon.GetNormalAddJTbyAD();
    }
    public bool CanWatchADAddJoinTimes()
    {
        // The cap switches when ChongCiQi begins, so an exhausted player can regain ad views when
        // the phase changes.
        return this.GetWatchADAddCJJoinTimes() < this.WatchADAddCJJoinTimesMax();
    }
    public void AddWatchADAddCJJoinTimes()
    {
        this.mDataService.SetWatchADAddCJJoinTimes(this.GetWatchADAddCJJoinTimes() + 1);
    }

    public string TodayCanGetBattleCoinByZC()
    {
        return "";
    }
    public int GetCheckPointAddTimes(int currecTravelcount)
    {
        return SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenCurrentData(currecTravelcount).CheckpointAddTimes;
    }
    public int GetHuoWenCanAddShijianCishu()
    {
        return SingleTon<HuoWenBattleConfig>.ShareSingleTon.GethuoBattleAddShijianCishu();
    }
    public int GetHuoWenBattleAddShijianWhenRebirth()
    {
        return SingleTon<HuoWenBattleConfig>.ShareSingleTon.GethuoBattleAddShijianWhenRebirth();
    }
    ///火文战，开始一个关卡预先补充一次
    public int GetHuoWenBattlePreToolAddTimes()
    {
        return SingleTon<HuoWenBattleConfig>.ShareSingleTon.GethuoBattlePreToolAddTimes();
    }
    //获取火文战的剩余时间
    public long GetHuoWenZhanBSJForMil()
    {
        return SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenBattleBaseLeftSeconds();
    }


    public ICunQianGuanConfig GetCunQianGuanConfig()
    {

        // The same singleton that AddHuoDongCoin credits and that reads its state back through
        // this manager.
        return SingleTon<HolidayBossCunQianGuanConfig>.ShareSingleTon;
    }

    public string GameRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("202406EventName");
    }

    public ElmeTiaXiaoBaiModule GetBattleXiaoBaiModule() {
        return ElmeTiaXiaoBaiModule.GoodBadBuLangBattle;
    }
}

#endregion
