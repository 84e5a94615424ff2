/*
 * Keeps the player's state for a dated event on top of SunnyPlayerPrefs and the shared
 * ITimeService: JianZhu levels and level-up timers, several event currencies, fever and ten-mode
 * end times, WanXiuFu charge timers, sale counts, daily counters and an ad-wing countdown.
 * OnInitService has to run first, because it builds the GongChangHDConfigService whose level
 * tables, sale lists, goods info and base data the other methods read. Counts are stored as
 * strings made by FaLaoHuHang.JiaFaLao and read back with JieFaLaoZheng (int) or JieFaLaoChang
 * (long). Deadlines and start stamps are tick values taken from server time and kept as end, start
 * or last-date keys in the time service. ShengChan output, charge time and skip cost are computed
 * from tick differences between those stamps and the current server time, and ClearEvent deletes
 * the stored progress, sale counts and timers so a later run begins from the seeded defaults.
 */
using static JinxBlaBlaBla;
using PreviewLabs;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GongChangHDDataService : IHuoDongService, IHuoDongHomeRuKou, ILimitHuoBiBattleRuKouService, IHuoDongBattleRuKouService, ITouZiService, IHuoDongRewardService, IDaBaInGameConfig, IHuoDongInGameConfig, IHuoDongAdWingConfig
{
    /// <summary>
    /// Resolved from the shared service factory on every access, so no reference is held between
    /// calls; the end, start and last-date helpers further down all delegate to it.
    /// </summary>
    private ITimeService mTimeService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }
    /// <summary>
    /// Created in OnInitService and never reassigned afterwards; every method that reads level
    /// tables, sale lists or goods info dereferences it, so calling those before OnInitService hits
    /// a null reference.
    /// </summary>
    private GongChangHDConfigService CurGongChangHuoDongConfig;

    /// <summary>
    /// Base data taken from the config once in OnInitService; it holds the event start and close
    /// times plus the configured durations, multipliers and limits that the plain getters below
    /// hand out unchanged.
    /// </summary>
    private GongChangHDBaseData CurHuodongBaseData;

    /// <summary>
    /// Server time string captured by PauseFeverGuaJi while a fever end time lies after the
    /// ShengChan start; a non-empty value means a pause is held, and CheckPauseFeverGuaJi uses it
    /// to push the fever end back by the paused span before clearing it. Lives only in memory.
    /// </summary>
    private string PauseFeverTime;

    /// <summary>
    /// Same role as PauseFeverTime for the ten mode; it is set only when the ten-mode end time also
    /// lies after the ShengChan start.
    /// </summary>
    private string PauseFeverTenModeTime;

    /// <summary>
    /// Highest NORMALTRAVEL count the player must reach before IsUnlock reports true; the unlock
    /// tip texts print this same number.
    /// </summary>
    private static int unlockTravel = 4;

    /// <summary>
    /// Server time as a string; every use passes it through JieFaLaoChang to get ticks, so it can
    /// be compared directly with the tick values the end and start helpers store.
    /// </summary>
    private string mCurSvTime
    {
        get
        {
            return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
        }
    }

    //自己时间开始活动
    public void OnInitService()
    {
        //焊车
        CurGongChangHuoDongConfig = new GongChangHDConfigService();
        // The config must be initialised before its base data is read on the next line;
        // CurHuodongBaseData is captured here once and not refreshed by any later call in this
        // class.
        CurGongChangHuoDongConfig.IniteGongChangHDConfig();
        CurHuodongBaseData = CurGongChangHuoDongConfig.GetCurBaseData();
    }

    /// <summary>
    /// Each key property below just returns a GMKeys constant. The JZ key of a JianZhu type holds
    /// its level and also names its level-up end timer in the time service, while the matching
    /// CompelteLvUp key holds the completion flag string.
    /// </summary>
    private string JZRongQiK
    {
        get
        {
            return GMKeys.K_GCHD_JZ_P;
        }
    }

    private string JZRongCompelteLvUp
    {
        get
        {
            return GMKeys.K_GCHD_JZ_PC;
        }
    }

    private string JZBattleKey
    {
        get
        {
            return GMKeys.K_GCHD_JZ_B;
        }
    }

    private string JZBattleCompelteLvUp
    {
        get
        {
            return GMKeys.K_GCHD_JZ_BC;
        }
    }

    private string JZDianChangKey
    {
        get
        {
            return GMKeys.K_GCHD_JZ_D;
        }
    }

    private string JZDianCompelteLvUp
    {
        get
        {
            return GMKeys.K_GCHD_JZ_DC;
        }
    }

    private string JZFactoryKey
    {
        get
        {
            return GMKeys.K_GCHD_JZ_SC;
        }
    }

    private string ShengChanHuoBi
    {
        get
        {
            return GMKeys.K_GCHD_T_SC;
        }
    }

    private string PowerFixTimes
    {
        get
        {
            return GMKeys.K_GCHD_T_FP;
        }
    }

    private string ShengXianTime
    {
        get
        {
            return GMKeys.K_GCHD_SXT;
        }
    }

    private string ShengXianTenModeEndTime
    {
        get
        {
            return GMKeys.K_GCHD_SXTT;
        }
    }

    private string ShengXianTenModeOpenTimes
    {
        get
        {
            return GMKeys.K_GCHD_SXOT;
        }
    }

    private string JZFactoryCompelteLvUp
    {
        get
        {
            return GMKeys.K_GCHD_JZ_SCC;
        }
    }

    private string Key_YiDuiHuan
    {
        get
        {
            return GMKeys.K_GC_YDH_;
        }
    }

    private string KaiQiShiJian
    {
        get
        {
            return GMKeys.K_GCHD_ST;
        }
    }

    private string Key_SaleGouMaiCiShu
    {
        get
        {
            return GMKeys.K_GC_SBT_;
        }
    }

    /// <summary>
    /// Prefix keys: appending the sale number 1 or 2 gives the key for the day a limited sale
    /// starts and for its opened flag, as StartLimitSale and ClearEvent use them.
    /// </summary>
    private string key_XianShiSaleStartDay = GMKeys.K_GC_LSST_;

    private string key_XianShiSaleOpenTimes = GMKeys.K_GC_LSOT_;

    private string Key_XianShiSaleDaoJiShi
    {
        get
        {
            return GMKeys.K_GC_XSD;
        }
    }

    private string Key_AdTimes
    {
        get
        {
            return GMKeys.K_GC_ADT;
        }
    }

    /// <summary>
    /// Key for the ad-wing entry; in this class it is only deleted by ClearEvent, once from
    /// SunnyPlayerPrefs and once as a last-date key.
    /// </summary>
    private string Key_ADWingLeftTime = "K_G_AWLT";
    private string Key_IsBuyCunQianGuan
    {
        get
        {
            return GMKeys.K_GC_CQG;
        }
    }
    private string Key_IsBuyCunQianCount
    {
        get
        {
            return GMKeys.K_GC_CQC;
        }
    }

    /// <summary>
    /// Daily ad allowance in JiaFaLao form; GetJinRiShengYuAdTimes writes it back as the fresh
    /// count whenever a new day begins, giving 3 views per day.
    /// </summary>
    private string MaxAdTimes
    {
        get
        {
            return FaLaoHuHang.JiaFaLao(3);
        }
    }

    private string Key_CanTouZi
    {
        get
        {
            return GMKeys.K_GC_CTZ;
        }
    }

    private string Key_TouZiDaoJiShi
    {
        get
        {
            return GMKeys.K_GC_TZT;
        }
    }

    private string TodayIsGotFreeYuanShi
    {
        get
        {
            return GMKeys.K_G_TIGFY;
        }
    }

    private string Key_YiChuDuiHuanTimes
    {
        get
        {
            return GMKeys.K_G_YCDHT_N;
        }
    }

    /// <summary>
    /// Used both as a time-service last-date key for the daily reset and as the SunnyPlayerPrefs
    /// key that holds the diamond ChongDian count.
    /// </summary>
    private string Key_DiamondChongDianTimes = "K_G_DCDT";
    /// <summary>
    /// Public daily limit of 3 diamond ChongDian purchases; the counter methods below read and
    /// increment the count without comparing it to this value.
    /// </summary>
    public int MaxDiamondChongDianTimes = 3;
    /// <summary>
    /// Returns true with the stored KaiQiShiJian last-date once ActiveEvent has recorded it;
    /// otherwise returns false and hands back the current server time as a fallback, which
    /// GetActiveTime also returns.
    /// </summary>
    public bool GetSelfStartTime(out DateTime CurSelfTime)
    {
        DateTime cur = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (GetHaveLastDateTime(KaiQiShiJian))
        {
            CurSelfTime = GetLastDateTime(KaiQiShiJian);
            return true;
        }
        else
        {
            CurSelfTime = cur;
            return false;
        }
    }

    /// <summary>
    /// Chooses a state in a fixed order: past the global CloseTime gives AllEnd regardless of the
    /// player; with a self start, SelfEnd once GongChangBattleChiXuDays have passed since it, else
    /// Doing; without one, AllWaitStart after the global StartTime, else WaitSelfStart. Example: a
    /// self start on day 0 with 14 days configured stays Doing until day 14 and becomes SelfEnd
    /// just after.
    /// </summary>
    private HuoDongState GongChangHDCurState()
    {
        DateTime cur = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (cur > CurHuodongBaseData.CloseTime)
        {
            return HuoDongState.AllEnd;
        }
        else
        {
            DateTime CurSelfTime;
            if (GetSelfStartTime(out CurSelfTime))
            {
                if (cur > CurSelfTime.AddDays(FaLaoHuHang.JieFaLaoZheng(CurHuodongBaseData.GongChangBattleChiXuDays)))
                {
                    return HuoDongState.SelfEnd;
                }
                else
                {
                    return HuoDongState.Doing;
                }
            }
            else
            {
                if (cur > CurHuodongBaseData.StartTime)
                {
                    return HuoDongState.AllWaitStart;
                }
                else
                {
                    return HuoDongState.WaitSelfStart;
                }
            }
        }
    }

    /// <summary>
    /// Day distance from the recorded self start as mTimeService.DistanceDayLastTime reports it, or
    /// JiaFaLao(0) before activation; StartLimitSale, SetXianShiSaleStartDay and GetIsTryClothToday
    /// schedule their behaviour off this number.
    /// </summary>
    public string GetCurPassDayFromSelfStartHuoDong()
    {
        if (GetHaveLastDateTime(KaiQiShiJian))
        {
            return FaLaoHuHang.JiaFaLao(mTimeService.DistanceDayLastTime(KaiQiShiJian));
        }
        else
        {
            return FaLaoHuHang.JiaFaLao(0);
        }
    }

    /// <summary>
    /// The getters down to GetMeiRiMaxExtraBattleCount return config strings as stored; later code
    /// adds the two ShenXian durations as milliseconds, multiplies ShengChanNeedTime by 10000 into
    /// ticks and treats ChongDianNeedTime as milliseconds per DianChi block.
    /// </summary>
    public string GetShenXianChiXuTimes()
    {
        return CurHuodongBaseData.ShenXianChiXuTimes;
    }

    public string GetShenXianTenModeChiXuTimes()
    {
        return CurHuodongBaseData.ShenXianTenModeChiXuTimes;
    }

    public string GetConfigChongDianNeedMaxTimesHaoMiao()
    {
        return CurHuodongBaseData.ChongDianNeedTime;
    }

    public string GetShengChanNeedTimes()
    {
        return CurHuodongBaseData.ShengChanNeedTime;
    }

    public string GetJiaSuChiXuTimes()
    {
        return CurHuodongBaseData.JiaSuChiXuTimes;
    }

    public string GetJiaSuFanBeiXiShu()
    {
        return CurHuodongBaseData.JiaSuFanBeiXiShu;
    }

    public string GetMeiRiMaxExtraBattleCount()
    {
        return CurHuodongBaseData.ExtraMaxCount;
    }
    
    public int UnlockTravel()
    {
        return unlockTravel;
    }

    /// <summary>
    /// Compares the player's highest NORMALTRAVEL count with unlockTravel. Every call that finds
    /// the event unlocked also sends the HuoWen_Unlock statistic, so repeated checks send it
    /// repeatedly.
    /// </summary>
    public bool IsUnlock()//返回解锁结果
    {
        bool result = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL") >= UnlockTravel();
        if (result)
        {
            FlurryStatisticsGame.HuoWen_Unlock();
        }
        return result;
    }

    public string UnlockHuowenTypeLocText()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
    }

    /// <summary>
    /// Finishes a level-up: the type arrives as a JiaFaLao string and is read back with JieFaLaoZi,
    /// the stored level is raised by one and clamped at the table size, and the level-up timer of
    /// that type is deleted. Example: level 5 in a 5-entry table stays 5. The level write passes
    /// false; only the timer deletion carries needFlush.
    /// </summary>
    public void JianZhuShengJi(string jianZhuType, bool needFlush)
    {
        JianZhuType NeedShengJiJianZhu = BrireRel.EnumGetter<JianZhuType>.GetEnum(FaLaoHuHang.JieFaLaoZi(jianZhuType), 0);
        int curLevel = FaLaoHuHang.JieFaLaoZheng(GetJianZhuLevel(NeedShengJiJianZhu)) + 1;
        if (curLevel >= GetMaxLevelValue(NeedShengJiJianZhu))
        {
            curLevel = GetMaxLevelValue(NeedShengJiJianZhu);
        }
        SetJianZhuLevel(NeedShengJiJianZhu, FaLaoHuHang.JiaFaLao(curLevel),false);
        DeleteJianZhuLevelUpEndTimes(NeedShengJiJianZhu,needFlush);
    }

    /// <summary>
    /// The highest level is the number of entries in that type's level dictionary, because
    /// GetJianZhuData looks levels up by number in the same dictionaries; an enum value outside the
    /// four cases yields 0.
    /// </summary>
    public int GetMaxLevelValue(JianZhuType jianZhuType)
    {
        int MaxLevelValue = 0;
        switch (jianZhuType)
        {
            case JianZhuType.Battle:
                MaxLevelValue = CurGongChangHuoDongConfig.GetDicHeZhiGuoJianZhu().Count;
                break;


            case JianZhuType.JianZhuDianChang:
                MaxLevelValue = CurGongChangHuoDongConfig.GetDicDianChiJianZhu().Count;
                break;


            case JianZhuType.Pool:
                MaxLevelValue = CurGongChangHuoDongConfig.GetDicRongQiJianZhu().Count;
                break;


            case JianZhuType.ShengChan:
                MaxLevelValue = CurGongChangHuoDongConfig.GetCurHuoBiJianZhu().Count;
                break;
        }
        return MaxLevelValue;
    }

    /// <summary>
    /// A stored level at or above the table size counts as maximal; HaveHomePageRedPoint skips such
    /// types entirely.
    /// </summary>
    public bool isMaxLevel(JianZhuType jianZhuType)
    {
            return FaLaoHuHang.JieFaLaoZheng(GetJianZhuLevel(jianZhuType)) >= GetMaxLevelValue(jianZhuType);
    }

    /// <summary>
    /// Types without a key are ignored silently, so only the four mapped JianZhu types can be
    /// written.
    /// </summary>
    private void SetJianZhuLevel(JianZhuType jianZhuType, string LevelMi, bool needFlush)
    {
        string JZKEY = GetJianZhuKey(jianZhuType);
        if (!string.IsNullOrEmpty(JZKEY))
        {
            SunnyPlayerPrefs.SetString(JZKEY, LevelMi, needFlush);
        }
    }
    /// <summary>
    /// The first read of a type seeds level 1 in JiaFaLao form and flushes it, so a fresh or
    /// cleared event starts that type at level 1; later reads return the stored string without
    /// decoding.
    /// </summary>
    public string GetJianZhuLevel(JianZhuType jianZhuType)
    {
        string JZKEY = GetJianZhuKey(jianZhuType);
        if (!SunnyPlayerPrefs.HasKey(JZKEY))
        {
            SunnyPlayerPrefs.SetString(JZKEY, FaLaoHuHang.JiaFaLao("1"), true);
        }
        return SunnyPlayerPrefs.GetString(JZKEY);
    }


    /// <summary>
    /// Maps a JianZhu type to its level key; unmapped types get an empty string, which
    /// SetJianZhuLevel treats as nothing to do. The same key names the level-up end timer in the
    /// time service.
    /// </summary>
    private string GetJianZhuKey(JianZhuType jianZhuType)
    {
        string KEY = "";
        switch (jianZhuType)
        {
            case JianZhuType.Battle:
                KEY = JZBattleKey;
                break;

            case JianZhuType.JianZhuDianChang:
                KEY = JZDianChangKey;
                break;

            case JianZhuType.Pool:
                KEY = JZRongQiK;
                break;

            case JianZhuType.ShengChan:
                KEY = JZFactoryKey;
                break;
        }
        return KEY;
    }

    public JianZhuBaseData GetJianZhuCurLevelData(JianZhuType jianZhuType)
    {
        return GetJianZhuData(jianZhuType, GetJianZhuLevel(jianZhuType));
    }

    /// <summary>
    /// Clamps the requested level only from above, then looks it up in the matching table.
    /// TryGetValue assigns the default on a miss, so a missing level such as 0 returns null instead
    /// of the instance created at the top, which survives only for a type outside the switch.
    /// Example: level 9 with 6 Pool entries reads entry 6.
    /// </summary>
    public JianZhuBaseData GetJianZhuData(JianZhuType jianZhuType, string LevelMi)
    {
        JianZhuBaseData JianZhuData = new JianZhuBaseData();
        int JianZhuLevel = FaLaoHuHang.JieFaLaoZheng(LevelMi);
        int MaxVLaue = GetMaxLevelValue(jianZhuType);
        if (JianZhuLevel > MaxVLaue)
        {
            JianZhuLevel = MaxVLaue;
        }
        switch (jianZhuType)
        {
            case JianZhuType.Pool:
                CurGongChangHuoDongConfig.GetDicRongQiJianZhu().TryGetValue(JianZhuLevel, out JianZhuData);
                break;


            case JianZhuType.JianZhuDianChang:
                DianChiJianZhuData JinZhu;
                CurGongChangHuoDongConfig.GetDicDianChiJianZhu().TryGetValue(JianZhuLevel, out JinZhu);
                JianZhuData = JinZhu;
                break;


            case JianZhuType.Battle:
                BattleJianZhuData BattleJinZhu;
                CurGongChangHuoDongConfig.GetDicHeZhiGuoJianZhu().TryGetValue(JianZhuLevel, out BattleJinZhu);
                JianZhuData = BattleJinZhu;
                break;


            case JianZhuType.ShengChan:
                CurGongChangHuoDongConfig.GetCurHuoBiJianZhu().TryGetValue(JianZhuLevel, out JianZhuData);
                break;
        }

        return JianZhuData;
    }
    //包含boss猿的材料散掉
    public BattleJianZhuData GetCaiLiaoShanXianJinZhu(string LevelMi)
    {
        // Typed version of GetJianZhuData for the Battle table: the level is clamped to the table
        // size the same way, and a level not in the table gives null.
        int JianZhuLevel = FaLaoHuHang.JieFaLaoZheng(LevelMi);
        int MaxVLaue = GetMaxLevelValue(JianZhuType.Battle);
        if (JianZhuLevel > MaxVLaue)
        {
            JianZhuLevel = MaxVLaue;
        }
        BattleJianZhuData data;
        CurGongChangHuoDongConfig.GetDicHeZhiGuoJianZhu().TryGetValue(JianZhuLevel, out data);
        return data;
    }
    //不包含boss猿的材料散掉
    public DianChiJianZhuData GetDianChiJinZhu(string LevelMi)
    {
        // Typed version of GetJianZhuData for the JianZhuDianChang table, with the same upper
        // clamp and null for a level not in the table.
        int JianZhuLevel = FaLaoHuHang.JieFaLaoZheng(LevelMi);
        int MaxVLaue = GetMaxLevelValue(JianZhuType.JianZhuDianChang);
        if (JianZhuLevel > MaxVLaue)
        {
            JianZhuLevel = MaxVLaue;
        }
        DianChiJianZhuData data;
        CurGongChangHuoDongConfig.GetDicDianChiJianZhu().TryGetValue(JianZhuLevel, out data);
        return data;
    }

    /// <summary>
    /// DianChi data for the currently stored JianZhuDianChang level; SetWanXiuFuEndTimes and
    /// GetFirstWanXiuFuLeftTime read DianChiKuaiCount and ShengJiDaDaoValue from it.
    /// </summary>
    public DianChiJianZhuData GetCurLevelDianChiJinZhu()
    {
        return GetDianChiJinZhu(GetJianZhuLevel(JianZhuType.JianZhuDianChang));
    }

    /// <summary>
    /// Maps each JianZhu type to the key of its completion flag; an unmapped type gets an empty
    /// string.
    /// </summary>
    private string GetJianZhuLvUpIsCompleteKey(JianZhuType jianZhuType)
    {
        string KEY = "";
        switch (jianZhuType)
        {
            case JianZhuType.Battle:
                KEY = JZBattleCompelteLvUp;
                break;

            case JianZhuType.JianZhuDianChang:
                KEY = JZDianCompelteLvUp;
                break;

            case JianZhuType.Pool:
                KEY = JZRongCompelteLvUp;
                break;

            case JianZhuType.ShengChan:
                KEY = JZFactoryCompelteLvUp;
                break;
        }

        return KEY;

    }
    /// <summary>
    /// Stores the caller's flag string exactly as given; the JianZhu type arrives in JiaFaLao form
    /// and is turned into the enum the same way as in JianZhuShengJi.
    /// </summary>
    public void SetisCompleteShengJi(string jianZhuType, string isCJiaMstr, bool needFlush)
    {
        JianZhuType NeedShengJiJianZhu = BrireRel.EnumGetter<JianZhuType>.GetEnum(FaLaoHuHang.JieFaLaoZi(jianZhuType), 0);
        string JZKEy = GetJianZhuLvUpIsCompleteKey(NeedShengJiJianZhu);
        if (!string.IsNullOrEmpty(JZKEy))
        {
            SunnyPlayerPrefs.SetString(JZKEy, isCJiaMstr,needFlush);
        }
    }

    /// <summary>
    /// Seeds and flushes JiaFaLao("238") when no flag exists yet, then returns the stored string
    /// without decoding it.
    /// </summary>
    public string GetisCompleteShengJi(JianZhuType jianZhuType)
    {
        string JZKEy = GetJianZhuLvUpIsCompleteKey(jianZhuType);
        if (!SunnyPlayerPrefs.HasKey(JZKEy))
        {
            SunnyPlayerPrefs.SetString(JZKEy, FaLaoHuHang.JiaFaLao("238"), true);
        }
        return SunnyPlayerPrefs.GetString(JZKEy);
    }


    /// <summary>
    /// Level-up deadline is server now plus the current level's LevelUpTimes added with AddTicks,
    /// so that config value is read as ticks, stored under the type's key. Example: LevelUpTimes
    /// 600000000 puts the end 60 seconds after now.
    /// </summary>
    public void SetJianZhuLevelUpTotleEndTimes(JianZhuType Type,bool needFlush)
    {
        long ShenjiNeedTicks = FaLaoHuHang.JieFaLaoChang(GetJianZhuData(Type, GetJianZhuLevel(Type)).LevelUpTimes);
        DateTime SvCurTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        ShenjiNeedTicks = SvCurTime.AddTicks(ShenjiNeedTicks).Ticks;
        SetEndTimes(GetJianZhuKey(Type), FaLaoHuHang.JiaFaLao(ShenjiNeedTicks.ToStringEX()),needFlush);
    }

    private bool GetJianZhuLevelUpEndTime(JianZhuType Type, out string JiaMTicks)
    {
        return GetEndTimeMi(GetJianZhuKey(Type), out JiaMTicks);
    }


    /// <summary>
    /// Remaining ticks to the stored deadline through GetCurLeftTime; the value becomes zero or
    /// negative once the deadline passes, which HaveHomePageRedPoint reads as a finished level-up.
    /// Returns false with an empty string when no timer exists.
    /// </summary>
    public bool GetJianZhuLevelUpLeftTime(JianZhuType Type, out string JiaMTicks)
    {
        string EndTime;
        if (GetJianZhuLevelUpEndTime(Type, out EndTime))
        {
            JiaMTicks = GetCurLeftTime(EndTime);
            return true;
        }
        JiaMTicks = "";
        return false;
    }

    /// <summary>
    /// Moves the deadline earlier by the given tick count; without a running timer nothing is
    /// written. The new end can fall before now, which then gives a negative remaining time.
    /// </summary>
    public void ReduceJianZhuEndTime(JianZhuType Type, string JiaMiTicks,bool needFlush)
    {
        string EndTime;
        if (GetJianZhuLevelUpEndTime(Type, out EndTime))
        {
            long EndTimes = FaLaoHuHang.JieFaLaoChang(EndTime);
            EndTimes -= FaLaoHuHang.JieFaLaoChang(JiaMiTicks);
            SetEndTimes(GetJianZhuKey(Type), FaLaoHuHang.JiaFaLao(EndTimes.ToStringEX()),needFlush);
        }
    }

    public void DeleteJianZhuLevelUpEndTimes(JianZhuType Type,bool needFlush)
    {
        DeleteEndTimes(GetJianZhuKey(Type),needFlush);
    }

    /// <summary>
    /// Price for skipping the running level-up, computed by GetSkipTimeNeedHuoBi from the remaining
    /// ticks; an empty string when no timer exists.
    /// </summary>
    public string GetJianZhuSkipNeedHuoBiCount(JianZhuType Type)
    {
        string LeftTime;
        if (GetJianZhuLevelUpLeftTime(Type, out LeftTime))
        {
            return GetSkipTimeNeedHuoBi(LeftTime);
        }
        return "";
    }

    /// <summary>
    /// Per-cycle ShengChan value from the current ShengChan level data, multiplied by 30 while the
    /// ten-mode end time still lies ahead of server now. Example: a value of 4 becomes 120 during
    /// the ten mode.
    /// </summary>
    public string GetEveryTimeGetCoin()
    {
        string endtime;
        if (GetShenXianTenModeEndTimeMi(out endtime))
        {
            DateTime Curtime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            long endTimes = FaLaoHuHang.JieFaLaoChang(endtime);
            if (Curtime.Ticks < endTimes)
            {
                return FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetJianZhuCurLevelData(JianZhuType.ShengChan).ShengJiDaDaoValue) * 30);
            }
        }
        return GetJianZhuCurLevelData(JianZhuType.ShengChan).ShengJiDaDaoValue;
    }


    /// <summary>
    /// GetShengChanStartTime creates a start stamp if none exists. The current server time is
    /// captured as the pause moment when the fever end lies after the ShengChan start, and for the
    /// ten mode too when its end also lies after that start. The result also counts a pause left
    /// over from an earlier call, and RefreshStartShengChanTimesAndJiBI settles nothing while one
    /// is held.
    /// </summary>
    public bool PauseFeverGuaJi()
    {
        string FBStartTime;
        //注意 生产货币已经在玩家点击残忍离开的时候才在结算产币
        if (GetShengChanStartTime(out FBStartTime))
        {
            long ShengChanStartTimes = FaLaoHuHang.JieFaLaoChang(FBStartTime);
            string  endtime;
            if (GetShenXianJiaSuEndTimeMi(out endtime))
            {
                long endTimes = FaLaoHuHang.JieFaLaoChang(endtime);
                if (endTimes > ShengChanStartTimes)
                {
                    string CurTime = mCurSvTime;
                    PauseFeverTime = CurTime;
                    string  endtimeTen;
                    if (GetShenXianTenModeEndTimeMi(out endtimeTen))
                    {
                        long endTimesTenmode = FaLaoHuHang.JieFaLaoChang(endtimeTen);
                        if (endTimesTenmode > ShengChanStartTimes)
                        {
                            PauseFeverTenModeTime = CurTime;
                        }
                    }
                }
            }
        }
        return !string.IsNullOrEmpty(PauseFeverTime) || !string.IsNullOrEmpty(PauseFeverTenModeTime);
    }

    /// <summary>
    /// Resumes after PauseFeverGuaJi: for each held pause the matching end time is pushed later by
    /// the time spent paused and the pause is cleared. Example: paused at 10:00:00 with a fever
    /// ending at 10:05:00 and resumed at 10:01:30, the end becomes 10:06:30. When anything resumed,
    /// the ShengChan start is reset to now with a flush, so ShengChan counts from the resume
    /// moment.
    /// </summary>
    public bool CheckPauseFeverGuaJi()
    {
        bool result = false;
        DateTime Curtime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (!string.IsNullOrEmpty(PauseFeverTime))
        {
            DateTime oldTime = new DateTime(FaLaoHuHang.JieFaLaoChang(PauseFeverTime));
            TimeSpan subtime = Curtime.Subtract(oldTime);
            string endtime;
            if (GetShenXianJiaSuEndTimeMi(out endtime))
            {
                DateTime FeverTime = new DateTime(FaLaoHuHang.JieFaLaoChang(endtime));

                FeverTime = FeverTime.AddMilliseconds(subtime.TotalMilliseconds);
                // Written without a flush; the RefreshStartShengChanTimes call at the end passes
                // true.
                SetEndTimes(ShengXianTime, FaLaoHuHang.JiaFaLao(FeverTime.Ticks),false);
                
            }
            PauseFeverTime = "";
            result = true;
        }
        if (!string.IsNullOrEmpty(PauseFeverTenModeTime))
        {
            DateTime oldTime = new DateTime(FaLaoHuHang.JieFaLaoChang(PauseFeverTenModeTime));
            TimeSpan subtime = Curtime.Subtract(oldTime);
            string endtime;
            if (GetShenXianTenModeEndTimeMi(out endtime))
            {
                DateTime FeverTime = new DateTime(FaLaoHuHang.JieFaLaoChang(endtime));

                FeverTime = FeverTime.AddMilliseconds(subtime.TotalMilliseconds);
                SetEndTimes(ShengXianTenModeEndTime, FaLaoHuHang.JiaFaLao(FeverTime.Ticks),false);
               
            }
            PauseFeverTenModeTime = "";
            result = true;
        }
        if (result)
        {
            RefreshStartShengChanTimes(true);
        }
        return result;
    }
    
    /// <summary>
    /// Turns elapsed ShengChan time into WaitDuiHuanB coins and then restarts the ShengChan clock.
    /// The elapsed ticks are split into a plain part earning one EachTimeNum per cycle, a fever
    /// part earning JiaSuFanBeiXiShu per cycle and a ten-mode part earning 30 times that rate, and
    /// the total is capped by the Pool's free space. Nothing runs while a pause is held or after
    /// the battle end.
    /// </summary>
    public void RefreshStartShengChanTimesAndJiBI()
    {
        if (!string.IsNullOrEmpty(PauseFeverTime) || !string.IsNullOrEmpty(PauseFeverTenModeTime))//比如现在还在试玩 还没有开始生产货币
        {
            return;
        }
        if (IsEndBattle())
        {
            return;
        }
        string FBStartTime;
        if ( GetShengChanCurGuoTimes(out FBStartTime))
        {
            long NormalPassTimes = FaLaoHuHang.JieFaLaoChang(FBStartTime);
            // Cycle length in ticks: the configured value times 10000, the number of DateTime
            // ticks in one millisecond.
            long SCStances = FaLaoHuHang.JieFaLaoChang(GetShengChanNeedTimes()) * 10000;
            long SCStancesNormal = SCStances;
            int fanbeixishu = FaLaoHuHang.JieFaLaoZheng(GetJiaSuFanBeiXiShu());


            string  endtime;
            bool haveNormalFevertimes = GetShenXianJiaSuEndTimeMi(out endtime);
            long normalTimes = 0;
            long allpassTimes = NormalPassTimes;
            long EtClickTimes = 0;
            // When any fever end time is stored, even one already past, settling may start after a
            // shorter span: one cycle divided by the multiplier.
            if (haveNormalFevertimes)
            {
                SCStancesNormal = SCStances / fanbeixishu;
            }

            // Until more than that span has passed, nothing is settled and the start stamp is left
            // alone, so elapsed time keeps growing between calls.
            if (NormalPassTimes> SCStancesNormal)
            {
                DateTime CurTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
                //带双倍时间分双倍和默认2个部分
                //普通6倍时间分3个部分
                string StartTimes;
                if (GetShengChanStartTime(out StartTimes))
                {
                    long StartTicks = FaLaoHuHang.JieFaLaoChang(StartTimes);
                    // The fever part runs from the ShengChan start to the fever end, capped at the
                    // elapsed time, and the plain part is what remains; the ten-mode span,
                    // measured the same way from the start, is then taken out of the fever part.
                    if (haveNormalFevertimes)
                    {
                        long FevertimesTicks = FaLaoHuHang.JieFaLaoChang(endtime);
                        if (FevertimesTicks > StartTicks)
                        {
                            normalTimes = FevertimesTicks - StartTicks;
                            if (normalTimes > NormalPassTimes)
                            {
                                normalTimes = NormalPassTimes;
                            }
                            allpassTimes -= normalTimes;
                            string  endtimeT;
                            if (GetShenXianTenModeEndTimeMi(out endtimeT))
                            {
                                long endTimes = FaLaoHuHang.JieFaLaoChang(endtimeT);
                                if (endTimes > StartTicks)
                                {
                                    EtClickTimes = endTimes - StartTicks;
                                    if (EtClickTimes > NormalPassTimes)
                                    {
                                        EtClickTimes = NormalPassTimes;
                                    }
                                    normalTimes-= EtClickTimes;
                                }
                            }
                        }
                    }
                }

                // Worked example: cycle 60 s, multiplier 2, 150 s elapsed, fever ended 100 s after
                // the start, no ten mode. Plain 50 s gives (int)(50/60) = 0 cycles and fever 100 s
                // gives (int)(100/60*2) = 3, so 3 times EachTimeNum. Each part truncates
                // separately, and restarting the clock afterwards does not carry the unconverted
                // remainders over.
                int EachTimeNum = FaLaoHuHang.JieFaLaoZheng(GetJianZhuCurLevelData(JianZhuType.ShengChan).ShengJiDaDaoValue);
                int SCHuoBiCount = 0;
                if (allpassTimes > 0)
                {
                    SCHuoBiCount += (int)((allpassTimes * 1f) / SCStances) * EachTimeNum;
                }
                
                if (normalTimes > 0)
                {
                    SCHuoBiCount += (int)((normalTimes*1f) / SCStances* fanbeixishu) * EachTimeNum;
                }

                if (EtClickTimes > 0)
                {
                    SCHuoBiCount += (int)((EtClickTimes * 1f) / SCStances * fanbeixishu) * EachTimeNum * 30;
                }
                // Cap is the Pool level's ShengJiDaDaoValue minus the coins already waiting; with
                // 3600 capacity and 3500 waiting, at most 100 are added.
                int maxCoinCount = FaLaoHuHang.JieFaLaoZheng(GetJianZhuCurLevelData(JianZhuType.Pool).ShengJiDaDaoValue)
                    - FaLaoHuHang.JieFaLaoZheng(GetWaitGetDuiHuanCoin());
                if (SCHuoBiCount > maxCoinCount)
                {
                    SCHuoBiCount = maxCoinCount;
                }

                AddGongChangWaitGetDuiHuanCoin(FaLaoHuHang.JiaFaLao(SCHuoBiCount),false);
                // Both this restart and the coin write above pass false for flushing.
                RefreshStartShengChanTimes(false);
            }
            
        }
    }

    /// <summary>
    /// Stamps the ShengChan start with the time service's current time; the settling and pause
    /// methods call it after each settlement or resume.
    /// </summary>
    public void RefreshStartShengChanTimes(bool needFlush)
    {
        SetStartTimeMi(ShengChanHuoBi,needFlush);
    }

    /// <summary>
    /// Creates a start stamp with a flush when none exists, then reads it again, so the result
    /// reflects the stamp just written.
    /// </summary>
    private bool GetShengChanStartTime(out string StartTimes)
    {
        if (!GetStartTimeMi(ShengChanHuoBi, out StartTimes))
        {
            RefreshStartShengChanTimes(true);
        }

        return GetStartTimeMi(ShengChanHuoBi, out StartTimes);
    }

    /// <summary>
    /// Elapsed ticks since the ShengChan start as the time service computes them for that key, read
    /// before GetShengChanStartTime may create a missing stamp. A negative value means current time
    /// is earlier than the stored start, and onGuaJiGaiShiJian listeners receive that start as a
    /// DateTime. Returns true whenever a start stamp exists, including the negative case.
    /// </summary>
    public bool GetShengChanCurGuoTimes(out string JiaMTicks)
    {
        JiaMTicks = GetCurPassTimeBySaveKey(ShengChanHuoBi);

        string StartTimes;
        if (GetShengChanStartTime(out StartTimes))
        {
            if (FaLaoHuHang.JieFaLaoChang(JiaMTicks)<0)
            {
                onGuaJiGaiShiJian?.Invoke(new DateTime(FaLaoHuHang.JieFaLaoChang(StartTimes)));
            }
            return true;
        } 
        return false;
    }


    public void DeleteShenChanStartTimes(bool needFlush)
    {
        DeleteStartTimes(ShengChanHuoBi,needFlush);
    }

    /// <summary>
    /// Deadline for a full WanXiuFu: ChongDianNeedTime milliseconds per DianChi block times
    /// DianChiKuaiCount, scaled by the missing share of GetCurDianLiang, added to server now.
    /// Example: 60000 ms, 5 blocks, 30 of 100: 300000 × 0.7 = 210000 ms, so the end is 210 s ahead.
    /// A full value gives a share of zero and an end of now.
    /// </summary>
    public void SetWanXiuFuEndTimes(bool needFlush)
    {
        int leftTotleTime;
        leftTotleTime = FaLaoHuHang.JieFaLaoZheng(GetCurLevelDianChiJinZhu().DianChiKuaiCount);
        long NeedFevertimes = FaLaoHuHang.JieFaLaoChang(GetConfigChongDianNeedMaxTimesHaoMiao());
        NeedFevertimes *= leftTotleTime;


        int curDianLinagInt = FaLaoHuHang.JieFaLaoZheng(GetCurDianLiang());
        int dianlliangMaxINt = FaLaoHuHang.JieFaLaoZheng(GetJianZhuCurLevelData(JianZhuType.JianZhuDianChang).ShengJiDaDaoValue);


        float BaiFennumber = 1 - (curDianLinagInt * 1f / dianlliangMaxINt);

        long ShenjiNeedTicks = System.Convert.ToInt64(NeedFevertimes * BaiFennumber);
        DateTime SvCurTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        ShenjiNeedTicks = SvCurTime.AddMilliseconds(ShenjiNeedTicks).Ticks;
        SetEndTimes(PowerFixTimes, FaLaoHuHang.JiaFaLao(ShenjiNeedTicks.ToStringEX()), needFlush);//利用时间戳来加密存储
    }

    private bool GetWanXiuFuEndTime(out string EndTimes)
    {
        return GetEndTimeMi(PowerFixTimes, out EndTimes);
    }


    public void DeleteWanXiuFuEndTime(bool needFlush)
    {
        DeleteEndTimes(PowerFixTimes,needFlush);
    }

    /// <summary>
    /// Remaining ticks to the WanXiuFu deadline, negative once it has passed;
    /// GetCurWanXiuFuLeftTime below computes exactly the same result.
    /// </summary>
    public bool GetWanXiuFuLeftTime(out string JiaMTicks)
    {
        string EndTime;
        if (GetWanXiuFuEndTime(out EndTime))
        {
            JiaMTicks = GetCurLeftTime(EndTime);
            return true;
        }
        JiaMTicks = "";
        return false;
    }

    /// <summary>
    /// Time to refill only the first block, and only while a WanXiuFu deadline exists. One block is
    /// the level's ShengJiDaDaoValue divided by DianChiKuaiCount with integer division; if
    /// GetCurDianLiang already exceeds it the method returns false. Duration is per-block
    /// milliseconds times the missing share, times 10000 for ticks. Example: 100 total, 5 blocks,
    /// current 5, 60000 ms: block 20, share 0.75, 45000 ms = 450000000 ticks.
    /// </summary>
    public bool GetFirstWanXiuFuLeftTime(out string JiaMTicks)
    {
   
            if (GetWanXiuFuEndTime(out string EndTime))
            {
                DianChiJianZhuData data = GetCurLevelDianChiJinZhu();
                int totleCount = FaLaoHuHang.JieFaLaoZheng(data.DianChiKuaiCount);
                int NeedShiCount = FaLaoHuHang.JieFaLaoZheng(data.ShengJiDaDaoValue) / totleCount;
                int curDianLinagInt = FaLaoHuHang.JieFaLaoZheng(GetCurDianLiang());

                if(NeedShiCount < curDianLinagInt)
                {
                    JiaMTicks = "";
                    return false;
                }

                long LefeTimseMaxMiao = FaLaoHuHang.JieFaLaoChang(GetConfigChongDianNeedMaxTimesHaoMiao());

                //耗时长度
                float BaiFennumber = 1 - (curDianLinagInt * 1f / NeedShiCount);
                long Totletimes = System.Convert.ToInt64(LefeTimseMaxMiao * BaiFennumber) * 10000;

                JiaMTicks = FaLaoHuHang.JiaFaLao(Totletimes);
                return true;
            }
            JiaMTicks = "";
            return false;
        }
    

    public bool GetCurWanXiuFuLeftTime(out string JiaMTicks)
    {
        string EndTime;
        if (GetWanXiuFuEndTime(out EndTime))
        {
            JiaMTicks = GetCurLeftTime(EndTime);
            return true;
        }
        JiaMTicks = "";
        return false;
    }

    /// <summary>
    /// Price for skipping the first-block refill; with the 45 s example of GetFirstWanXiuFuLeftTime
    /// the minute count truncates to 0 and the minimum of 10 applies. An empty string when no
    /// deadline exists or the first block is already exceeded.
    /// </summary>
    public string SkipChongDianNeedFeiYong()
    {
        string LeftTime;
        if (GetFirstWanXiuFuLeftTime(out LeftTime))
        {
            return GetSkipTimeNeedHuoBi(LeftTime);
        }
        return "";
    }
    #region 钻石购买充电
    /// <summary>
    /// Daily counter: when the time service reports a new day since the stamp it restamps, stores
    /// JiaFaLao(0) and returns it; otherwise the stored string is returned. Both reset writes
    /// flush.
    /// </summary>
    public string GetCurDiamondChongDianTimes()
    {
        if (mTimeService.IsAfterLastTime( Key_DiamondChongDianTimes))
        {
            mTimeService.SetLastDateTime(Key_DiamondChongDianTimes,true);
            string FaLaoTimes = FaLaoHuHang.JiaFaLao(0);
            SunnyPlayerPrefs.SetString(Key_DiamondChongDianTimes, FaLaoTimes,true);
            return FaLaoTimes;
        } 
        else
        {
            return SunnyPlayerPrefs.GetString(Key_DiamondChongDianTimes);
        }
    }

    /// <summary>
    /// Reads through GetCurDiamondChongDianTimes, so a count from an earlier day is reset before
    /// the increment is stored and flushed.
    /// </summary>
    public void AddCurDiamondChongDianTimes()
    {
        int oldnumber = FaLaoHuHang.JieFaLaoZheng(GetCurDiamondChongDianTimes());
        SunnyPlayerPrefs.SetString(Key_DiamondChongDianTimes, FaLaoHuHang.JiaFaLao(oldnumber + 1),true);
    }
    #endregion

    /// <summary>
    /// Stamps ShengXianTime as a last-date key; CanShowShenXian then waits until the time service
    /// reports a later day.
    /// </summary>
    public void SetShenXianComing(bool needFlush)
    {
        SetLastTime(ShengXianTime, needFlush);
    }

    //是否到了第一次出现神仙的的时候
    public bool CanShowShenXian()
    {
        // False after the battle end, before the XiaoBai module is complete, or when no DuiHuan
        // budget is left (LessCanLingQuDuiHuanBi at or below 0). Otherwise true on the first
        // occasion, when no stamp exists, and afterwards once a new day has begun since the stamp.
        if(IsEndBattle())
        {
            return false;
        }
        if (!ElmeTiaNeiHan.GetXiaoBaiAllWan(GetXiaoBaiModule()))
        {
            return false;
        }
        if (LessCanLingQuDuiHuanBi()<=0)
        {
            return false;
        }
        if (!GetHaveLastDateTime(ShengXianTime))
        {
            return true;
        }
        return GetisAfterDayByLastData(ShengXianTime);
    }

    /// <summary>
    /// Starts a fever: the end is now plus ShenXianChiXuTimes milliseconds, written without a
    /// flush, and the ten-mode openings counter is set to 3 with the caller's flush. Example:
    /// 300000 ms puts the end five minutes ahead.
    /// </summary>
    public void RefreshShenXianJiaSuEndTime(bool needFlush)
    {
        long LBianTicks = FaLaoHuHang.JieFaLaoChang(GetShenXianChiXuTimes());
        DateTime SvCurTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        LBianTicks = SvCurTime.AddMilliseconds(LBianTicks).Ticks;
        SetEndTimes(ShengXianTime, FaLaoHuHang.JiaFaLao(LBianTicks),false);
        SetShenXianTenModeOpenTimes(FaLaoHuHang.JiaFaLao(3), needFlush);
    }

    private bool GetShenXianJiaSuEndTimeMi(out string JiaMTicks)
    {
        return GetEndTimeMi(ShengXianTime, out JiaMTicks);
    }

    /// <summary>
    /// Remaining fever ticks, negative after the end; false with an empty string when no fever end
    /// is stored.
    /// </summary>
    public bool GetShenXianJiaSuEndLeftTimes(out string JiaMTicks)
    {
        string  endtime;
        if(GetShenXianJiaSuEndTimeMi(out endtime))
        {
            JiaMTicks = GetCurLeftTime(endtime);
            return true;
        }
        JiaMTicks = "";
        return false;
    }


    /// <summary>
    /// True while CanShowShenXian holds and SunnyPlayerPrefs has no entry under ShengXianTime;
    /// SetIsShowShenXianTipWindow writes an int under that same key.
    /// </summary>
    public bool CanShowShenXianTipWindow()
    {
        //神仙出现就会显示出来神仙界面
        if (CanShowShenXian() && !SunnyPlayerPrefs.HasKey(ShengXianTime))
        {
            return true;
        }
        return false;
    }

    public void SetIsShowShenXianTipWindow(bool needFlush)
    {
        SunnyPlayerPrefs.SetInt(ShengXianTime, 0,needFlush);
    }

    /// <summary>
    /// Decrements the counter that RefreshShenXianJiaSuEndTime sets to 3; the counter is read and
    /// written here without a range check, and an unset count reads as 0.
    /// </summary>
    public void UseShenXianTenModeOpenTimes(bool needFlush)
    {
        int Times= FaLaoHuHang.JieFaLaoZheng(GetShenXianTenModeOpenTimes());
        SetShenXianTenModeOpenTimes(FaLaoHuHang.JiaFaLao(Times-1),needFlush);
    }

    /// <summary>
    /// A missing or empty count reads as JiaFaLao(0).
    /// </summary>
    public string GetShenXianTenModeOpenTimes()
    {
        string Times = SunnyPlayerPrefs.GetString(ShengXianTenModeOpenTimes);
        if (string.IsNullOrEmpty(Times))
        {
            return FaLaoHuHang.JiaFaLao(0);
        }
        return Times;
    }

    private void SetShenXianTenModeOpenTimes(string timesMi,bool needFlush)
    {
        SunnyPlayerPrefs.SetString(ShengXianTenModeOpenTimes, timesMi,needFlush);
    }

    /// <summary>
    /// Ten-mode end is now plus ShenXianTenModeChiXuTimes milliseconds; while it lies ahead,
    /// GetEveryTimeGetCoin and the ShengChan settling apply the factor of 30.
    /// </summary>
    public void RefreshShenXianTenModeEndTime(bool needFlush)
    {
        long LBianTicks = FaLaoHuHang.JieFaLaoChang(GetShenXianTenModeChiXuTimes());
        DateTime SvCurTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        LBianTicks = SvCurTime.AddMilliseconds(LBianTicks).Ticks;
        SetEndTimes(ShengXianTenModeEndTime, FaLaoHuHang.JiaFaLao(LBianTicks),needFlush);
    }

    private bool GetShenXianTenModeEndTimeMi(out string JiaMTicks)
    {
        return GetEndTimeMi(ShengXianTenModeEndTime, out JiaMTicks);
    }

    public bool GetShenXianTenModeEndLeftTimes(out string JiaMTicks)
    {
        string endtime;
        if (GetShenXianTenModeEndTimeMi(out endtime))
        {
            JiaMTicks = GetCurLeftTime(endtime);
            return true;
        }
        JiaMTicks = "";
        return false;
    }

    /// <summary>
    /// Thin wrappers over ITimeService: end times are absolute tick values stored per key, start
    /// times are stamped by the service itself, and last-date keys back the once-per-day checks.
    /// </summary>
    private void SetEndTimes(string Key, string JiaTicks,bool needFlush)
    {
        mTimeService.SetEndTime(Key, JiaTicks, needFlush);
    }

    private void DeleteEndTimes(string Key,bool needFlush)
    {
        mTimeService.ShanChuJieShuTimeKEY(Key,needFlush);
    }

    /// <summary>
    /// Public pass-throughs that move a stored end, start or last-date entry from one key to
    /// another inside the time service.
    /// </summary>
    public void ChangeEndTime(string original, string target)
    {
        mTimeService.ChangeEndTime(original, target);
    }

    private bool GetEndTimeMi(string Key, out string JiaMTicks)
    {
        return mTimeService.GetEndTime(Key, out JiaMTicks);
    }


    /// <summary>
    /// End ticks minus server-now ticks in JiaFaLao form; positive while the deadline is pending,
    /// zero or negative once it is due.
    /// </summary>
    private string GetCurLeftTime(string EndTimeJiaMiTicks)
    {
        long SvCurTime = FaLaoHuHang.JieFaLaoChang(mCurSvTime);

        return FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoChang(EndTimeJiaMiTicks)-SvCurTime);
    }

    //开始时间开始计时
    private bool GetStartTimeMi(string Key, out string JiaMTicks)
    {
        return mTimeService.GetStartTime(Key, out JiaMTicks);
    }

    private void SetStartTimeMi(string Key,  bool needFlush)
    {
        mTimeService.SetStartTime(Key, needFlush);
    }

    public void ChangeStartTime(string original, string target)
    {
        mTimeService.ChangeStartTime(original, target);
    }


    private void DeleteStartTimes(string Key, bool needFlush)
    {
        mTimeService.ShanChuKaiShiTimeKEY(Key,needFlush);
    }

    /// <summary>
    /// Callers pass the plain key despite the parameter name; the time service returns the time
    /// elapsed since that key's start stamp, which the ShengChan settling compares with tick spans.
    /// </summary>
    private string GetCurPassTimeBySaveKey(string StartTimeJiaMiTicks)
    {
        return  mTimeService.GetCurPassTimeBySaveKey(StartTimeJiaMiTicks);
    }


    private void SetLastTime(string Key, bool needFlush)
    {
        mTimeService.SetLastDateTime(Key, needFlush);
    }

    private DateTime GetLastDateTime(string key)
    {
        return mTimeService.GetLastDateTime(key);
    }

    private bool GetHaveLastDateTime(string key)
    {
        return mTimeService.isHasLastDateTimeKey(key);
    }

    /// <summary>
    /// Wraps mTimeService.IsAfterLastTime, which the daily reset methods in this class use as the
    /// test that a new day has begun since the stamp under the key.
    /// </summary>
    private bool GetisAfterDayByLastData(string Key)
    {
        return mTimeService.IsAfterLastTime(Key);
    }


    private void DeletLastTimeKEY(string Key, bool needFlush)
    {
        mTimeService.DeletLastTimeKEY(Key,needFlush);
    }
    public void ChangeLastTimeKEY(string original, string target)
    {
        mTimeService.ChangeLastDateTime(original, target);
    }

    public DuiHuanListInOrder<GongChangDuiHuanData> GetDicDuiJiangLi()
    {
        return CurGongChangHuoDongConfig.GetDicDuiJiangLi();
    }
    public List<GongChangYiChuDuiHuanData> GetYiChuDuiHuanList()
    {
        return CurGongChangHuoDongConfig.GetYiChuDuiHuanList();
    }
    /// <summary>
    /// Remaining DuiHuan budget: the config's GetMaxCost minus the coins already recorded under
    /// YiLingQuDuiHuanB. Example: max 5000 with 4200 recorded leaves 800.
    /// </summary>
    public int LessCanLingQuDuiHuanBi()
    {
        int MaxNeedBi = FaLaoHuHang.JieFaLaoZheng(CurGongChangHuoDongConfig.GetMaxCost());
        int LingQuBi = FaLaoHuHang.JieFaLaoZheng(GetLingQuDuiHuanCoin());
        return MaxNeedBi - LingQuBi;

    }

    /// <summary>
    /// Returns the stored marker for the ID, or a fresh random value in [0, 5555) when none exists;
    /// that random value can never equal the 6666 that SetYiDuiHuanJiangLi writes and
    /// HaveDuiHuanPageRedPoint checks for.
    /// </summary>
    public string YiDuiHuanJiangLi(int ID)
    {
        string KEY = Key_YiDuiHuan + ID.ToString();
        if (SunnyPlayerPrefs.HasKey(KEY))
        {
            return SunnyPlayerPrefs.GetString(KEY);
        }
        return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0,5555));
    }

    public void SetYiDuiHuanJiangLi(int ID, bool needFlush)
    {
        string KEY = Key_YiDuiHuan + ID.ToString();
        SunnyPlayerPrefs.SetString(KEY, FaLaoHuHang.JiaFaLao(6666),needFlush);
    }

    /// <summary>
    /// Per-ID count kept under the YiChu prefix plus the ID, JiaFaLao(0) when absent.
    /// </summary>
    public string YiChuDuiHuanTimes(int ID)
    {
        string KEY = Key_YiChuDuiHuanTimes + ID.ToString();
        if (SunnyPlayerPrefs.HasKey(KEY))
        {
            return SunnyPlayerPrefs.GetString(KEY);
        }
        return FaLaoHuHang.JiaFaLao(0);
    }

    /// <summary>
    /// Reads both the stored count and AddTimes back to ints, adds them and flushes the sum;
    /// AddTimes must already be in JiaFaLao form.
    /// </summary>
    public void AddYiChuDuiHuanTimes(int ID, string AddTimes)
    {
        int curvalue = FaLaoHuHang.JieFaLaoZheng(YiChuDuiHuanTimes(ID));
        int Plusvalue = FaLaoHuHang.JieFaLaoZheng(AddTimes);
        string KEY = Key_YiChuDuiHuanTimes + ID.ToString();
        SunnyPlayerPrefs.SetString(KEY, FaLaoHuHang.JiaFaLao(curvalue + Plusvalue),true);
    }


    #region IHuoDongHomeRuKou

    /// <summary>
    /// Replaces the name key and the role config; a non-null RoleConfig then wins over the event
    /// config in the model info, dialog name and try-on getters.
    /// </summary>
    public void UpdateHuoDongConfig(HuoDongConfig.Config config)
    {
        this.GameRuKouNameKey = config.GameRuKouNameKey;
        this.HuoDongRoleConfig = config.RoleConfig;
    }

    public HuoDongRoleConfig HuoDongRoleConfig { get; private set;}

    //主页入口的名称
    public string GameRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(GameRuKouNameKey);
    }

    
    // 获取节日名字
    public string GetEventName()
    {
        return CurHuodongBaseData.EventName;
    }

    // 获取节日开始时间
    public DateTime StartActiveTime()
    {
        return CurHuodongBaseData.StartTime;
    }

    // 获取节日结束时间
    public DateTime EndActiveTime()
    {
        return CurHuodongBaseData.CloseTime;
    }

    /// <summary>
    /// Open strictly between start and close: IsNotStartActiveEvent holds up to and including the
    /// start tick, IsStopActiveEvent from the close tick onward.
    /// </summary>
    public bool CanActiveEvent()
    {
        return !IsNotStartActiveEvent() && !IsStopActiveEvent();
    }

    public bool IsStopActiveEvent()
    {
        return EndActiveTime().Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

    public bool IsNotStartActiveEvent()
    {
        return StartActiveTime().Ticks >= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

    /// <summary>
    /// Records the player's own start the first time the event is open and unlocked; once the stamp
    /// exists later calls write nothing.
    /// </summary>
    public void ActiveEvent()
    {
        if (CanActiveEvent() && IsUnlock() && !GetHaveLastDateTime(KaiQiShiJian))
        {
            SetLastTime(KaiQiShiJian, true);
        }
    }

    /// <summary>
    /// Self start plus GongChangBattleChiXuDays, truncated to midnight by .Date. Example: a start
    /// at 15:30 on day 1 with 7 days ends at 00:00 of day 8. Without a self start the current
    /// server date is used, so IsEndBattle reports true until ActiveEvent has recorded a start.
    /// </summary>
    public DateTime GetBattleEndTime()
    {
        DateTime GCHDEndTime;
        DateTime CurSelfTime;
        if (GetSelfStartTime(out CurSelfTime))
        {
            GCHDEndTime = CurSelfTime.AddDays(FaLaoHuHang.JieFaLaoZheng(CurHuodongBaseData.GongChangBattleChiXuDays));
        }else
        {
            GCHDEndTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        }
            return GCHDEndTime.Date;
    }


    /// <summary>
    /// 是否活动过
    /// </summary>
    /// <returns></returns>

    public bool IsActiveEvent()
    {
        // Calls ActiveEvent first, so a query can itself record the self start when the event is
        // open and unlocked.
        ActiveEvent();
        DateTime CurSelfTime;
        return GetSelfStartTime(out CurSelfTime);
    }

    public DateTime GetActiveTime()
    {
        DateTime CurSelfTime;
        if (GetSelfStartTime(out CurSelfTime))
        {
            return CurSelfTime;
        }
        else
        {
            return new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        }
    }

    // 获取解锁活动入口提示信息
    public string RuKouButtonUnlockTips()
    {
        // The isAR layout puts the UNLOCK word first and the travel word last; every other
        // language gets the reverse order, with the count in the middle either way.
        string tips;
        string unlockWord = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        string travelWord = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
        if (GameLanguageIP.isAR)
        {
            tips = unlockWord + " " + UnlockTravel().ToString() + " " + travelWord;
        }
        else
        {
            tips = travelWord + " " + UnlockTravel().ToString() + " " + unlockWord;
        }
        return tips;
    }

    //获取FullDullTip提示  这里是活动结束的时候会显示给玩家的提示
    public bool IsEndBattle()
    {
        // True from the truncated battle end onward; the ShengChan settling, ShenXian checks, sale
        // countdown and ad-wing countdown all stop on it.
        return GetBattleEndTime().Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

   public string EndBattleTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }
    #endregion

    /// <summary>
    /// Resets the player's event data: battle tallies, redeemed markers, purchase counts of every
    /// sale list, sale and TouZi timers, currency balances, fever and WanXiuFu timers, the
    /// ShengChan start and each JianZhu type's level, flag and level-up timer. Most deletions pass
    /// false; the JianZhu key deletions and the final ad-wing deletion pass true.
    /// </summary>
    public void ClearEvent()
    {
        ClearBattleData();
        //兑换的清除
        GongChangDuiHuanData RewardData = CurGongChangHuoDongConfig.GetDicDuiJiangLi().Tail();
        // Walks back from Tail through Previous until null, removing the redeemed marker of each
        // reward on the way.
        while (RewardData != null)
        {
            SunnyPlayerPrefs.DeleteKey(Key_YiDuiHuan + RewardData.DuiHuanID.ToString(),false);
            RewardData = RewardData.Previous;
        }

        //所有销售却换ID的清除
        List<GongChangSaleData> Sales=CurGongChangHuoDongConfig.GetNormalSaleDatas();
        foreach (var item in Sales)
        {
            SunnyPlayerPrefs.DeleteKey(Key_SaleGouMaiCiShu + item.SaleID.ToString(), false);
        }
        //清除每日提供兑换
        Sales = CurGongChangHuoDongConfig.GetDuiHuanSaleDatas();
        foreach (var item in Sales)
        {
            SunnyPlayerPrefs.DeleteKey(Key_SaleGouMaiCiShu + item.SaleID.ToString(), false);
        }

        //限时销售清除
        Sales = CurGongChangHuoDongConfig.GetXianShiSaleDatas();
        foreach (var item in Sales)
        {
            SunnyPlayerPrefs.DeleteKey(Key_SaleGouMaiCiShu + item.SaleID.ToString(), false);
        }

        //一出兑换数据销售清除
        List<GongChangYiChuDuiHuanData> YiChuSales = CurGongChangHuoDongConfig.GetYiChuDuiHuanList();
        foreach (var item in YiChuSales)
        {
            SunnyPlayerPrefs.DeleteKey(Key_YiChuDuiHuanTimes + item.DuiHuanId.ToString(), false);
        }

        // The daily sale's purchase key serves both as a count and as a last-date stamp, so both
        // entries are removed.
        SunnyPlayerPrefs.DeleteKey(Key_SaleGouMaiCiShu + CurGongChangHuoDongConfig.GetMeiRiSaleData().SaleID.ToString(), false);
        DeletLastTimeKEY(Key_SaleGouMaiCiShu + CurGongChangHuoDongConfig.GetMeiRiSaleData().SaleID.ToString(), false);

        SunnyPlayerPrefs.DeleteKey(Key_CanTouZi, false);
        SunnyPlayerPrefs.DeleteKey(Key_TouZiDaoJiShi, false);
        SunnyPlayerPrefs.DeleteKey(Key_XianShiSaleDaoJiShi, false);
        SunnyPlayerPrefs.DeleteKey(Key_AdTimes, false);
        DeletLastTimeKEY(Key_AdTimes, false);
        SunnyPlayerPrefs.DeleteKey(Key_IsBuyCunQianGuan, false);
        SunnyPlayerPrefs.DeleteKey(Key_IsBuyCunQianCount, false);
        SunnyPlayerPrefs.DeleteKey(WaitDuiHuanB, false);
        SunnyPlayerPrefs.DeleteKey(DuiHuanB, false);
        SunnyPlayerPrefs.DeleteKey(BattleBi, false);
        SunnyPlayerPrefs.DeleteKey(ShiJianBi, false);
        SunnyPlayerPrefs.DeleteKey(DianChiBi, false);
        SunnyPlayerPrefs.DeleteKey(TodayIsGotFreeYuanShi, false);
        SunnyPlayerPrefs.DeleteKey(YiLingQuDuiHuanB, false);
        SunnyPlayerPrefs.DeleteKey(Key_LastBattleAddCount, false);

        // Limited sales are numbered 1 and 2, the same numbers StartLimitSale and
        // SetXianShiSaleStartDay use.
        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleStartDay + 1.ToString(), false);
        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleStartDay + 2.ToString(), false);
        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleOpenTimes + 1.ToString(), false);
        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleOpenTimes + 2.ToString(), false);
        DeletLastTimeKEY(Key_isTry_HuoWenColth, false);
        DeletLastTimeKEY(KaiQiShiJian, false);
        DeletLastTimeKEY(TodayIsGotFreeYuanShi, false);
        DeleteEndTimes(ShengXianTime, false);
        DeletLastTimeKEY(ShengXianTime, false);
        DeleteWanXiuFuEndTime(false);
        DeleteShenChanStartTimes(false);
        SunnyPlayerPrefs.DeleteKey(Key_ADWingLeftTime, false);
        foreach (JianZhuType item in Enum.GetValues(typeof(JianZhuType)))
        {
            SunnyPlayerPrefs.DeleteKey(GetJianZhuKey(item), true);
            SunnyPlayerPrefs.DeleteKey(GetJianZhuLvUpIsCompleteKey(item), true);
            DeleteJianZhuLevelUpEndTimes(item,false);
        }
        
        // The battle XiaoBai state is deleted only when
        // ElmeTiaNeiHan.NeedRestartHuoDongBattleGuide is set.
        if(ElmeTiaNeiHan.NeedRestartHuoDongBattleGuide)
        {
            ElmeTiaNeiHan.DeleteXiaoBaiSet(GetBattleXiaoBaiModule());
        }
        DeletLastTimeKEY(Key_ADWingLeftTime, true);
    }

    /// <summary>
    /// Removes today's normal and extra battle tallies with their day stamps and the extra-state
    /// string, so the next reads start from a fresh day.
    /// </summary>
    public void ClearBattleData()
    {
        SunnyPlayerPrefs.DeleteKey(BattleBiGetMeiTian, false);
        DeletLastTimeKEY(BattleBiGetMeiTian, false);
        SunnyPlayerPrefs.DeleteKey(BattleBiGetMeiTianExr, false);
        DeletLastTimeKEY(BattleBiGetMeiTianExr, false);
        SunnyPlayerPrefs.DeleteKey(BattleBiExtraZhuangTai, true);
    }

    /// <summary>
    /// Ends at once if the event closed without this player ever starting it; otherwise four days
    /// after the battle end but not before the global close. Example: battle end on day 10 and
    /// close on day 12 gives day 14; with close on day 20, day 20.
    /// </summary>
    public bool IsRealEnd()
    {
        if (IsStopActiveEvent() && !IsActiveEvent())
        {
            return true;
        }

        DateTime RealEndTime = GetBattleEndTime().AddDays(4);
        if (RealEndTime.Ticks < EndActiveTime().Ticks)
        {
            RealEndTime = EndActiveTime();
        }
        return RealEndTime.Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

    /// <summary>
    /// Built on the first call and cached in poolItemRules; later calls return the same dictionary
    /// instance.
    /// </summary>
    public Dictionary<string, int> PoolItemRules()
    {
        if (poolItemRules == null)
        {
            poolItemRules = new Dictionary<string, int>();

             poolItemRules.Add("BigEvent/LvShui/&&FuLanQiShouHuo", 10);
             poolItemRules.Add("BigEvent/LvShui/KouDian", 10);
        }
        return poolItemRules;
    }

    private Dictionary<string, int> poolItemRules;

    public HuoDongXiongType GetHuoDongXiongType()
    {
        return HuoDongXiongType.Nash;
    }

    public bool HaveRedPoint()
    {
        return HaveHomePageRedPoint() || HaveDuiHuanPageRedPoint();
    }

    public string StopActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }

    /// <summary>
    /// Appends the start time through DateTime.ToString with the current culture's default format.
    /// </summary>
    public string NotStartActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayEventOpenTime") + StartActiveTime().ToString();
    }

    /// <summary>
    /// Same word order rule as RuKouButtonUnlockTips, with each part wrapped in bracketed colour
    /// codes for the label.
    /// </summary>
    public string UnlockTips()
    {
        string tips;
        string unlockWord = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        string travelWord = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
        if (GameLanguageIP.isAR)
        {
            tips = string.Format("{0}[808080FF]  |  [FFE163FF]{1} [00F4FFFF]{2}", unlockWord, UnlockTravel(), travelWord);
        }
        else
        {
            tips = string.Format("[00F4FFFF]{0}[FFE163FF]{1}[808080FF]  |  [FFFFFFFF]{2}", travelWord, UnlockTravel(), unlockWord);
        }
        return tips;
    }

    public string RealEndTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayDuiHuanEvent_TimeOut");
    }

    public string PrefabPath()
    {
        return "PrimitiveObjects/BigEvent/LvShui/&&FuLanQi";
    }

    public DateTime GetRuKouEndTime()
    {
        return GetBattleEndTime();
    }
    #region HuoDongBattleRuKouService


    string GameRuKouNameKey = "202605EventName";

    /// <summary>
    /// Daily cap on battle currency comes from the Battle level's ShengJiDaDaoValue.
    /// </summary>
    public string GetMeiRiZuiDaHuoBiCount()
    {
        return GetJianZhuCurLevelData(JianZhuType.Battle).ShengJiDaDaoValue;
    }
    #endregion


    #region IDaBaBattleConfig
    //获取ListSgine 的时候只获取id
    public string GetHuoBiGoodListID()
    {
        // These goods list IDs double as reward type names: IsHuoDongReward, AddHuoDongReward and
        // GetHuoDongRewardCount compare incoming types against all three.
        return CurGongChangHuoDongConfig.HuoBiGoods.goodListID;
    }

    public string GetJiaSuGoodListID()
    {
        return CurGongChangHuoDongConfig.JiaSuGoods.goodListID;
    }

    public string GeDuiHuanGoodListID()
    {
        return CurGongChangHuoDongConfig.DuiHuanGoods.goodListID;
    }
    #endregion


    #region IDaBaInGameConfig

    /// <summary>
    /// A non-null role config supplies the model and its MeiMaoIndex; otherwise the event config's
    /// own model info is returned.
    /// </summary>
    public JinxBlaBlaBla.ModelInfo GetJinxBlaBlaBlaModelInfo()
    {
        if (HuoDongRoleConfig != null)
        {
            return new JinxBlaBlaBla.ModelInfo(HuoDongRoleConfig, HuoDongRoleConfig.MeiMaoIndex);
        }

        return CurGongChangHuoDongConfig.GetJinxBlaBlaBlaModelInfo();
    }

    public string GetBlaBlaDuiHuaName()
    {
        return HuoDongRoleConfig?.DuiHuaName ?? CurGongChangHuoDongConfig.BlaBlaDuiHuaName;
    }

    public ElmeTiaXiaoBaiModule GetXiaoBaiModule()
    {
        return CurGongChangHuoDongConfig.XiaoBaiModule;
    }

    public ElmeTiaXiaoBaiModule GetDuiHuanXiaoBaiModule()
    {
        return CurGongChangHuoDongConfig.DuiHuanXiaoBaiModule;
    }

    public ElmeTiaXiaoBaiModule GetBattleXiaoBaiModule()
    {
        return ElmeTiaXiaoBaiModule.DaBaBattle;
    }

    #endregion

    #region 材料商店
    /// <summary>
    /// Returns the stored value, or JiaFaLao(666) when nothing has been saved yet; nothing is
    /// written on that path.
    /// </summary>
    public string GetIsBuyCunQianGuan()
    {
        if (SunnyPlayerPrefs.HasKey(Key_IsBuyCunQianGuan))
        {
            return SunnyPlayerPrefs.GetString(Key_IsBuyCunQianGuan);
        }
        else
        {
            return FaLaoHuHang.JiaFaLao(666);
        }
    }

    public void SetIsBuyCunQianGuan(string isBuy)
    {
        SunnyPlayerPrefs.SetString(Key_IsBuyCunQianGuan, isBuy, true);
    }

    /// <summary>
    /// Seeds and flushes JiaFaLao(4500) the first time, so that default persists for later reads.
    /// </summary>
    public string GetCunQianCount()
    {
        if (!SunnyPlayerPrefs.HasKey(Key_IsBuyCunQianCount))
        {
            string DefaultCount = FaLaoHuHang.JiaFaLao(4500);
            SetCunQianCount(DefaultCount);
            return DefaultCount;
        }
        else
        {
            return SunnyPlayerPrefs.GetString(Key_IsBuyCunQianCount);
        }
    }

    public void SetCunQianCount(string count)
    {
        SunnyPlayerPrefs.SetString(Key_IsBuyCunQianCount, count, true);
    }
    #endregion

    #region ISaleShopService
    /// <summary>
    /// Purchase count per sale ID, JiaFaLao(0) before any purchase; AllShuangBeiHuoBiIsBuy and
    /// AllLimitSaleIsBuy compare it with each sale's MaxSongTimes.
    /// </summary>
    public string GetGouMaiCiShu(int id)
    {
        string SalesKey = Key_SaleGouMaiCiShu + id.ToString();
        if (SunnyPlayerPrefs.HasKey(SalesKey))
        {
            return SunnyPlayerPrefs.GetString(SalesKey);
        }
        return FaLaoHuHang.JiaFaLao(0);
    }

    public void SetGouMaiCiShu(int id, string ciShu, bool needFlush = false)
    {
        string SalesKey = Key_SaleGouMaiCiShu + id.ToString();
        SunnyPlayerPrefs.SetString(SalesKey, ciShu, needFlush);
    }

    /// <summary>
    /// Without a stamp, or with one from an earlier day (which is deleted with a flush), returns
    /// JiaFaLao(8888); with a stamp from today it returns a random value in [0, 5555), which can
    /// never equal 8888.
    /// </summary>
    public string GetJinRiCanGouMai(int id)
    {
        string SalesKey = Key_SaleGouMaiCiShu + id.ToString();
        if(GetHaveLastDateTime(SalesKey))
        {
            if (GetisAfterDayByLastData(SalesKey))
            {
                DeletLastTimeKEY(SalesKey,true);
                return FaLaoHuHang.JiaFaLao(8888);
            }
            else
            {
                return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0, 5555));
            }
        }
        else
        {
            return FaLaoHuHang.JiaFaLao(8888);
        }


    }

    /// <summary>
    /// Stamps today under the sale's purchase key; GetJinRiCanGouMai changes its answer once the
    /// time service reports a new day, and GetCanBuySaleNextDate returns this stamp plus one day.
    /// </summary>
    public void SetJinRiCanGouMai(int id, bool needFlush)
    {
        string SalesKey = Key_SaleGouMaiCiShu + id.ToString();
        SetLastTime(SalesKey, needFlush);
    }


    public DateTime GetCanBuySaleNextDate(int id)
    {
        return GetLastDateTime(Key_SaleGouMaiCiShu + id.ToString()).AddDays(1);
    }

    /// <summary>
    /// Opens at most one limited sale per call: sale 1 once the day count from the self start
    /// reaches its stored start day and it is not yet open, otherwise sale 2 under the same rule.
    /// Opening sets the countdown and the open flag, so each sale opens once. Returns false when
    /// every limited sale is bought out or no start day is stored.
    /// </summary>
    public bool StartLimitSale()
    {
        //几个限时都买完了就不表现
        if( AllLimitSaleIsBuy())
        {
            return false;
        }
        
        int PassDay = FaLaoHuHang.JieFaLaoZheng(GetCurPassDayFromSelfStartHuoDong());

        int StartDay;
        if (GetXianShiSaleStartDay(1, out StartDay) && PassDay>= StartDay && !GetXianShiSaleIsOpen(1))
        {
            DateTime NowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));

            // Stored as a plain long of ticks, 180000 ms after now, unlike the JiaFaLao strings
            // elsewhere, and read back the same way by TryGetTimeLimitSaleEndTime.
            SunnyPlayerPrefs.SetLong(Key_XianShiSaleDaoJiShi, NowTime.AddMilliseconds(180000).Ticks, false);//三分钟错差值
            SetXianShiSaleIsOpen(1, true, true);
            return true;
        }
        else
        {
            if (GetXianShiSaleStartDay(2, out StartDay) && PassDay >= StartDay && !GetXianShiSaleIsOpen(2))
            {
                DateTime NowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
                SunnyPlayerPrefs.SetLong(Key_XianShiSaleDaoJiShi, NowTime.AddMilliseconds(180000).Ticks, false);//三分钟错差值
                SetXianShiSaleIsOpen(2, true, true);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// False before activation, when every limited sale is bought, after the battle end, or before
    /// any sale has opened; calling IsActiveEvent here may also record the self start.
    /// </summary>
    public bool TryGetTimeLimitSaleEndTime(out long endTime)
    {
        endTime = 0;
        if(!IsActiveEvent()||( AllLimitSaleIsBuy()) || IsEndBattle())
        {
            return false;
        }
        else
        {
            if(!SunnyPlayerPrefs.HasKey(Key_XianShiSaleDaoJiShi))
            {
                return false;
            }
            endTime = SunnyPlayerPrefs.GetLong(Key_XianShiSaleDaoJiShi);
            return true;
        }

    }

    /// <summary>
    /// Extends the stored countdown by haoMiao milliseconds. Example: an end at 12:03:00 plus 60000
    /// becomes 12:04:00.
    /// </summary>
    public void AddTimeLimitSaleEndTime(long haoMiao, bool needFlush)
    {
        DateTime endTime = new DateTime(SunnyPlayerPrefs.GetLong(Key_XianShiSaleDaoJiShi));
        SunnyPlayerPrefs.SetLong(Key_XianShiSaleDaoJiShi, endTime.AddMilliseconds(haoMiao).Ticks,needFlush);
    }

    /// <summary>
    /// True when every normal sale reached its MaxSongTimes; an empty list also gives true. The
    /// loop stops at the first sale still available.
    /// </summary>
    public bool AllShuangBeiHuoBiIsBuy()
    {
        bool AllIsBuy = true;
        foreach (var item in CurGongChangHuoDongConfig.GetNormalSaleDatas())
        {
            if (FaLaoHuHang.JieFaLaoZheng(GetGouMaiCiShu(item.SaleID)) < item.MaxSongTimes)
            {
                AllIsBuy = false;
                break;
            }
        }
        return AllIsBuy;
    }

    /// <summary>
    /// Same check over the limited sales; StartLimitSale and TryGetTimeLimitSaleEndTime give up
    /// once it holds.
    /// </summary>
    public bool AllLimitSaleIsBuy()
    {
        bool AllIsBuy = true;
        foreach (var item in CurGongChangHuoDongConfig.GetXianShiSaleDatas())
        {
            if (FaLaoHuHang.JieFaLaoZheng(GetGouMaiCiShu(item.SaleID)) < item.MaxSongTimes)
            {
                AllIsBuy = false;
                break;
            }
        }
        return AllIsBuy;
    }

    /// <summary>
    /// The first sale day is today's count plus a small draw, the second is a separately drawn
    /// absolute day, and the adjustments keep the second strictly after the first. Example: today
    /// 11 with draws 2 and 12: 11+2 is at least 12, so the first offset drops to 1; 12 is still at
    /// least 12, so the second becomes 13; days 12 and 13 are stored.
    /// </summary>
    public void SetXianShiSaleStartDay(bool needFlush)
    {
        int NowPassDay = FaLaoHuHang.JieFaLaoZheng(GetCurPassDayFromSelfStartHuoDong());
        int PlusOneday = RandomEx.ForLoopNext(1, 2);
        //限定第二个差值 不能超过最后一天
        int PlusTwoDay = RandomEx.ForLoopNext(12, 13);

        if (PlusOneday== 2&& NowPassDay+ PlusOneday>= PlusTwoDay)
        {
            PlusOneday--;
        }
        if (NowPassDay + PlusOneday>= PlusTwoDay)
        {
            PlusTwoDay = NowPassDay+ PlusOneday+1;
        }

        SetXianShiSaleStartDay(1, NowPassDay+ PlusOneday, false);
        SetXianShiSaleStartDay(2, PlusTwoDay, needFlush);
    }

    /// <summary>
    /// Writes only when no day is stored for that sale, so repeated scheduling keeps the first
    /// result.
    /// </summary>
    private void SetXianShiSaleStartDay(int id, int day, bool needSave)
    {
        if (!SunnyPlayerPrefs.HasKey(key_XianShiSaleStartDay + id.ToString()))
        {
            SunnyPlayerPrefs.SetInt(key_XianShiSaleStartDay + id.ToString(), day, needSave);
        }
    }

    private bool GetXianShiSaleStartDay(int id,out int days)
    {
        string Key = key_XianShiSaleStartDay + id.ToString();
        if (SunnyPlayerPrefs.HasKey(Key))
        {
            days = SunnyPlayerPrefs.GetInt(Key);
            return true;
        }
        else
        {
            days = 0;
            return false;
        }
    }

    private void SetXianShiSaleIsOpen(int id,bool isOpen, bool needSave)
    {
        SunnyPlayerPrefs.SetBool(key_XianShiSaleOpenTimes + id.ToString(), isOpen, needSave);
    }

    private bool GetXianShiSaleIsOpen(int id)
    {
        return SunnyPlayerPrefs.GetBool(key_XianShiSaleOpenTimes + id.ToString());
    }
    #endregion
    #region IAdWingConfig
    /// <summary>
    /// Remaining ads today: on a new day it restamps, stores MaxAdTimes and returns it; otherwise
    /// the stored count, or JiaFaLao(0) when none is stored.
    /// </summary>
    public string GetJinRiShengYuAdTimes()
    {
        if (GetisAfterDayByLastData(Key_AdTimes))
        {
            SetLastTime(Key_AdTimes, false);
            SunnyPlayerPrefs.SetString(Key_AdTimes, MaxAdTimes,true);
            return MaxAdTimes;
        }
        else
        {
            if (SunnyPlayerPrefs.HasKey(Key_AdTimes))
            {
                return SunnyPlayerPrefs.GetString(Key_AdTimes);
            }
            return FaLaoHuHang.JiaFaLao(0);
        }
    }

    /// <summary>
    /// Despite the name, subtracts one from today's remaining ads after the daily reset check, then
    /// sends the new remainder to statistics.
    /// </summary>
    public void AddJinRiShengYuAdTimes(bool needFlush)
    {
        int Times = FaLaoHuHang.JieFaLaoZheng(GetJinRiShengYuAdTimes()) - 1;
        SunnyPlayerPrefs.SetString(Key_AdTimes, FaLaoHuHang.JiaFaLao(Times),needFlush);
        FlurryStatisticsGame.GongChang_WatchAd(GetJinRiShengYuAdTimes());
    }

    /// <summary>
    /// Returns now when a new day has begun since the last reset, else the last reset stamp plus
    /// one day.
    /// </summary>
    public DateTime GetAdTomorrowEndTime()
    {
        DateTime NowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (GetisAfterDayByLastData(Key_AdTimes))
        {
            return NowTime;
        }
        else
        {
            return GetLastDateTime(Key_AdTimes).AddDays(1);
        }
    }
    #endregion

    #region IHuoDongShopService
    public List<GongChangSaleData> GetHuoBiSaleDatas()
    {
        return CurGongChangHuoDongConfig.GetNormalSaleDatas();
    }

    public List<GongChangSaleData> GetJiaSuSaleDatas()
    {
        return CurGongChangHuoDongConfig.GetDuiHuanSaleDatas();
    }

    public GongChangSaleData GetMeiRiSaleData()
    {
        return CurGongChangHuoDongConfig.GetMeiRiSaleData();
    }

    public List<GongChangSaleData> GetXianShiSaleDatas()
    {
        return CurGongChangHuoDongConfig.GetXianShiSaleDatas();
    }
    #endregion

    #region ITouZiService

    public string GetTouZiHuoBiName()
    {
        //和设备一样的货币
        return GeDuiHuanGoodListID();
    }

    /// <summary>
    /// TouZi costs are paid from the DuiHuanB balance, the same currency AddTouZiHuoBi adds to.
    /// </summary>
    public string GetOwnTouZiCostHuoBi()
    {
        return GetDuiHuanCoin();

    }

    public void AddTouZiHuoBi(string ADB, string LM, string FFM)
    {
        AddGongChangDuiHuanCoin(ADB, LM, FFM, true);
    }

    public string ZouTiHuoBiBuZuTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("CurrencyBuzu");

    }


    public BrownTouZiConfig GetTouZiConfig()
    {
        return CurGongChangHuoDongConfig.GetTouZiConfig();
    }

    /// <summary>
    /// Stored marker after SetIsBuyTouZi, otherwise a random value in [0, 5555) that can never
    /// equal the 7777 written there.
    /// </summary>
    public string GetIsBuyTouZi()
    {
        if (SunnyPlayerPrefs.HasKey(Key_CanTouZi))
        {
            return SunnyPlayerPrefs.GetString(Key_CanTouZi);
        }
        else
        {
            return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0,5555));
        }
    }

    public void SetIsBuyTouZi()
    {
        SunnyPlayerPrefs.SetString(Key_CanTouZi, FaLaoHuHang.JiaFaLao(7777),true);
    }
    public string GetTouZiDaoJiShi()
    {
        if (SunnyPlayerPrefs.HasKey(Key_TouZiDaoJiShi))
        {
            return SunnyPlayerPrefs.GetString(Key_TouZiDaoJiShi);
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Starts the TouZi countdown once: stores a tick value one day after now, and later calls
    /// leave it alone while the key exists.
    /// </summary>
    public void StartTouZiDaoJiShi()
    {
        if (!SunnyPlayerPrefs.HasKey(Key_TouZiDaoJiShi))
        {
            DateTime NowTIme = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            SunnyPlayerPrefs.SetString(Key_TouZiDaoJiShi, FaLaoHuHang.JiaFaLao(NowTIme.AddDays(1).Ticks), true);
        }
    }

    #endregion

    #region ICanPointRePoint

    /// <summary>
    /// Checks each JianZhu type below max level: a pending level-up timer suppresses that type
    /// while time remains and raises the point once it reaches zero or less; with no timer, enough
    /// BattleBi for LevelUpCost raises it. Finally a full Pool, waiting coins at or above capacity,
    /// raises it too.
    /// </summary>
    private bool HaveHomePageRedPoint()
    {
        int Bi = FaLaoHuHang.JieFaLaoZheng(GetGongChangBattleBi());
        foreach (JianZhuType item in Enum.GetValues(typeof(JianZhuType)))
        {
            if (!isMaxLevel(item)) //最大的时候就不需要了
            {

                string LeftTime;
                if (GetJianZhuLevelUpLeftTime(item, out LeftTime))
                {
                    if (FaLaoHuHang.JieFaLaoChang(LeftTime) > 0)
                    {
                        continue;
                    }
                    return true;
                }
                int CostBi = FaLaoHuHang.JieFaLaoZheng(GetJianZhuCurLevelData(item).LevelUpCost);
                if (Bi >= CostBi)
                {
                    return true;
                }
            }
        }
        int duiHuanDailingqu = FaLaoHuHang.JieFaLaoZheng(GetWaitGetDuiHuanCoin());
        int duiHuandaixupin = FaLaoHuHang.JieFaLaoZheng(GetJianZhuCurLevelData(JianZhuType.Pool).ShengJiDaDaoValue);
        if (duiHuanDailingqu >= duiHuandaixupin)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Finds the next reward to redeem: none if the tail already holds 6666; otherwise walk back
    /// while the previous entry is also unmarked. Example: list A, B, C with only A marked: start
    /// at C, B is unmarked so move to B, A is marked so stop; the point shows when DuiHuanB covers
    /// B's HuaFeiShuLiangMi.
    /// </summary>
    private bool HaveDuiHuanPageRedPoint()
    {
        GongChangDuiHuanData CurduihuanData = GetDicDuiJiangLi().Tail();
        if (FaLaoHuHang.JieFaLaoZheng(YiDuiHuanJiangLi(CurduihuanData.DuiHuanID)) == 6666)
        {
            return false;
        }
        while (CurduihuanData.Previous != null && FaLaoHuHang.JieFaLaoZheng(YiDuiHuanJiangLi(CurduihuanData.Previous.DuiHuanID)) != 6666)
        {
            CurduihuanData = CurduihuanData.Previous;
        }
        int singleAddDuiHuan0 = FaLaoHuHang.JieFaLaoZheng(GetDuiHuanCoin());
        int HuaFeiShuLiangDuiHuan0 = FaLaoHuHang.JieFaLaoZheng(CurduihuanData.HuaFeiShuLiangMi);

        return singleAddDuiHuan0 >= HuaFeiShuLiangDuiHuan0;
    }

    public bool HaveSalePageRedPoint()
    {
        return true;
    }
    /// <summary>
    /// Calls the setter only when the getter for the same key currently returns true.
    /// </summary>
    public void SetSalePageRedPoint()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetCanShowHuoDongSaleNew("GongChang"))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetCanShowHuoDongSaleNew("GongChang");//设置为可以提示红点
        }
    }
    #endregion
    #region IHuoDongService


    public bool IsHuoDongReward(string rewardType)
    {
        return rewardType.Equals(GetHuoBiGoodListID()) || rewardType.Equals(GetJiaSuGoodListID()) || rewardType.Equals(GeDuiHuanGoodListID());
    }

    /// <summary>
    /// Routes a reward by goods list ID to BattleBi, ShiJianBi or DuiHuanB; a type that matches
    /// none of the three is ignored, and none of the three writes flushes.
    /// </summary>
    public void AddHuoDongReward(string rewardType, string rewardCount, string LM, string FFM)
    {
        if (rewardType.Equals(GetHuoBiGoodListID()))//建造货币
        {
            AddGongChangBattleBi(rewardCount, LM, FFM, false);
        }
        else
        {
            if (rewardType.Equals(GetJiaSuGoodListID()))//产币货币
            {
                AddGongChangShiJianCoin(rewardCount, LM, FFM, false);
            }
            else
            {
                if (rewardType.Equals(GeDuiHuanGoodListID()))//兑换货币都是直接加的
                {
                    AddGongChangDuiHuanCoin(rewardCount, LM, FFM, false);
                }
            }
        }
    }

    /// <summary>
    /// A type that matches none of the three IDs reads as JiaFaLao(0).
    /// </summary>
    public string GetHuoDongRewardCount(string rewardType)
    {
        if (rewardType.Equals(GetHuoBiGoodListID()))
        {
            return GetGongChangBattleBi();
        }
        else if (rewardType.Equals(GetJiaSuGoodListID()))
        {
            return GetGongChangShiJianCoi();
        }
        else if (rewardType.Equals(GeDuiHuanGoodListID()))
        {
            return GetDuiHuanCoin();
        }
        else
        {
            return FaLaoHuHang.JiaFaLao(0);
        }
    }

    /// <summary>
    /// On a new day it stores JiaFaLao(7589) and restamps with a flush; a missing key also reads as
    /// 7589, so both cases give the same value, and any other value comes from
    /// SetTodayIsGotFreeYuanShi.
    /// </summary>
    public string GetTodayIsGotFreeYuanShi()
    {
        if (GetisAfterDayByLastData(TodayIsGotFreeYuanShi))
        {
            SetTodayIsGotFreeYuanShi(FaLaoHuHang.JiaFaLao(7589), false);
            SetLastTime(TodayIsGotFreeYuanShi, true);
        }
        if (!SunnyPlayerPrefs.HasKey(TodayIsGotFreeYuanShi))
        {
            return FaLaoHuHang.JiaFaLao(7589);
        }
        return SunnyPlayerPrefs.GetString(TodayIsGotFreeYuanShi);
    }

    public void SetTodayIsGotFreeYuanShi(string isGot, bool needFlush)
    {
        SunnyPlayerPrefs.SetString(TodayIsGotFreeYuanShi, isGot,needFlush);
    }

    /// <summary>
    /// Next availability is the last stamp plus one day.
    /// </summary>
    public DateTime GetFreeYuanShiNextDate()
    {
        return GetLastDateTime(TodayIsGotFreeYuanShi).AddDays(1);
    }
    #endregion


    #region IHomeRuKouService

    //主页入口的名称


    public string HomeRuKouName()
    {
        return (JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_RuKouName"));
    }

    #endregion

    #region IHuoDongInGameConfig

    public GameBattleMode GetGameBattleMode()
    {
        return GameBattleMode.BaZi;
    }

    public void SetLastBattleGetHuoBiCount(string countMi, bool needSave)
    {
        SunnyPlayerPrefs.SetString(Key_LastBattleAddCount, countMi, needSave);
    }

    private string LastBattleSpecialRewardIsGet
    {
        get
        {
            return GMKeys.K_G_LBIGR;
        }
    }

    private string Key_LastBattleAddCount
    {
        get
        {
            return GMKeys.K_G_LBGC;
        }
    }

    /// <summary>
    /// Returns "a588" in JiaFaLao form only when the player does not own it, no earlier marker
    /// records it as taken, and the last battle count is at least 8000; otherwise the fallback
    /// string in JiaFaLao form. Example: 7999 fails and 8000 passes.
    /// </summary>
    public string CheckLastBattleSpecialReward()
    {
        const string Const_Tangguo = "a588";
        int hp = 0;
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(Const_Tangguo))
        {
            bool alreadyGetThisReward = false;
            if (SunnyPlayerPrefs.HasKey(LastBattleSpecialRewardIsGet))
            {
                alreadyGetThisReward = Const_Tangguo == FaLaoHuHang.JieFaLaoZi(SunnyPlayerPrefs.GetString(LastBattleSpecialRewardIsGet));
            }
            if (!alreadyGetThisReward && SunnyPlayerPrefs.HasKey(Key_LastBattleAddCount))
            {
                hp = FaLaoHuHang.JieFaLaoZheng(SunnyPlayerPrefs.GetString(Key_LastBattleAddCount));
            }

        }

        return FaLaoHuHang.JiaFaLao(hp >= 8000 ? Const_Tangguo : "BuYaoZuoBi");

    }
    /// <summary>
    /// Stores the marker that CheckLastBattleSpecialReward compares against, so it stops returning
    /// a588.
    /// </summary>
    public void SetIsGetLastBattleSpecialReward()
    {
        SunnyPlayerPrefs.SetString(LastBattleSpecialRewardIsGet, FaLaoHuHang.JiaFaLao("a588"), true);
    }

    public string HuoBiGoodsId
    {
        get
        {
            return FaLaoHuHang.JiaFaLao(GetHuoBiGoodsInfo().goodListID);
        }
    }

    public string HuoBiCount
    {
        get
        {
            return FaLaoHuHang.JiaFaLao(88);
        }
    }

    #endregion
    #region  补升级倒计时
    /// <summary>
    /// Time-out listeners receive RefreshNextOpenHuoDongNeedShowADWing, which restarts the
    /// countdown when they call it.
    /// </summary>
    private event Action<Action> mOnTimeOutCallback;
    /// <summary>
    /// Set when the countdown hits zero and cleared only by RefreshNextOpenHuoDongNeedShowADWing,
    /// so the countdown stays halted until a listener restarts it.
    /// </summary>
    private bool pauseADWingDaoJiShi;
    private bool isStartAdWingDaoJiShi;
    /// <summary>
    /// Remembers a time-out that happened while no listener was registered.
    /// </summary>
    private bool needInvokeOnRigister = false;
    //button,callback
    public void RegisterOnTimeOutCallback(Action<Action> callback)
    {
        // If a time-out fired with no listener, the first callback registered afterwards is
        // invoked at once with the restart action and the pending flag clears, so that time-out is
        // delivered once.
        mOnTimeOutCallback += callback;
        if (needInvokeOnRigister)
        {
            callback?.Invoke(RefreshNextOpenHuoDongNeedShowADWing);
            needInvokeOnRigister = false;
        }
    }

    public void UnregisterOnTimeOutCallback(Action<Action> callback)
    {
        mOnTimeOutCallback -= callback;
    }

    public void StartAdWingDaoJiShi(bool start)
    {
        isStartAdWingDaoJiShi = start;
    }

    /// <summary>
    /// Resets the countdown to 1800 seconds and unpauses it.
    /// </summary>
    public void RefreshNextOpenHuoDongNeedShowADWing()
    {
        pauseADWingDaoJiShi = false;
        LeftSeconds = 30 * 60; //30分钟的倒计时
    }


    /// <summary>
    /// Starts at 0, so if DoAdWingDaoJiShi runs before any refresh, the first tick that meets its
    /// conditions fires the time-out.
    /// </summary>
    private double LeftSeconds;
    /// <summary>
    /// Counts down by unscaled frame time only while started, not paused, the XiaoBai module is
    /// complete and the battle has not ended. Example: 1800 s at 0.02 s per frame reaches zero
    /// after 90000 frames. Reaching zero pauses the countdown and either calls listeners or marks
    /// the notice pending.
    /// </summary>
    public void DoAdWingDaoJiShi(double unscaledDeltaTime)
    {
        if (isStartAdWingDaoJiShi && !pauseADWingDaoJiShi && ElmeTiaNeiHan.GetXiaoBaiAllWan(GetXiaoBaiModule()) && !IsEndBattle())
        {

            LeftSeconds -= unscaledDeltaTime;
            if (LeftSeconds <= 0)
            {
                pauseADWingDaoJiShi = true;
                //首页没有准备好
                if (mOnTimeOutCallback == null)
                {
                    needInvokeOnRigister = true;
                }
                else
                {
                    needInvokeOnRigister = false;
                    mOnTimeOutCallback?.Invoke(RefreshNextOpenHuoDongNeedShowADWing);
                }

            }

        }
    }
    #endregion





    /// <summary>
    /// More than 3 days after the self start it reports true; before that, true only while the
    /// try-on stamp exists and the time service does not report a new day since it.
    /// </summary>
    public bool GetIsTryClothToday()
    {
        if (FaLaoHuHang.JieFaLaoZheng(GetCurPassDayFromSelfStartHuoDong()) > 3)
        {
            return true;
        }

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

    private string Key_isTry_HuoWenColth
    {
        get
        {
            return "K_G_HD_TC";
        }
    }

    public void SetIsTryClothToday()
    {
        mTimeService.SetLastDateTime(Key_isTry_HuoWenColth, true);
    }

    /// <summary>
    /// Role config values win over the event's InGameTry set; the same pattern repeats for slots 1
    /// to 3 and the hair.
    /// </summary>
    public string GetTryEquip0()
    {
        if (HuoDongRoleConfig != null)
            return HuoDongRoleConfig.equipment_0;

        return CurGongChangHuoDongConfig.InGameTry.e0;
    }

    public string GetTryEquip1()
    {
        if (HuoDongRoleConfig != null)
            return HuoDongRoleConfig.equipment_1;

        return CurGongChangHuoDongConfig.InGameTry.e1;
    }

    public string GetTryEquip2()
    {
        if (HuoDongRoleConfig != null)
            return HuoDongRoleConfig.equipment_2;

        return CurGongChangHuoDongConfig.InGameTry.e2;
    }

    public string GetTryEquip3()
    {
        if (HuoDongRoleConfig != null)
            return HuoDongRoleConfig.equipment_3;

        return CurGongChangHuoDongConfig.InGameTry.e3;
    }

    public string GetTryHair()
    {
        if (HuoDongRoleConfig != null)
            return HuoDongRoleConfig.hair;

        return CurGongChangHuoDongConfig.InGameTry.h;
    }

    /// <summary>
    /// The role config's weapon overrides the config value, and a negative id is replaced by the
    /// unique id of the default ZuoLuo.
    /// </summary>
    public int GetTryWeapon()
    {
        int weaponid = CurGongChangHuoDongConfig.InGameTry.w;

        if (HuoDongRoleConfig != null)
            weaponid = HuoDongRoleConfig.weapon;

        if (weaponid < 0)
        {
            weaponid = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().UniqueIdInt;
        }

        return weaponid;
    }

    /// <summary>
    /// Raised by GetShengChanCurGuoTimes with the ShengChan start time whenever the elapsed time
    /// comes out negative.
    /// </summary>
    private event Action<DateTime> onGuaJiGaiShiJian;
    public void RegisterZaiXianGuaJiGaiTiemZuoBi(Action<DateTime> callback)
    {
        onGuaJiGaiShiJian += callback;
    }

    public void UnregisterZaiXianGuaJiGaiTiemZuoBi(Action<DateTime> callback)
    {
        onGuaJiGaiShiJian -= callback;
    }
    #region 损毁代码
    /// <summary>
    /// Keys of the currency balances and the daily battle tallies; values are JiaFaLao strings
    /// except under DianChiBiINT, which holds a plain int.
    /// </summary>
    protected string WaitDuiHuanB //现在代表可以兑换 
    {
        get
        {
            return GMKeys.K_GCHD_HB_WD;
        }
    }

    protected string DuiHuanB
    {
        get
        {
            return GMKeys.K_GCHD_HB_D;
        }
    }

    protected string YiLingQuDuiHuanB
    {
        get
        {
            return GMKeys.K_GCHD_HB_LDN;
        }
    }
    protected string BattleBiGetMeiTian
    {
        get
        {
            return GMKeys.K_GCHD_HB_BD;
        }
    }

    protected string BattleBiGetMeiTianExr
    {
        get
        {
            return GMKeys.K_GCHD_HB_BDE;
        }
    }

    protected string BattleBiExtraZhuangTai
    {
        get
        {
            return GMKeys.K_GCHD_HB_BDEG;
        }
    }

    protected string BattleBi
    {
        get
        {
            return GMKeys.K_GCHD_HB_B;
        }
    }

    protected string ShiJianBi
    {
        get
        {
            return GMKeys.K_GCHD_HB_T;
        }
    }




    protected string DianChiBi
    {
        get
        {
            return GMKeys.K_GCHD_HB_P;
        }
    }


    protected string DianChiBiINT
    {
        get
        {
            return GMKeys.K_GCHD_HB_P_INT;
        }
    }




    //加货币
    //只有生产道具的时候才会增加
    public void AddGongChangWaitGetDuiHuanCoin(string ADB, bool needFlush)
    {
        // Adds to WaitDuiHuanB with no cap of its own; RefreshStartShengChanTimesAndJiBI applies
        // the Pool cap before calling it.
        AddHuoDongBi(WaitDuiHuanB, ADB, needFlush);
    }

    public void ClearGongChangWaitGetDuiHuanCoin()
    {
        SetHuoDongBiCount(WaitDuiHuanB, FaLaoHuHang.JiaFaLao("0"),true);
    }
    /// <summary>
    /// The first read seeds the waiting balance with the full Pool capacity and flushes it.
    /// </summary>
    public string GetWaitGetDuiHuanCoin()
    {
        //这里的兑换是一开始默认存储个3600的 配置表里读取的
        if (!SunnyPlayerPrefs.HasKey(WaitDuiHuanB))
        {
            AddGongChangWaitGetDuiHuanCoin(GetJianZhuCurLevelData(JianZhuType.Pool).ShengJiDaDaoValue,true);
        }
        return GetHuoDongBiCount(WaitDuiHuanB);
    }

    /// <summary>
    /// Full when waiting coins reach the Pool level's ShengJiDaDaoValue; HaveHomePageRedPoint makes
    /// the same comparison.
    /// </summary>
    public bool isMaxDaiLingQu()
    {
        int CurDaiLingQu = FaLaoHuHang.JieFaLaoZheng(GetWaitGetDuiHuanCoin());
        int Maxdailiangqu = FaLaoHuHang.JieFaLaoZheng(GetJianZhuCurLevelData(JianZhuType.Pool).ShengJiDaDaoValue);
        return CurDaiLingQu >= Maxdailiangqu;

    }
    //增加可兑换货币
    public void AddGongChangDuiHuanCoin(string ADB, string LM, string FFM, bool needFlush = false)
    {
        AddHuoDongBi(DuiHuanB, ADB, needFlush);
        FlurryStatisticsGame.GongChang_AddDuiHuanBi(LM, FFM, ADB);
    }
    //增加已兑换货币
    public void AddGongChangLingQuDuiHuanCoin(string ADB, bool needFlush = false)
    {
        AddHuoDongBi(YiLingQuDuiHuanB, ADB, needFlush);
    }
    //获取兑换货币
    public string GetDuiHuanCoin()
    {
        return GetHuoDongBiCount(DuiHuanB);
    }
    public string GetLingQuDuiHuanCoin()
    {
        return GetHuoDongBiCount(YiLingQuDuiHuanB);
    }
    //战斗的增加通过时间戳的逻辑来增加避免系统时间修改导致的增加问题
    public void AddGongChangBattleBi(string ADB, string LM, string FFM, bool needFlush)
    {
        AddHuoDongBi(BattleBi, ADB, needFlush);
        FlurryStatisticsGame.GongChang_AddBattleBi(LM, FFM, ADB);
    }
    //获取战斗货币
    public string GetGongChangBattleBi()
    {
        return GetHuoDongBiCount(BattleBi);
    }
    //获取战斗每日技艺
    public string GetGongChangBattleBiMeiTianJiLuNoExtra()
    {
        return GetGongChangBattleBiMeiTianJiLuNoExtra(true);
    }

    /// <summary>
    /// With checkDate a new day zeroes today's normal tally and restamps; without it the stored
    /// tally is returned as is, which AddHuoDongCoin uses so no reset happens halfway through
    /// splitting one gain.
    /// </summary>
    private string GetGongChangBattleBiMeiTianJiLuNoExtra(bool checkDate)
    {
        if (checkDate && mTimeService.IsAfterLastTime(BattleBiGetMeiTian))
        {
            SetHuoDongBiCount(BattleBiGetMeiTian, FaLaoHuHang.JiaFaLao(0), false);
            mTimeService.SetLastDateTime(BattleBiGetMeiTian, true);
        }
        return GetHuoDongBiCount(BattleBiGetMeiTian);
    }

    /// <summary>
    /// Stores the state string; a value of 1111 also sends the GongChang_AdJiaCang statistic, and
    /// TodayCanGetBattleCoinByZC adds the extra allowance only for 1111.
    /// </summary>
    public void SetToDayEtraBCState(string ShiFoKai)
    {
        SunnyPlayerPrefs.SetString(BattleBiExtraZhuangTai, ShiFoKai, true);
        if (FaLaoHuHang.JieFaLaoZheng(ShiFoKai) == 1111)
        {
            FlurryStatisticsGame.GongChang_AdJiaCang();
        }
    }

    /// <summary>
    /// On a new day zeroes the extra tally, restamps and sets the state to 2 before returning it;
    /// GetGongChangBattleBiExtra runs the same reset, so whichever is called first on a new day
    /// performs it.
    /// </summary>
    public string GetToDayEtraBCState()
    {
        if (mTimeService.IsAfterLastTime(BattleBiGetMeiTianExr))
        {
            SetHuoDongBiCount(BattleBiGetMeiTianExr, FaLaoHuHang.JiaFaLao(0), false);
            mTimeService.SetLastDateTime(BattleBiGetMeiTianExr, false);
            SetToDayEtraBCState(FaLaoHuHang.JiaFaLao("2"));

        }

        return SunnyPlayerPrefs.GetString(BattleBiExtraZhuangTai);
    }

    //增加每天技艺指挥中心的建造货币
    private void AddGongChangBattleBiMeiTianJiLu(string ADB, bool checkDate, bool needFlush)
    {
        // Adds the amount to today's normal tally, reading the old tally with or without the daily
        // reset as checkDate says.
        int Number = FaLaoHuHang.JieFaLaoZheng(ADB);
        int OldNumber = FaLaoHuHang.JieFaLaoZheng(GetGongChangBattleBiMeiTianJiLuNoExtra(checkDate));
        SetHuoDongBiCount(BattleBiGetMeiTian, FaLaoHuHang.JiaFaLao(Number + OldNumber), needFlush);
    }

    //今日剩余技艺数值
    private string GetToDayCanGetBattleBiByNomarlBtattle(bool checkDate)
    {
        // Remaining normal allowance is the Battle level cap minus today's tally. Example: cap 300
        // with 250 taken leaves 50.
        int ToDayGeted = FaLaoHuHang.JieFaLaoZheng(GetGongChangBattleBiMeiTianJiLuNoExtra(checkDate));
        return FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetJianZhuCurLevelData(JianZhuType.Battle).ShengJiDaDaoValue) - ToDayGeted);
    }


    //=================================额外指挥技艺
    private void AddGongChangBattleBiExtra(string ADB, bool checkDate, bool needFlush)
    {
        int Number = FaLaoHuHang.JieFaLaoZheng(ADB);
        int OldNumber = FaLaoHuHang.JieFaLaoZheng(GetGongChangBattleBiExtra(checkDate));
        SetHuoDongBiCount(BattleBiGetMeiTianExr, FaLaoHuHang.JiaFaLao(Number + OldNumber), needFlush);
    }

    public string GetGongChangBattleBiExtra()
    {
        return GetGongChangBattleBiExtra(true);
    }

    private string GetGongChangBattleBiExtra(bool checkDate)
    {
        if (checkDate && mTimeService.IsAfterLastTime(BattleBiGetMeiTianExr))
        {
            SetHuoDongBiCount(BattleBiGetMeiTianExr, FaLaoHuHang.JiaFaLao(0), false);
            mTimeService.SetLastDateTime(BattleBiGetMeiTianExr, false);
            SetToDayEtraBCState(FaLaoHuHang.JiaFaLao("2"));
        }
        return GetHuoDongBiCount(BattleBiGetMeiTianExr);
    }

    /// <summary>
    /// Remaining extra allowance is the config's ExtraMaxCount minus today's extra tally.
    /// </summary>
    private string GetToDayCanGetEtraBC(bool checkDate)
    {
        int ToDayGeted = FaLaoHuHang.JieFaLaoZheng(GetGongChangBattleBiExtra(checkDate));
        return FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetMeiRiMaxExtraBattleCount()) - ToDayGeted);
    }
    //=======================捡橙子货币


    //增加时间货币
    public void AddGongChangShiJianCoin(string ADB, string LM, string FFM, bool needFlush)
    {
        AddHuoDongBi(ShiJianBi, ADB, needFlush);
        FlurryStatisticsGame.GongChang_AddJiaSuBi(LM, FFM, ADB);
    }
    //获取时间货币
    public string GetGongChangShiJianCoi()
    {
        return GetHuoDongBiCount(ShiJianBi);
    }
    //电量的相关操作
    public void SetCurDianLiang(string ADB, bool needFlush)
    {
        SunnyPlayerPrefs.SetString(DianChiBi, ADB, needFlush);
    }

    public void SetCurDianLiangINT(int Dian)
    {
        SunnyPlayerPrefs.SetInt(DianChiBiINT, Dian, true);
    }

    //每次充电的上限判断
    public string ReduceCurDianLiangByAddDuiBi(string AddDuiHuanBi, bool needFlush)
    {
        // Spends DianChiBi up to what is left and returns the negative change. Example: 30 left
        // and 50 requested clamps to 30, returns JiaFaLao(-30) and leaves 0.
        int AddDuiHuanBiCOunt = FaLaoHuHang.JieFaLaoZheng(AddDuiHuanBi);
        //直接全部减完
        int Dian = FaLaoHuHang.JieFaLaoZheng(GetCurDianLiang());
        if (AddDuiHuanBiCOunt > Dian)
        {
            AddDuiHuanBiCOunt = Dian;
        }

        string result = FaLaoHuHang.JiaFaLao(-AddDuiHuanBiCOunt);
        AddHuoDongBi(DianChiBi, FaLaoHuHang.JiaFaLao(-AddDuiHuanBiCOunt), needFlush);
        return result;
    }
    /// <summary>
    /// 返回结果是加密后的
    /// </summary>
    /// <returns></returns>
    public string GetCurMaxDianLiangGetHuoBi()
    {
        // Reads the current DianChiBi as an int and turns it back into a JiaFaLao string of that
        // number.
        return FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetCurDianLiang()).ToString());
    }

    /// <summary>
    /// The first read seeds DianChiBi with the JianZhuDianChang level's full capacity and flushes
    /// it.
    /// </summary>
    public string GetCurDianLiang()
    {
        if (!SunnyPlayerPrefs.HasKey(DianChiBi))
        {
            SetCurDianLiang(GetJianZhuCurLevelData(JianZhuType.JianZhuDianChang).ShengJiDaDaoValue,true);
        }
        return GetHuoDongBiCount(DianChiBi);
    }

    /// <summary>
    /// Separate plain-int copy seeded once from the JiaFaLao value; after that only
    /// SetCurDianLiangINT changes it, not writes to DianChiBi.
    /// </summary>
    public int GetCurDianLiangINT()
    {
        if (!SunnyPlayerPrefs.HasKey(DianChiBiINT))
        {
            int now = FaLaoHuHang.JieFaLaoZheng(GetCurDianLiang());
            SetCurDianLiangINT(now);
            return now;
        }
        else
        {
            return SunnyPlayerPrefs.GetInt(DianChiBiINT);
        }
    }

    /// <summary>
    /// Low at or below 20 percent of capacity. Example: capacity 150 gives a threshold of 30, so 30
    /// is low and 31 is not.
    /// </summary>
    public bool NeedShowLowPower()
    {
        int Dian = FaLaoHuHang.JieFaLaoZheng(GetCurDianLiang());
        int Dianmax = FaLaoHuHang.JieFaLaoZheng(GetJianZhuCurLevelData(JianZhuType.JianZhuDianChang).ShengJiDaDaoValue);
        if (Dian <= Dianmax * 0.2f)
        {
            return true;
        }
        return false;
    }

    #endregion
    #region 华丽的分割线  底下是相关的基础要表现的逻辑分割线 上面是业务代码分割线

    private void SetHuoDongBiCount(string Key, string JiaMCoin, bool needFlush)
    {
        SunnyPlayerPrefs.SetString(Key, JiaMCoin, needFlush);
    }

    private string GetHuoDongBiCount(string Key)
    {
        if (SunnyPlayerPrefs.HasKey(Key))
        {
            return SunnyPlayerPrefs.GetString(Key);
        }
        else
        {
            return FaLaoHuHang.JiaFaLao("0");
        }
    }

    /// <summary>
    /// Reads the stored count and the amount back to ints, adds them and stores the sum; a negative
    /// amount subtracts, as ReduceCurDianLiangByAddDuiBi uses it, and a missing key starts from 0.
    /// </summary>
    private void AddHuoDongBi(string Key, string ChaZhiJiaM, bool needFlush)
    {
        int ADB = FaLaoHuHang.JieFaLaoZheng(ChaZhiJiaM);
        int NewCount = FaLaoHuHang.JieFaLaoZheng(GetHuoDongBiCount(Key));
        SetHuoDongBiCount(Key, FaLaoHuHang.JiaFaLao(ADB + NewCount), needFlush);
    }

    /// <summary>
    /// Ticks become whole minutes by dividing by 10000, 1000 and 60, then each minute costs 30.
    /// Example: 5 min 50 s = 3500000000 ticks gives 5 minutes and a cost of 150. Under one minute,
    /// or a negative time, gives 0 and falls back to 10.
    /// </summary>
    private string GetSkipTimeNeedHuoBi(string JiaMTimesTicks)
    {
        int NeedBi = (int)(FaLaoHuHang.JieFaLaoChang(JiaMTimesTicks) / 10000 / 1000 / 60) * 30;
        if (NeedBi <= 0)
        {
            NeedBi = 10;
        }
        return FaLaoHuHang.JiaFaLao(NeedBi);
    }
    #endregion

    #region IDapBaDetailInGameService
    

    public bool CanUpgradeCangKu()
    {
        return true;
    }

    /// <summary>
    /// Remaining battle income today: the normal allowance plus the extra allowance when the state
    /// is 1111, otherwise the normal allowance alone; both reads apply the daily reset.
    /// </summary>
    public string TodayCanGetBattleCoinByZC()
    {
        //当前状态
        if (FaLaoHuHang.JieFaLaoZheng(GetToDayEtraBCState()) == 1111)
        {
            int extraCanGet = FaLaoHuHang.JieFaLaoZheng(GetToDayCanGetEtraBC(true));
            int normalCanGet = FaLaoHuHang.JieFaLaoZheng(GetToDayCanGetBattleBiByNomarlBtattle(true));
            return FaLaoHuHang.JiaFaLao(extraCanGet + normalCanGet);
        }
        else
        {
            return GetToDayCanGetBattleBiByNomarlBtattle(true);
        }
    }

    public GoodsInfo GetHuoBiGoodsInfo()
    {
        return CurGongChangHuoDongConfig.HuoBiGoods;
    }

    public GoodsInfo GetHuoBi2GoodsInfo()
    {
        return CurGongChangHuoDongConfig.JiaSuGoods;
    }

    public GoodsInfo GetDuiHuanGoodsInfo()
    {
        return CurGongChangHuoDongConfig.DuiHuanGoods;
    }

    public GoodsInfo GetChestGoodsInfo()
    {
        return null;
    }

    public string GetHuoBiGamePerfebLuJin()
    {
        return "BigEvent/LvShui/CoinInGame";
    }

    public string GetCheckPointHuoBiPrefabPath()
    {
        return "PrimitiveObjects/BigEvent/LvShui/CoinCheckPoint";
    }

    public string GetHuoBiGetParticalLuJin()
    {
        return "BigEvent/LvShui/CoinShiqu";
    }

    public string GetChestGetParticalLuJin()
    {
        return "";
    }

    public string GetHuoBiGetAudioKey()
    {
       return "SFX_pick_up_coin";
    }

    public int GetCheckPoinHuoDongBi(int currecTravelcount)
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenCurrentData(currecTravelcount).CheckpointHuowenBi;
    }

    /// <summary>
    /// Records the gain as the last battle count, books it against today's allowances, adds the
    /// full amount to BattleBi and feeds the CunQian config. Example: normal left 50, extra left
    /// 20, gain 80: normal tally +50, extra +20 (30 capped to 20), BattleBi +80; with
    /// CunQianReturnMultiple 150, round(80 × 1.5) = 120 is added.
    /// </summary>
    public void AddHuoDongCoin(string JMC,string WoDeMingZi, string NiDeMingzi)
    {
        SetLastBattleGetHuoBiCount(JMC, false);
        //战斗货币在我们的赚取里也有记录
        //优先算普通的战斗猿，不足才算额外加成的
        AddBattleCoinJiLu();
        // Allowances are read with checkDate false, so the split uses the tallies as stored
        // without a daily reset in between.
        void AddBattleCoinJiLu()
        {
            int JMJCount = FaLaoHuHang.JieFaLaoZheng(JMC);
            int OldLefeEtCount = FaLaoHuHang.JieFaLaoZheng(GetToDayCanGetEtraBC(false));
            int OldLefeComCount = FaLaoHuHang.JieFaLaoZheng(GetToDayCanGetBattleBiByNomarlBtattle(false));

            if (JMJCount<=OldLefeComCount )
            {
                AddGongChangBattleBiMeiTianJiLu(JMC, false, true);
            }
            else
            {
                //今日可掌握库=） 全部都是  ，增加加成
                AddGongChangBattleBiMeiTianJiLu(GetToDayCanGetBattleBiByNomarlBtattle(false), false, false);
                int Last = JMJCount - OldLefeComCount;
                if (Last>OldLefeEtCount)
                {
                    Last = OldLefeEtCount;
                }
                AddGongChangBattleBiExtra(FaLaoHuHang.JiaFaLao(Last), false,true);
            }
        }

        AddHuoDongBi(BattleBi, JMC, false);
        FlurryStatisticsGame.GongChang_AddBattleBi(WoDeMingZi, NiDeMingzi, JMC);
        //这里是每次战斗增加的 返回比我的强  代表我赢
        int J = FaLaoHuHang.JieFaLaoZheng(JMC);
        int O = FaLaoHuHang.JieFaLaoZheng(GetCunQianGuanConfig().CunQianReturnMultiple);
        int KaCunQian = Mathf.RoundToInt(J * (O / 100f));
        GetCunQianGuanConfig().AddCunQianCount(FaLaoHuHang.JiaFaLao(KaCunQian));
    }

    /// <summary>
    /// Shared singleton config that AddHuoDongCoin feeds with its CunQian share.
    /// </summary>
    public ICunQianGuanConfig GetCunQianGuanConfig()
    {
        return BrireRel.SingleTon<GongChangCunQianGuanConfig>.ShareSingleTon;
    }


    /// <summary>
    /// The second currency goes straight to the ShiJianBi balance with a flush and a statistics
    /// call.
    /// </summary>
    public void AddHuoDongCoin2(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
        AddGongChangShiJianCoin(JMC, WoDeMingZi, NiDeMingzi, true);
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
        return "RongQiPingZi";
    }

    public string GetJieSuanModelName()
    {
        return "202601EventName";
    }

    #endregion

    public bool NeedOpenLeiDaHuaQiu()
    {
        return false;
    }

    public bool IsInVideoScene()
    {
        return false;
    }
}
