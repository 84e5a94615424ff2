/*
 * Runs the rules of one time-limited event. It tracks whether the event has started, ended or
 * unlocked, a boss fought by hand, an idle boss that wears down over time, attribute levels bought
 * with SJ coin, daily coin caps, sales, ads and in-game try-on gear. Stored state lives in the
 * JXDGDataService singleton and static tables come from the JXDGConfigDataService singleton. This
 * class holds only the current route's boss table, five attribute level tables, the hand-fought
 * boss HP, a rampage coin tally and an optional role override. IniteJXDGDataLoginManager must run
 * before any boss or attribute lookup, because those tables are null or empty until then. Numbers
 * travel as strings made by FaLaoHuHang.JiaFaLao and are read back with its JieFaLao methods
 * before any arithmetic.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class JXDGDataLoginManager : IHuoDongService, IHuoDongHomeRuKou, ILimitHuoBiBattleRuKouService,
IHuoDongBattleRuKouService, ITouZiService, IHuoDongRewardService, IBuLangInGameConfig, IHuoDongInGameConfig, IHuoDongAdWingConfig
{
    /// <summary>
    /// Minimum highest NORMALTRAVEL value, read from the game statistics service, that the player
    /// needs before the event unlocks. Both unlock tip strings also show this number.
    /// </summary>
    private static int unlockTravel = 4;
    /// <summary>
    /// Language key for the in-game entry name. UpdateHuoDongConfig replaces it, and
    /// GetJieSuanModelName returns the key itself rather than its text.
    /// </summary>
    string GameRuKouNameKey = "202602EventName";
    /// <summary>
    /// Boss table for the saved route, keyed by boss level. It stays null until IniteBossData runs,
    /// so any lookup by level before that throws.
    /// </summary>
    private Dictionary<int, JXDGBossData> DicCurBossData;
    /// <summary>
    /// HP of the boss fought through AttackBossGetisDead, kept in memory only. The idle boss's HP
    /// is stored separately through the save service.
    /// </summary>
    private string CurBossHp;

    /// <summary>
    /// Built on the first call to PoolItemRules and reused afterwards.
    /// </summary>
    Dictionary<string, int> poolItemRules;

    /// <summary>
    /// Read only by isCompleteGuide. ClearEvent resets the guide of GetBattleXiaoBaiModule instead.
    /// </summary>
    ElmeTiaXiaoBaiModule module = ElmeTiaXiaoBaiModule.JiXieDiGuo;

    /// <summary>
    /// Both services are process-wide singletons, so every instance of this class reads and writes
    /// the same config and saved state.
    /// </summary>
    private JXDGConfigDataService CurJXDGCofig
    {
        get
        {
            return SingleTon<JXDGConfigDataService>.ShareSingleTon;
        }
    }

    private JXDGDataService CurJXDGSaveDataService
    {
        get
        {
            return SingleTon<JXDGDataService>.ShareSingleTon;
        }
    }

    /// <summary>
    /// Current server time as a string. Each use reads it as ticks with JieFaLaoChang so it can be
    /// compared with DateTime.Ticks.
    /// </summary>
    private string mCurSvTime
    {
        get
        {
            return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
        }
    }

    /// <summary>
    /// Both loads must finish before any boss or attribute method runs, because GetSHZhiAttackBoss
    /// reads the boss table and all four combat attribute tables.
    /// </summary>
    public void IniteJXDGDataLoginManager()
    {
        IniteBossData();
        IniteShuXingConfigLevelData();
    }

    public DateTime StartActiveTime()
    {
        return GetJXDGBaseData().StartTime;
    }

    public DateTime EndActiveTime()
    {
        return GetJXDGBaseData().EndTime;
    }

    public bool CanActiveEvent()
    {
        // True only from the start tick up to, but not including, the end tick.
        return !IsNotStartActiveEvent() && !IsStopActiveEvent();
    }

    public bool IsStopActiveEvent()
    {
        return FaLaoHuHang.JieFaLaoChang(mCurSvTime) >= EndActiveTime().Ticks;
    }

    public bool IsNotStartActiveEvent()
    {
        return FaLaoHuHang.JieFaLaoChang(mCurSvTime) < StartActiveTime().Ticks;
    }

    /// <summary>
    /// Records the start only once. The save service's start time is written the first time the
    /// window is open, the player is unlocked and no start is stored yet.
    /// </summary>
    public void ActiveEvent()
    {
        // IsUnlock runs only when the window is open, because && stops at the first false
        // condition.
        if (CanActiveEvent() && IsUnlock() && !CurJXDGSaveDataService.IsActiveEvent())
        {
            CurJXDGSaveDataService.SetEventStartTimes();
        }
    }

    public bool IsUnlock()
    {
        bool isUnlock = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL") >= unlockTravel;
        if (isUnlock)
        {
            // Fires on every call that finds the player unlocked, not only the first.
            FlurryStatisticsGame.HuoWen_Unlock();
        }
        return isUnlock;
    }

    /// <summary>
    /// The battle ends at midnight of the start date plus BattleKeepDays. For example, a start at
    /// 15:00 on day 1 with 3 keep days ends at day 4, 00:00. Without a stored start the result is
    /// today's midnight, which is never later than now, so IsEndBattle reports the battle as ended.
    /// </summary>
    public DateTime GetBattleEndTime()
    {
        DateTime battleEndTime;
        DateTime curActiveTime;
        if (CurJXDGSaveDataService.GetActiveTime(out curActiveTime))
        {
            battleEndTime = curActiveTime.AddDays(FaLaoHuHang.JieFaLaoZheng(GetJXDGBaseData().BattleKeepDays));
        }
        else
        {
            battleEndTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        }
        // Date drops the time of day, so the battle always closes at midnight.
        return battleEndTime.Date;
    }

    /// <summary>
    /// Calls ActiveEvent first, so simply asking can record the start time when the conditions are
    /// met.
    /// </summary>
    public bool IsActiveEvent()
    {
        ActiveEvent();
        DateTime dateTime;
        return CurJXDGSaveDataService.GetActiveTime(out dateTime);
    }

    /// <summary>
    /// Falls back to the current server time when no start is stored.
    /// </summary>
    public DateTime GetActiveTime()
    {
        DateTime dateTime;
        if (!CurJXDGSaveDataService.GetActiveTime(out dateTime))
        {
            dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        }
        return dateTime;
    }

    /// <summary>
    /// Arabic puts the unlock word first and the travel icon last; other languages reverse that
    /// order. The count sits in the middle either way.
    /// </summary>
    public string RuKouButtonUnlockTips()
    {
        string unlockTips = "";
        string unlockString = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        string travelIcon = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
        if (GameLanguageIP.isAR)
        {
            unlockTips = unlockString + " " + unlockTravel.ToString() + " " + travelIcon;
        }
        else
        {
            unlockTips = travelIcon + " " + unlockTravel.ToString() + " " + unlockString;
        }
        return unlockTips;
    }

    public JXDGBaseData GetJXDGBaseData()
    {
        return CurJXDGCofig.GetJXDGBaseData();
    }

    #region Boss部分

    /// <summary>
    /// Picks the boss table by the saved route and sets the in-memory HP to the full HP of the
    /// saved level. A level missing from that table throws KeyNotFoundException.
    /// </summary>
    private void IniteBossData()
    {
        DicCurBossData = CurJXDGCofig.GetJXDGBossDataList(CurJXDGSaveDataService.GetBossLuXian());
        int currBossLevel = FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetBossLevel());
        CurBossHp = DicCurBossData[currBossLevel].BossHp;
    }

    /// <summary> 返回Boss是不是死了 </summary>
    public bool AttackBossGetisDead(out JXDGAttackType curAttckType, out int HurtCount)
    {
        bool isBossDead = false;
        // The out values come straight from GetSHZhiAttackBoss, which rolls for hit and crit.
        string bossNextHp = GetSHZhiAttackBoss(out curAttckType, out HurtCount);

        // bossNextHp holds the damage dealt, so leftCount is the new HP. For example, 120 HP hit
        // for 50 leaves 70, and a hit for 150 leaves -30, which counts as dead.
        var leftCount = FaLaoHuHang.JieFaLaoZheng(CurBossHp) - FaLaoHuHang.JieFaLaoZheng(bossNextHp);
        if (leftCount <= 0)
        {
            isBossDead = true;
        }
        string leftStr = FaLaoHuHang.JiaFaLao(leftCount);
        // Negative HP is stored as it is. RefreshBossHp restores full HP for the next fight.
        CurBossHp = leftStr;
        return isBossDead;
    }

    /// <summary>
    /// Moves the saved level to the next boss's level; on the last boss the level stays as it is.
    /// CurBossHp and the stored idle HP keep their old values until RefreshBossHp or RefreshNewGuai
    /// runs.
    /// </summary>
    public void RefreshBossNewLevel()
    {

        if (GetCurBossConfigData().NextBoss != null)
        {
            CurJXDGSaveDataService.SetBossLevel(GetCurBossConfigData().NextBoss.BossLevel);
        }
    }

    /// <summary>
    /// Damage per idle hit, sized so a boss dies in about GuaJiJianGE / GuaJiSuDu hits. For
    /// example, 1000 HP with interval 10000 and speed 1000 gives 10 hits of 100. Integer division
    /// rounds both the hit count and the damage down, and damage is raised to at least 1.
    /// </summary>
    string GetSHZhiGuaJi()
    {
        // Idle damage is zero once the battle has ended.
        if (IsEndBattle())
        {
            return FaLaoHuHang.JiaFaLao(0);
        }
        // Uses the current level's full HP, not the HP left, so every hit is the same size.
        int curBossHp = FaLaoHuHang.JieFaLaoZheng(GetCurBossConfigData().BossHp);
        long guaJiSpeedTime = FaLaoHuHang.JieFaLaoChang(CurJXDGCofig.GetJXDGBaseData().GuaJiJianGE);
        long guaJiSpeed = FaLaoHuHang.JieFaLaoChang(CurJXDGCofig.GetJXDGBaseData().GuaJiSuDu);
        int dataTimes = (int)(guaJiSpeedTime / guaJiSpeed);
        int value = curBossHp / dataTimes;

        if (value <= 0)
        {
            value = 1;
        }
        return FaLaoHuHang.JiaFaLao(value);
    }

    /// <summary>
    /// Rolls one manual attack. Each attribute's value comes from its current level, and hit
    /// chance, armor and crit are computed against the boss's dodge, armor and luck. Damage is at
    /// least 1 even on a miss. The method returns the damage as a string and also reports it, with
    /// its attack type, through the out values.
    /// </summary>
    string GetSHZhiAttackBoss(out JXDGAttackType curAttckType, out int HurtCount)
    {
        JXDGBossData curBossData = GetCurBossConfigData();

        bool isAttakOk = true;
        bool isLuckyAttack = false;
        curAttckType = JXDGAttackType.Normal;

        // Counts how many of the four combat attributes are at their last level, meaning they have
        // no NextLevelData.
        int MaxZhangLeveCount = 0;
        int AddAttack = 0;
        int AddLuckyAttack = 0;
        int AddPojia = 0;
        int AddMingZhongJia = 0;

        JXDGShuXingConfigLevelData atkData = GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.ATK.ToString()));
        AddAttack += FaLaoHuHang.JieFaLaoZheng(atkData.NowLevelValue);
        if (atkData.NextLevelData == null)
        {
            MaxZhangLeveCount++;
        }
        JXDGShuXingConfigLevelData luckyAtackData = GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.LuckyAttack.ToString()));
        AddLuckyAttack += FaLaoHuHang.JieFaLaoZheng(luckyAtackData.NowLevelValue);
        if (luckyAtackData.NextLevelData == null)
        {
            MaxZhangLeveCount++;
        }
        JXDGShuXingConfigLevelData poJiaData = GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.PoJia.ToString()));
        AddPojia += FaLaoHuHang.JieFaLaoZheng(poJiaData.NowLevelValue);
        if (poJiaData.NextLevelData == null)
        {
            MaxZhangLeveCount++;
        }
        JXDGShuXingConfigLevelData minZhongData = GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.MinZhong.ToString()));
        AddMingZhongJia += FaLaoHuHang.JieFaLaoZheng(minZhongData.NowLevelValue);
        if (minZhongData.NextLevelData == null)
        {
            MaxZhangLeveCount++;
        }
        // Three or four maxed attributes multiply attack by 1.5. Convert.ToInt32 rounds halves to
        // even, so 25 becomes 38 (from 37.5) and 15 becomes 22 (from 22.5).
        if (MaxZhangLeveCount >= 3)
        {
            AddAttack = System.Convert.ToInt32(AddAttack * 1.5f);
        }

        // Hit percent is 90 plus 0.7 per point of accuracy over the boss's dodge, truncated to an
        // int. Accuracy 20 against dodge 10 gives about 97. At 100 or more the attack always hits;
        // at 0 or less it always misses.
        int bossMingZhong = (int)(((AddMingZhongJia - FaLaoHuHang.JieFaLaoZheng(curBossData.BossShanBi)) * 0.007f + 0.9f) * 100);

        // Random.Range with int bounds returns 0 to 99, so the attack misses when the roll is at
        // or above the hit percent.
        if (UnityEngine.Random.Range(0, 100) >= bossMingZhong)
        {
            isAttakOk = false;
        }

        int hurt = 0;
        if (isAttakOk)
        {
            // Armor penetration lowers boss armor, but never below zero.
            int localHuJia = FaLaoHuHang.JieFaLaoZheng(curBossData.BossHuJia) - AddPojia;
            if (localHuJia <= 0)
            {
                localHuJia = 0;
            }
            // Damage is divided by 1 + armor/5. With 10 armor left the divisor is 3, so attack 90
            // deals 30. Truncation to int drops any fraction.
            float hujiaYinziX = 1f + localHuJia * 1f / 5f;
            float YinFaiYingOrWu = 1f / hujiaYinziX;

            hurt = (int)(AddAttack * YinFaiYingOrWu);

            // Crit percent is 30 plus 0.75 per point of luck over the boss's luck, so luck 20
            // against 0 gives 45. A crit doubles the damage after the armor reduction.
            int localBaoJi = (int)(((AddLuckyAttack - FaLaoHuHang.JieFaLaoZheng(curBossData.BossLucky)) * 0.0075f + 0.3f) * 100);

            if (UnityEngine.Random.Range(0, 100) < localBaoJi)
            {
                isLuckyAttack = true;
            }
            if (isLuckyAttack)
            {
                hurt *= 2;
                curAttckType = JXDGAttackType.LuckyAttack;
            }
        }
        else
        {
            // A miss leaves hurt at 0, which the floor below turns into 1.
            curAttckType = JXDGAttackType.WeiMingZhong;
        }
        if (hurt <= 0)
        {
            hurt = 1;
        }
        HurtCount = hurt;

        return FaLaoHuHang.JiaFaLao(hurt);
    }

    /// <summary>
    /// Looks up the saved level on every call, so it follows SetBossLevel immediately.
    /// </summary>
    public JXDGBossData GetCurBossConfigData()
    {
        int currBossLevel = FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetBossLevel());
        return DicCurBossData[currBossLevel];
    }

    /// <summary>
    /// Resets the stored idle HP to the current level's full HP.
    /// </summary>
    public void RefreshCurGuaiLeftHp()
    {
        CurJXDGSaveDataService.SetGuaJiGuaiLeftHP(GetCurBossConfigData().BossHp);
    }

    /// <summary>
    /// Seeds the stored idle HP with full HP the first time, so later reads always find a value.
    /// </summary>
    public string GetGuaJiGuaiLeftHP()
    {
        if (!CurJXDGSaveDataService.HaveBossHasHPKey())
        {
            RefreshCurGuaiLeftHp();
        }
        return CurJXDGSaveDataService.GetGuaJiGuaiLeftHP();
    }

    #endregion

    public string GetCurBossHp()
    {
        return CurBossHp;
    }

    /// <summary>
    /// Reads the saved level again, so after RefreshBossNewLevel this gives the new boss's full HP.
    /// </summary>
    public void RefreshBossHp()
    {
        int currBossLevel = FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetBossLevel());
        CurBossHp = DicCurBossData[currBossLevel].BossHp;
    }

    /// <summary>
    /// A rampage may start once KuangBaoStatJianGeTimes hours have passed since the last start, and
    /// never after the battle ends. With a stored start, curLeftTicks changes from ticks elapsed to
    /// ticks still to wait, clamped at 0. For example, a 4 hour interval with 3 hours passed
    /// returns false and one hour of ticks. With no stored start it returns true until the battle
    /// ends.
    /// </summary>
    public bool CanStartBuLang(out string curLeftTicks)
    {
        if (CurJXDGSaveDataService.GetLastStartBaoZouPassTime(out curLeftTicks))
        {
            if (IsEndBattle())
            {
                return false;
            }
            // The save service fills curLeftTicks with the ticks elapsed since the last start.
            // That value is read here before being overwritten with the time left.
            long lastPassTimeSpan = FaLaoHuHang.JieFaLaoChang(curLeftTicks);
            long canHuoLeftTimeSpan = FaLaoHuHang.JieFaLaoChang(CurJXDGCofig.GetJXDGBaseData().KuangBaoStatJianGeTimes) * TimeSpan.TicksPerHour - lastPassTimeSpan;
            if (canHuoLeftTimeSpan <= 0)
            {
                canHuoLeftTimeSpan = 0;
            }
            curLeftTicks = FaLaoHuHang.JiaFaLao(canHuoLeftTimeSpan);
            // Compares against the same interval again, so the result agrees with a remaining time
            // of zero.
            if (lastPassTimeSpan >= FaLaoHuHang.JieFaLaoChang(CurJXDGCofig.GetJXDGBaseData().KuangBaoStatJianGeTimes) * TimeSpan.TicksPerHour)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        else
        {
            if (IsEndBattle())
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Stores now as the rampage start, which restarts the CanStartBuLang wait.
    /// </summary>
    public void SetStartBaoZouModel()
    {
        CurJXDGSaveDataService.SetBaoZouStartTime();
    }

    public LinkedList<JXDGDuiHuanData> GetCurDuiHuanData()
    {
        return CurJXDGCofig.GetLikedListDuiHuanData();
    }

    public List<JXDGYiChuDuiHuanData> GetYiChuDuiHuanDatas()
    {
        return CurJXDGCofig.GetYiChuDuiHuanDatas();
    }

    public void DuiHuanItem(int ID)
    {
        CurJXDGSaveDataService.SetYiDuiHuanJiangLi(ID);
    }

    public string YiDuiHuanJiangLi(int ID)
    {
        return CurJXDGSaveDataService.YiDuiHuanJiangLi(ID);
    }

    public string YiChuDuiHuanTimes(int id)
    {
        return CurJXDGSaveDataService.YiChuDuiHuanTimes(id);
    }

    /// <summary>
    /// Adds to the stored count instead of replacing it: 2 stored plus 3 gives 5.
    /// </summary>
    public void AddYiChuDuiHuanTimes(int id, string times)
    {
        int curTimes = FaLaoHuHang.JieFaLaoZheng(times);
        int yiFounrTimes = FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.YiChuDuiHuanTimes(id));
        CurJXDGSaveDataService.SetYiChuDuiHuanTimes(id, FaLaoHuHang.JiaFaLao(curTimes + yiFounrTimes));
    }

    #region IHuoDongService

    public string HuoBiGoodsId
    {
        get
        {
            return FaLaoHuHang.JiaFaLao(GetHuoBiGoodsInfo().goodListID);
        }
    }

    /// <summary>
    /// A fixed 88, independent of config.
    /// </summary>
    public string HuoBiCount
    {
        get
        {
            return FaLaoHuHang.JiaFaLao(88);
        }
    }

    /// <summary>
    /// 如果 角色配置存在，优先使用角色配置
    /// </summary>
    /// <value>The hou dong role config.</value>
    public HuoDongRoleConfig HuoDongRoleConfig
    {
        // Set only by UpdateHuoDongConfig. When it is not null, the try-on, chat model and chat
        // name getters use it instead of config.
        get; private set;
    }

    #endregion

    #region IHuoDongHomeRuKou

    public string HomeRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JXDG_ZhanChangRuKouTitle2");
    }

    #endregion

    /// <summary>
    /// Replaces the entry name key and the role override together. A config whose RoleConfig is
    /// null clears any earlier override.
    /// </summary>
    public void UpdateHuoDongConfig(HuoDongConfig.Config config)
    {
        GameRuKouNameKey = config.GameRuKouNameKey;
        this.HuoDongRoleConfig = config.RoleConfig;
    }

    public string GetEventName()
    {
        return CurJXDGCofig.GetJXDGBaseData().EventName;
    }

    public string StopActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }

    /// <summary>
    /// Appends StartActiveTime's default ToString, so the date format follows the current culture.
    /// </summary>
    public string NotStartActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayEventOpenTime") + StartActiveTime().ToString();
    }

    /// <summary>
    /// Uses the same order rule as RuKouButtonUnlockTips, with bracketed colour codes around each
    /// part.
    /// </summary>
    public string UnlockTips()
    {
        string unlockString = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        string travelIcon = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
        string unlockTips = "";
        if (!GameLanguageIP.isAR)
        {
            unlockTips = string.Format("[00F4FFFF]{0}[FFE163FF]{1}[808080FF]  |  [FFFFFFFF]{2}", travelIcon, unlockTravel, unlockString);
        }
        else
        {
            unlockTips = string.Format("{0}[808080FF]  |  [FFE163FF]{1} [00F4FFFF]{2}", unlockString, unlockTravel, travelIcon);
        }

        return unlockTips;
    }

    /// <summary>
    /// The battle counts as ended once server time reaches the battle-end midnight. Without a
    /// stored start, GetBattleEndTime is today's midnight, so this returns true.
    /// </summary>
    public bool IsEndBattle()
    {
        return GetBattleEndTime().Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

    public string EndBattleTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }

    /// <summary> 多活动美术需求 活动超出结束时间4天之后，算作完全结束 </summary>
    public bool IsRealEnd()
    {
        // Outside the window with no stored start there is nothing left to show, so the event
        // counts as fully ended. The IsActiveEvent call here may record a start.
        if (!CanActiveEvent() && !IsActiveEvent())
        {
            return true;
        }
        // The event fully ends four days after the battle end, but never before EndActiveTime. A
        // battle end on day 10 with EndActiveTime on day 12 gives day 14; with EndActiveTime on
        // day 20, day 20 is used.
        DateTime curBattleEndTime = GetBattleEndTime().AddDays(4);
        if (curBattleEndTime.Ticks < EndActiveTime().Ticks)
        {
            curBattleEndTime = EndActiveTime();
        }
        return curBattleEndTime.Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

    /// <summary>
    /// Returns the same dictionary instance every time, so changes a caller makes to it persist.
    /// </summary>
    public Dictionary<string, int> PoolItemRules()
    {
        if (poolItemRules == null)
        {
            poolItemRules = new Dictionary<string, int>();
            poolItemRules.Add("BigEvent/MiniCodeVPre/$$MiniCodeShengJi", 10);
            poolItemRules.Add("BigEvent/MiniCodeVPre/$$MiniCodeFenShu", 20);
            poolItemRules.Add("BigEvent/MiniCodeVPre/$$BaozouGetCoin", 20);

        }
        return poolItemRules;
    }

    public HuoDongXiongType GetHuoDongXiongType()
    {
        return HuoDongXiongType.Brown;
    }

    public string RealEndTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayDuiHuanEvent_TimeOut");
    }

    public string PrefabPath()
    {
        return CurJXDGCofig.GetJXDGBaseData().PrefabPath;
    }

    /// <summary>
    /// The red dot shows when the earnings ratio is at least 0.8 or a rampage can start now.
    /// </summary>
    public bool HaveRedPoint()
    {
        float feiLvZhi = GetShouYiBaiFenBi();

        if (feiLvZhi >= 0.8f)
        {
            return true;
        }

        string leftLuTicks;
        bool canDaoJiShi = CanStartBuLang(out leftLuTicks);
        if (canDaoJiShi)
        {
            return true;
        }
        return false;
    }

    public bool HaveSalePageRedPoint()
    {
        return true;
    }

    /// <summary>
    /// Writes the flag only while the local store still allows showing it.
    /// </summary>
    public void SetSalePageRedPoint()
    {
        string eventTag = "JXDG";
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetCanShowHuoDongSaleNew(eventTag))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetCanShowHuoDongSaleNew(eventTag);
        }
    }

    public DateTime GetRuKouEndTime()
    {
        return GetBattleEndTime();
    }

    /// <summary>
    /// Wipes the event's saved data: base, boss, sale, coin and battle records. It then clears each
    /// exchange, removed-exchange and sale entry by the ids listed in config, and finally the
    /// attributes.
    /// </summary>
    public void ClearEvent()
    {
        CurJXDGSaveDataService.ClearBaseData();
        CurJXDGSaveDataService.ClearBossData();
        CurJXDGSaveDataService.ClearSaleData();
        CurJXDGSaveDataService.ClearHuoBiData();
        CurJXDGSaveDataService.ClearBattleCoin();
        CurJXDGSaveDataService.DeleteLastBattleGetHuoBiCount(false);

        foreach (var item in GetCurDuiHuanData())
        {
            CurJXDGSaveDataService.ClearDuiHuanData(item.DuiHuanID);
        }

        foreach (var item in GetYiChuDuiHuanDatas())
        {
            CurJXDGSaveDataService.ClearYiChuDuiHuanData(item.DuiHuanId);
        }

        // Walks every JXDGSaleType value, so a new sale type is cleared without changing this
        // loop.
        foreach (JXDGSaleType cursale in Enum.GetValues(typeof(JXDGSaleType)))
        {
            foreach (var item in GetSaleConfig(cursale))
            {
                CurJXDGSaveDataService.ClearSaleBuyData(item.SaleID);
            }
        }

        CurJXDGSaveDataService.ClearShuXingData();

        // The battle guide is reset only when the global flag asks for it.
        if (ElmeTiaNeiHan.NeedRestartHuoDongBattleGuide)
        {
            ElmeTiaNeiHan.DeleteXiaoBaiSet(GetBattleXiaoBaiModule());
        }
    }

    public GameBattleMode GetGameBattleMode()
    {
        return GameBattleMode.BuLang;
    }

    public bool CanUpgradeCangKu()
    {
        return false;
    }

    /// <summary>
    /// Coins still obtainable today: the normal cap minus normal coins taken, plus, when the extra
    /// store is open, the extra cap minus extra coins taken. For example, caps of 500 and 200 with
    /// 300 and 50 taken give 350 when the store is open and 200 when it is closed.
    /// </summary>
    public string TodayCanGetBattleCoinByZC()
    {
        string GetToDayCanGetBattleBiByNomarlBtattle()
        {
            int todayBattleCount = FaLaoHuHang.JieFaLaoZheng(GetGongChangBattleBiMeiTianJiLuNoExtra());
            return FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetMeiRiZuiDaHuoBiCount()) - todayBattleCount);
        }

        string GetToDayCanGetEtraBC()
        {
            int extcurvalue = FaLaoHuHang.JieFaLaoZheng(GetGongChangBattleBiExtra());
            return FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetMeiRiMaxExtraBattleCount()) - extcurvalue);
        }

        // The value 1111 marks the extra store as open; AddHuoDongCoin checks for the same value.
        if (FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetTodayErWaiCangStatus(true)) == 1111)
        {
            int extCanGetTimes = FaLaoHuHang.JieFaLaoZheng(GetToDayCanGetEtraBC());
            int nomartCanGetTimes = FaLaoHuHang.JieFaLaoZheng(GetToDayCanGetBattleBiByNomarlBtattle());
            return FaLaoHuHang.JiaFaLao(extCanGetTimes + nomartCanGetTimes);
        }
        return GetToDayCanGetBattleBiByNomarlBtattle();
    }

    public string GetGongChangBattleBiMeiTianJiLuNoExtra()
    {
        return CurJXDGSaveDataService.GetBattleGetCoin(true);
    }

    public string GetGongChangBattleBiExtra()
    {
        return CurJXDGSaveDataService.GetBattleGetExtraCoin();
    }

    public string GetMeiRiZuiDaHuoBiCount()
    {
        return CurJXDGCofig.GetJXDGBaseData().MaxBattleGetCoin;
    }

    public string GetMeiRiMaxExtraBattleCount()
    {
        return CurJXDGCofig.GetJXDGBaseData().MaxEtraBattleGetCoin;
    }

    public void SetToDayEtraBCState(string ShiFoKai)
    {
        CurJXDGSaveDataService.SetTodayErWaiCangStatus(ShiFoKai);
    }

    public string GetToDayEtraBCState()
    {
        return CurJXDGSaveDataService.GetTodayErWaiCangStatus(true);
    }

    public string GetIsBuyTouZi()
    {
        return CurJXDGSaveDataService.GetIsBuyTouZi();
    }

    public void SetIsBuyTouZi()
    {
        CurJXDGSaveDataService.SetIsBuyTouZi();
    }

    public void StartTouZiDaoJiShi()
    {
        CurJXDGSaveDataService.StartTouZiDaoJiShi();
    }

    public string GetTouZiDaoJiShi()
    {
        return CurJXDGSaveDataService.GetTouZiDaoJiShi();
    }

    public string GetTouZiHuoBiName()
    {
        return GetDuiHuanBiGoodsInfo().goodListID;
    }

    public string GetOwnTouZiCostHuoBi()
    {
        return CurJXDGSaveDataService.GetDuiHuanBiCount();
    }

    /// <summary>
    /// Credits exchange coin, the same as AddDuiHuanCount.
    /// </summary>
    public void AddTouZiHuoBi(string ADB, string LM, string FFM)
    {
        CurJXDGSaveDataService.AddDuiHuanCount(ADB, LM, FFM);
    }

    public string ZouTiHuoBiBuZuTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("CurrencyBuzu");
    }

    /// <summary>
    /// Matches the reward id against the SJ coin and exchange coin goods ids.
    /// </summary>
    public bool IsHuoDongReward(string rewardType)
    {
        return rewardType.Equals(CurJXDGCofig.ShengJiBi.goodListID) || rewardType.Equals(CurJXDGCofig.DuiHuanBi.goodListID);
    }

    /// <summary>
    /// Credits one of the two coins by goods id. Any other type is ignored.
    /// </summary>
    public void AddHuoDongReward(string rewardType, string rewardCount, string LM, string FFM)
    {
        if (rewardType.Equals(CurJXDGCofig.ShengJiBi.goodListID))
        {
            CurJXDGSaveDataService.AddSJBiCount(rewardCount, LM, FFM);
        }
        else if (rewardType.Equals(CurJXDGCofig.DuiHuanBi.goodListID))
        {
            CurJXDGSaveDataService.AddDuiHuanCount(rewardCount, LM, FFM);
        }
    }

    public GoodsInfo GetHuoBiGoodsInfo()
    {
        return CurJXDGCofig.ShengJiBi;
    }

    public GoodsInfo GetDuiHuanBiGoodsInfo()
    {
        return CurJXDGCofig.DuiHuanBi;
    }

    public GoodsInfo GetChestGoodsInfo()
    {
        return null;
    }

    public string GetHuoBiGamePerfebLuJin()
    {
        return "BigEvent/MiniCodeVPre/JokerBossCoinInGame";
    }

    public string GetCheckPointHuoBiPrefabPath()
    {
        return "PrimitiveObjects/BigEvent/MiniCodeVPre/CoinCheckPoint";
    }

    public string GetHuoBiGetParticalLuJin()
    {
        return "particles/JokerBossCoinShiqu";
    }

    public string GetChestGetParticalLuJin()
    {
        return "BigEvent/MiniCodeVPre/JokerBossChestTexiao";
    }

    public string GetHuoBiGetAudioKey()
    {
        return "SFX_pick_up_coin";
    }

    /// <summary>
    /// Reads CheckpointHuowenBi from the HuoWenBattleConfig entry for the given travel count.
    /// </summary>
    public int GetCheckPoinHuoDongBi(int currecTravelcount)
    {
        //获取本次boss战的活动币奖励
        var curHuoBiCount = SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenCurrentData(currecTravelcount).CheckpointHuowenBi;
        return curHuoBiCount;
    }

    /// <summary>
    /// Adds battle coins JMC. The daily tally is capped, but the SJ balance always receives the
    /// full JMC. The savings jar receives CunQianReturnMultiple percent of JMC.
    /// </summary>
    public void AddHuoDongCoin(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
        // Records the day's normal total up to MaxBattleGetCoin and sends any overflow to the
        // extra tally, but only while the extra store is open. For example, with a cap of 500, 450
        // stored and 100 earned, normal becomes 500. The overflow of 50 plus 20 already in extra
        // gives 70, capped at MaxEtraBattleGetCoin.
        void AddBattleCoinJiLu()
        {
            int canGetMaxCount = FaLaoHuHang.JieFaLaoZheng(GetMeiRiZuiDaHuoBiCount());
            int Nomaltotle = FaLaoHuHang.JieFaLaoZheng(JMC) + FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetBattleGetCoin(false));

            int actualNormalToAdd;
            int exToAdd = 0;
            if (Nomaltotle <= canGetMaxCount)
            {
                // SetBattleGetCoin receives the new total, not the amount just earned.
                actualNormalToAdd = Nomaltotle;
            }
            else
            {
                actualNormalToAdd = canGetMaxCount;
                Nomaltotle -= canGetMaxCount;
                if (CurJXDGSaveDataService.GetTodayErWaiCangStatus(false) == FaLaoHuHang.JiaFaLao(1111))
                {
                    exToAdd = Mathf.Min(Nomaltotle + FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetBattleGetExtraCoin()), FaLaoHuHang.JieFaLaoZheng(GetMeiRiMaxExtraBattleCount()));//额外仓里的统计
                }
            }
            if (actualNormalToAdd > 0)
            {
                CurJXDGSaveDataService.SetBattleGetCoin(FaLaoHuHang.JiaFaLao(actualNormalToAdd), WoDeMingZi, NiDeMingzi);
            }
            if (exToAdd > 0)
            {
                CurJXDGSaveDataService.SetBattleGetExtraCoin(FaLaoHuHang.JiaFaLao(exToAdd), WoDeMingZi, NiDeMingzi);
            }
        }

        AddBattleCoinJiLu();

        CurJXDGSaveDataService.AddSJBiCount(JMC, WoDeMingZi, NiDeMingzi);
        // Kept for CheckLastBattleSpecialReward, which compares it with 4500.
        CurJXDGSaveDataService.SetLastBattleGetHuoBiCount(JMC, false);

        //处理存钱功能
        int cunqianFenBi = FaLaoHuHang.JieFaLaoZheng(GetCunQianGuanConfig().CunQianReturnMultiple);
        // Percent share rounded by Mathf.RoundToInt, which sends halves to the even number. 100
        // coins at 30 gives 30; 5 coins at 50 gives 2.
        int shouyiInt = Mathf.RoundToInt(FaLaoHuHang.JieFaLaoZheng(JMC) * (cunqianFenBi / 100f));
        GetCunQianGuanConfig().AddCunQianCount(FaLaoHuHang.JiaFaLao(shouyiInt));
    }

    public void AddHuoDongChest(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
        //do nothing
    }

    public ICunQianGuanConfig GetCunQianGuanConfig()
    {
        return SingleTon<JXDGCunQianGuanConfig>.ShareSingleTon;
    }

    /// <summary>
    /// Looks up whatever key UpdateHuoDongConfig last set, or the default key.
    /// </summary>
    public string GameRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(GameRuKouNameKey);
    }

    public bool GetIsCanGetChest()
    {
        return false;
    }

    public string GetJieSuanBiaoShiName()
    {
        return "JiXieHeXin";
    }

    public string GetJieSuanModelName()
    {
        return GameRuKouNameKey;
    }

    public bool GetIsTryClothToday()
    {
        return CurJXDGSaveDataService.GetIsTryClothToday();
    }

    public void SetIsTryClothToday()
    {
        CurJXDGSaveDataService.SetIsTryClothToday();
    }

    #region  IHuoDongInGameConfig

    /// <summary>
    /// 优先使用角色配置
    /// </summary>
    /// <returns>The try equip0.</returns>
    public string GetTryEquip0()
    {
        if (this.HuoDongRoleConfig != null)
        {
            return this.HuoDongRoleConfig.equipment_0;
        }
        return CurJXDGCofig.InGameTry.e0;
    }

    public string GetTryEquip1()
    {
        if (this.HuoDongRoleConfig != null)
        {
            return this.HuoDongRoleConfig.equipment_1;
        }
        return CurJXDGCofig.InGameTry.e1;
    }

    public string GetTryEquip2()
    {
        if (this.HuoDongRoleConfig != null)
        {
            return this.HuoDongRoleConfig.equipment_2;
        }
        return CurJXDGCofig.InGameTry.e2;
    }

    public string GetTryEquip3()
    {
        if (this.HuoDongRoleConfig != null)
        {
            return this.HuoDongRoleConfig.equipment_3;
        }
        return CurJXDGCofig.InGameTry.e3;
    }

    public string GetTryHair()
    {
        if (this.HuoDongRoleConfig != null)
        {
            return this.HuoDongRoleConfig.hair;
        }
        return CurJXDGCofig.InGameTry.h;
    }

    /// <summary>
    /// A role override replaces the config weapon. A negative result means no weapon and falls back
    /// to the default ZuoLuo's id.
    /// </summary>
    public int GetTryWeapon()
    {
        int result = CurJXDGCofig.InGameTry.w;
        if (this.HuoDongRoleConfig != null)
        {
            result = this.HuoDongRoleConfig.weapon;
        }
        if (result < 0)
        {
            result = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().UniqueIdInt;
        }
        return result;
    }

    #endregion
    #region HuoWenBattle得到点活动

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

    public int GetHuoWenBattlePreToolAddTimes()
    {
        return SingleTon<HuoWenBattleConfig>.ShareSingleTon.GethuoBattlePreToolAddTimes();
    }

    public long GetHuoWenZhanBSJForMil()
    {
        return SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenBattleBaseLeftSeconds();
    }

    public ElmeTiaXiaoBaiModule GetBattleXiaoBaiModule()
    {
        return ElmeTiaXiaoBaiModule.GoodXiongBattle;
    }

    /// <summary>
    /// Offers reward a588 only when all three hold: the player does not own it, it is not recorded
    /// as taken, and the last battle brought at least 4500 coins. Otherwise the other literal is
    /// returned. Both results pass through JiaFaLao.
    /// </summary>
    public string CheckLastBattleSpecialReward()
    {
        string inv = "a588";

        int content = 0;
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(inv)
 && inv != FaLaoHuHang.JieFaLaoZi(CurJXDGSaveDataService.GetLastBattleSpecialRewardIsGet(false)))
        {
            content = FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetLastBattleGetHuoBiCount(false));
        }

        return FaLaoHuHang.JiaFaLao(content >= 4500 ? inv : "BuYaoZuoBi");
    }

    /// <summary>
    /// Marks a588 as taken, so CheckLastBattleSpecialReward stops offering it.
    /// </summary>
    public void SetIsGetLastBattleSpecialReward()
    {
        CurJXDGSaveDataService.SetLastBattleSpecialRewardIsGet(FaLaoHuHang.JiaFaLao("a588"), true);
    }

	#endregion

	#region Ad Wing

    public void RefreshNextOpenHuoDongNeedShowADWing()
    {
        
    }

    public void DoAdWingDaoJiShi(double unscaledDeltaTime)
    {
        
    }

    /// <summary>
    /// With a role override, a new ModelInfo is built from it on each call. Otherwise the config's
    /// own instance is returned.
    /// </summary>
    public JinxBlaBlaBla.ModelInfo GetJinxBlaBlaBlaModelInfo()
    {
        if (this.HuoDongRoleConfig != null)
        {
            return new JinxBlaBlaBla.ModelInfo(this.HuoDongRoleConfig, this.HuoDongRoleConfig.MeiMaoIndex);
        }
        return CurJXDGCofig.BlaBlaEquip;
    }

    public string GetBlaBlaDuiHuaName()
    {
        if (this.HuoDongRoleConfig != null)
        {
            return this.HuoDongRoleConfig.DuiHuaName;
        }
        return CurJXDGCofig.BlaBlaDuiHuaName;
    }

	#endregion

    public bool isCompleteGuide()
    {
        return ElmeTiaNeiHan.GetXiaoBaiAllWan(module);
    }

    #region IHuoDongRewardService

    public string GetDuiHuanBiCount()
    {
        return CurJXDGSaveDataService.GetDuiHuanBiCount();
    }

    public void AddDuiHuanCount(string addJiaMiCount, string LM, string FFM)
    {
        CurJXDGSaveDataService.AddDuiHuanCount(addJiaMiCount, LM, FFM);
    }

    public string GetSJBiCount()
    {
        return CurJXDGSaveDataService.GetSJBiCount();
    }

    public float GetShouYiBaiFenBi()
    {
        return CurJXDGSaveDataService.GetShouYiBaiFenBi();
    }

    /// <summary>
    /// Reward types other than the two coins report 0.
    /// </summary>
    public string GetHuoDongRewardCount(string rewardType)
    {
        if (rewardType.Equals(CurJXDGCofig.ShengJiBi.goodListID))
        {
            return GetSJBiCount();
        }
        else if (rewardType.Equals(CurJXDGCofig.DuiHuanBi.goodListID))
        {
            return GetDuiHuanBiCount();
        }
        return FaLaoHuHang.JiaFaLao(0);
    }

    #endregion

    #region 挂机收益 

    /// <summary>
    /// The first read seeds idle earnings with StartSongLeiJiShouYI.
    /// </summary>
    public string GetCurGuaJiCount()
    {
        if (!CurJXDGSaveDataService.HaveGuaJiShouYiKey())
        {
            CurJXDGSaveDataService.AddGuaJiShouYi(CurJXDGCofig.GetJXDGBaseData().StartSongLeiJiShouYI, "GetCurGuaJiCount", "JXDGDataLoginManager");
        }
        return CurJXDGSaveDataService.GetGuaJiShouYi();

    }

    public void ClearGuaJiShouYiJiaSJbi()
    {
        CurJXDGSaveDataService.ClearGuaJiShouYiJiaSJbi();
    }

    /// <returns>获得步狼的数量</returns>
    public int RefreshLiXianShouYi()
    {
        // Settles idle play since the last settlement. The elapsed value is divided by 10000, the
        // ticks in one millisecond, and then by GuaJiSuDu to get the hit count. Each hit deals
        // GetSHZhiGuaJi damage, a boss at 0 or below refills to full on the next hit, and each
        // kill earns the current level's BossGuaJiCount.
        long timeSpanLeft = FaLaoHuHang.JieFaLaoChang(GetLastGuaJiJieSuanShouYiPassTime()) / 10000L;
        long speedTime = FaLaoHuHang.JieFaLaoChang(GetJXDGBaseData().GuaJiSuDu);//除了速度调节自动，没地方修改这个，因为这个值被GetSHZhiGuaJi方法强依赖
        int curBossHp = FaLaoHuHang.JieFaLaoZheng(GetGuaJiGuaiLeftHP());

        int oueceAddTimes = (int)(timeSpanLeft / speedTime);

        int curBossLevel = FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetBossLevel());
        int allAddTimes = 0;
        int oneceHurtCount = FaLaoHuHang.JieFaLaoZheng(GetSHZhiGuaJi());


        // Example: boss HP 300, 250 left, 100 per hit and 5 hits give 150, 50, -50 (a kill), a
        // refill then 200, and 100. That returns 1 kill and stores 100.
        for (int i = 0; i < oueceAddTimes; i++)
        {
            if (curBossHp <= 0)
            {
                curBossHp = FaLaoHuHang.JieFaLaoZheng(DicCurBossData[curBossLevel].BossHp);
            }

            curBossHp -= oneceHurtCount;

            if (curBossHp <= 0)
            {
                allAddTimes++;
            }
        }

        int oneBossGuaJiCont = FaLaoHuHang.JieFaLaoZheng(DicCurBossData[curBossLevel].BossGuaJiCount);
        int backTotle = allAddTimes * oneBossGuaJiCont;

        // HP at 0 or below is stored as it is and refilled on the next settlement's first hit.
        CurJXDGSaveDataService.SetGuaJiGuaiLeftHP(FaLaoHuHang.JiaFaLao(curBossHp));
        if (backTotle > 0)
        {

            CurJXDGSaveDataService.AddGuaJiShouYi(FaLaoHuHang.JiaFaLao(backTotle), "RefreshGuaJiShouYi", "JXDGDataLoginManager");
        }

        // Restarts the elapsed clock, so the same time is not counted twice.
        CurJXDGSaveDataService.SetLastGuaJiJieSuanStartTime();
        return allAddTimes;
    }

    /// <summary>
    /// Kills per hour times reward per kill, assuming one kill per GuaJiJianGE milliseconds. An
    /// interval of 60000 gives 60 kills, and 5 per kill gives 300.
    /// </summary>
    public int GetGuaJiXiaoLV()
    {
        long speedTime = FaLaoHuHang.JieFaLaoChang(CurJXDGCofig.GetJXDGBaseData().GuaJiJianGE);

        int oneHouInt = (int)(3600000L / speedTime);

        int curBossLevel = FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetBossLevel());
        return oneHouInt * FaLaoHuHang.JieFaLaoZheng(DicCurBossData[curBossLevel].BossGuaJiCount);
    }

    /// <summary>
    /// Settles like RefreshLiXianShouYi, but credits each kill immediately and reports the HP left
    /// and the per-hit damage. Returns false without changing anything when less than one hit's
    /// time has passed or the stored HP is exactly 0.
    /// </summary>
    public bool AutoAttackGuaJiOnece(out int guaiLeftHp, out int HurtValue)
    {
        long timeSpanLeft = FaLaoHuHang.JieFaLaoChang(GetLastGuaJiJieSuanShouYiPassTime());
        timeSpanLeft /= 10000L;
        long speedTime = FaLaoHuHang.JieFaLaoChang(GetJXDGBaseData().GuaJiSuDu);//除了速度调节自动，没地方修改这个，因为这个值被GetSHZhiGuaJi方法强依赖
        int curBossHp = FaLaoHuHang.JieFaLaoZheng(GetGuaJiGuaiLeftHP());

        if (timeSpanLeft < speedTime)
        {
            guaiLeftHp = FaLaoHuHang.JieFaLaoZheng(GetGuaJiGuaiLeftHP());
            HurtValue = 0;
            return false;
        }

        if (curBossHp == 0)
        {
            Debug.Log("Boss死了，不能攻击非法调用了");
            guaiLeftHp = FaLaoHuHang.JieFaLaoZheng(GetGuaJiGuaiLeftHP());
            HurtValue = 0;
            return false;
        }
        int oueceAddTimes = (int)(timeSpanLeft / speedTime);
        int oneceHurtCount = FaLaoHuHang.JieFaLaoZheng(GetSHZhiGuaJi());//根据时间的速度结算的
        HurtValue = oneceHurtCount;
        //攻击了多次
        for (int i = 0; i < oueceAddTimes; i++)
        {
            curBossHp -= oneceHurtCount;
            // A kill before the last hit refills HP to full. A kill on the last hit leaves 0, so
            // the next call stops at the zero check until RefreshNewGuai or RefreshCurGuaiLeftHp
            // runs. For example, 150 HP with 100 per hit over 2 hits gives 50, then 0 with one
            // kill.
            if (curBossHp <= 0)
            {
                if (i < oueceAddTimes - 1)
                {
                    curBossHp = FaLaoHuHang.JieFaLaoZheng(GetCurBossConfigData().BossHp);
                }
                else
                {
                    curBossHp = 0;
                }


                int oneBossGuaJiCont = FaLaoHuHang.JieFaLaoZheng(GetCurBossConfigData().BossGuaJiCount);
                CurJXDGSaveDataService.AddGuaJiShouYi(FaLaoHuHang.JiaFaLao(oneBossGuaJiCont), "RefreshGuaJiShouYi", "JXDGDataLoginManager");
            }
        }
        guaiLeftHp = curBossHp;
        string result = FaLaoHuHang.JiaFaLao(curBossHp);

        CurJXDGSaveDataService.SetGuaJiGuaiLeftHP(result);
        CurJXDGSaveDataService.SetLastGuaJiJieSuanStartTime();
        return true;
    }

    /// <summary>
    /// Resets the stored idle HP to the current level's full HP, like RefreshCurGuaiLeftHp.
    /// </summary>
    public void RefreshNewGuai()
    {   //没必要结算伤害，外面调用的地方，都只是为了保存gui的hp，以防崩溃
        int curBossLevel = FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetBossLevel());
        string curBossHp = DicCurBossData[curBossLevel].BossHp;
        CurJXDGSaveDataService.SetGuaJiGuaiLeftHP(curBossHp);
    }

    /// <summary>
    /// Rampage coins gathered in the current run. They are held only here, not in the save service,
    /// until ClearBaoZouLeiJiCoin adds them to the SJ balance.
    /// </summary>
    string _BaoZouLeiJiGetCoin;

    public string GetBaoZouLeiJiCoin()
    {
        if (string.IsNullOrEmpty(_BaoZouLeiJiGetCoin))
        {
            _BaoZouLeiJiGetCoin = FaLaoHuHang.JiaFaLao(0);
        }
        return _BaoZouLeiJiGetCoin;
    }

    /// <summary>
    /// Each call adds the BaoZouDiaoLuo attribute's current value, so a value of 5 on a tally of 10
    /// gives 15. It reads the field directly, not through GetBaoZouLeiJiCoin.
    /// </summary>
    public void AddBaoZouLeiJiCoin()
    {
        JXDGShuXingConfigLevelData curData = GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.BaoZouDiaoLuo.ToString()));
        int curTatalcunt = FaLaoHuHang.JieFaLaoZheng(_BaoZouLeiJiGetCoin) + FaLaoHuHang.JieFaLaoZheng(curData.NowLevelValue);
        SetBaoZouLeiJiCoin(FaLaoHuHang.JiaFaLao(curTatalcunt));
    }

    public void SetBaoZouLeiJiCoin(string curTotalCountM)
    {
        _BaoZouLeiJiGetCoin = curTotalCountM;
    }

    /// <summary>
    /// Banks the tally into the SJ balance and restarts it at 0.
    /// </summary>
    public void ClearBaoZouLeiJiCoin()
    {
        CurJXDGSaveDataService.AddSJBiCount(_BaoZouLeiJiGetCoin, "JXDGDataLoginManager", "ClearBaoZouLeiJiCoin");
        _BaoZouLeiJiGetCoin = FaLaoHuHang.JiaFaLao(0);
    }

    public string GetLastGuaJiJieSuanShouYiPassTime()
    {
        return CurJXDGSaveDataService.GetLastGuaJiJieSuanPassTime();
    }

    public string GetLastGetGuaJiShouYiPassTime()
    {
        return CurJXDGSaveDataService.GetLastGetGuaJiShouYiPassTime();
    }

    public void ClearGuaJiJiangliLeijiTimes()
    {
        CurJXDGSaveDataService.SetLastGetGuaJiShouYiTimes();
    }

    #endregion

    public List<JXDGSaleData> GetSaleConfig(JXDGSaleType curSaleType)
    {
        return CurJXDGCofig.GetSaleConfig(curSaleType);
    }

    public string GetIsBuyCunQianGuan()
    {
        return CurJXDGSaveDataService.GetIsBuyCunQianGuan();
    }

    public void SetIsBuyCunQianGuan(string isBuy)
    {
        CurJXDGSaveDataService.SetIsBuyCunQianGuan(isBuy);
    }

    public string GetCunQianCount()
    {
        return CurJXDGSaveDataService.GetCunQianCount();
    }

    public void SetCunQianCount(string count)
    {
        CurJXDGSaveDataService.SetCunQianCount(count);
    }

    public string GetGouMaiCiShu(int id)
    {
        return CurJXDGSaveDataService.GetGouMaiCiShu(id);
    }

    public void SetGouMaiCiShu(int id, string ciShu)
    {
        CurJXDGSaveDataService.SetGouMaiCiShu(id, ciShu);
    }

    /// <summary> 所有双倍的惊喜币兑换 购买光了的时候 </summary>
    public bool AllShuangBeiHuoBiIsBuy()
    {
        // True when every DuiHuan sale has reached MaxSongTimes purchases, and also when that list
        // is empty.
        bool isAllBuy = true;
        foreach (var item in CurJXDGCofig.GetSaleConfig(JXDGSaleType.DuiHuan))
        {
            if (FaLaoHuHang.JieFaLaoZheng(GetGouMaiCiShu(item.SaleID)) < item.MaxSongTimes)
            {
                isAllBuy = false;
                break;
            }
        }
        return isAllBuy;
    }

    public string GetJinRiCanGouMai(int id)
    {
        return CurJXDGSaveDataService.CanJinRiGouMaiMeiRiSale(id);
    }

    public void SetJinRiCanGouMai(int id)
    {
        CurJXDGSaveDataService.SetJinRiCanGouMaiTime(id);
    }

    public DateTime GetCanBuySaleNextDate(int id)
    {
        return CurJXDGSaveDataService.GetCanBuySaleNextDate(id);
    }

    /// <summary>
    /// Same check over Limit sales, stopping at the first sale that can still be bought.
    /// </summary>
    public bool AllLimitSaleIsBuy()
    {
        bool isBuyOut = true;
        foreach (var item in CurJXDGCofig.GetSaleConfig(JXDGSaleType.Limit))
        {
            if (FaLaoHuHang.JieFaLaoZheng(GetGouMaiCiShu(item.SaleID)) < item.MaxSongTimes)
            {
                isBuyOut = false;
                break;
            }
        }
        return isBuyOut;
    }

    /// <summary>
    /// Opens a new limited-sale window the first time, or when server time is 3 or more days past
    /// the stored end; otherwise it reuses the stored end. Returns false, with endTime left as now,
    /// when the event is not active or all limited sales are bought.
    /// </summary>
    public bool TryGetTimeLimitSaleEndTime(out DateTime endTime)
    {

        DateTime curSvTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        endTime = curSvTime;
        bool isInit = false;
        if (!IsActiveEvent() || AllLimitSaleIsBuy())
        {
            return false;
        }
        if (CurJXDGSaveDataService.HaveLimitCuXiaoTimes())
        {
            // Subtracts the stored end from now; 3 or more days after it restarts the window.
            if (curSvTime.Subtract(new DateTime(CurJXDGSaveDataService.GetXianShiCuXiaoEndTimes())).TotalDays >= 3)
            {
                isInit = true;
            }
        }
        else
        {
            isInit = true;
        }

        if (isInit)
        {
            CurJXDGSaveDataService.StartXianShiCuXiaoEndTimes();
        }

        endTime = new DateTime(CurJXDGSaveDataService.GetXianShiCuXiaoEndTimes());
        return true;
    }

    /// <summary>
    /// Returns zero after the battle ends. When the save service's getter returns true, the count
    /// resets to MaxAdTimes and its refresh time is restamped. The count is then read again and
    /// returned.
    /// </summary>
    public string GetJinRiShengYuAdTimes()
    {
        if (IsEndBattle())
        {
            return FaLaoHuHang.JiaFaLao(0);
        }
        string resylt;
        if (CurJXDGSaveDataService.GetJinRiShengYuAdTimes(out resylt))
        {
            CurJXDGSaveDataService.SetJinRiShengYuAdTimes(CurJXDGCofig.MaxAdTimes);
            CurJXDGSaveDataService.RefreshShengYuCiShuGetTime();
        }
        CurJXDGSaveDataService.GetJinRiShengYuAdTimes(out resylt);
        return resylt;
    }

    public void AddJinRiShengYuAdTimes()
    {
        CurJXDGSaveDataService.AddJinRiShengYuAdTimes();
    }

    public DateTime GetAdTomorrowEndTime()
    {
        return CurJXDGSaveDataService.GetAdTomorrowEndTime();
    }

    public BrownTouZiConfig GetTouZiConfig()
    {
        return CurJXDGCofig.GetTouZiConfig();
    }

    #region 属性信息

    /// <summary>
    /// Loads one level table per attribute type. Until this runs the dictionaries are empty, and
    /// lookups throw KeyNotFoundException.
    /// </summary>
    private void IniteShuXingConfigLevelData()
    {
        _dicATKLevelData = CurJXDGCofig.GetLevelConfigByShuXingType(FaLaoHuHang.JiaFaLao(ShuXingType.ATK.ToString()));
        _dicPoJiaLevelData = CurJXDGCofig.GetLevelConfigByShuXingType(FaLaoHuHang.JiaFaLao(ShuXingType.PoJia.ToString()));
        _dicMingZhongJiaLevelData = CurJXDGCofig.GetLevelConfigByShuXingType(FaLaoHuHang.JiaFaLao(ShuXingType.MinZhong.ToString()));
        _dicLuckyAttackLevelData = CurJXDGCofig.GetLevelConfigByShuXingType(FaLaoHuHang.JiaFaLao(ShuXingType.LuckyAttack.ToString()));
        _dicBaoZouLevelData = CurJXDGCofig.GetLevelConfigByShuXingType(FaLaoHuHang.JiaFaLao(ShuXingType.BaoZouDiaoLuo.ToString()));
    }

    Dictionary<int, JXDGShuXingConfigLevelData> _dicATKLevelData = new Dictionary<int, JXDGShuXingConfigLevelData>();
    Dictionary<int, JXDGShuXingConfigLevelData> _dicPoJiaLevelData = new Dictionary<int, JXDGShuXingConfigLevelData>();
    Dictionary<int, JXDGShuXingConfigLevelData> _dicMingZhongJiaLevelData = new Dictionary<int, JXDGShuXingConfigLevelData>();
    Dictionary<int, JXDGShuXingConfigLevelData> _dicLuckyAttackLevelData = new Dictionary<int, JXDGShuXingConfigLevelData>();
    Dictionary<int, JXDGShuXingConfigLevelData> _dicBaoZouLevelData = new Dictionary<int, JXDGShuXingConfigLevelData>();


    /// <summary>
    /// Picks the table by the type name read back from JMType, then indexes it with that type's
    /// saved level. A type outside the five cases returns null, and a level missing from the table
    /// throws.
    /// </summary>
    public JXDGShuXingConfigLevelData GetCurShuXingLevelDataByType(string JMType)
    {
        JXDGShuXingConfigLevelData curResult = null;

        int curATKLevel = FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetShuXingLevelByType(JMType));

        // EnumGetter is given 0 as its fallback value.
        switch (EnumGetter<ShuXingType>.GetEnum(FaLaoHuHang.JieFaLaoZi(JMType), 0))
        {
            case ShuXingType.ATK:
                curResult = _dicATKLevelData[curATKLevel];
                break;
            case ShuXingType.PoJia:
                curResult = _dicPoJiaLevelData[curATKLevel];
                break;
            case ShuXingType.MinZhong:
                curResult = _dicMingZhongJiaLevelData[curATKLevel];
                break;
            case ShuXingType.LuckyAttack:
                curResult = _dicLuckyAttackLevelData[curATKLevel];
                break;
            case ShuXingType.BaoZouDiaoLuo:
                curResult = _dicBaoZouLevelData[curATKLevel];
                break;
        }

        return curResult;
    }

    /// <summary>
    /// Raises one attribute by a level if the SJ balance covers the current level's LevelUpCost,
    /// deducting the cost as a negative add. Returns false with no change when the user id is
    /// invalid, the attribute is at max level or coins are short; a cost of 30 with 25 owned gives
    /// false.
    /// </summary>
    public bool ShuXingLevelUp(string jMType, string vdname, string nName)
    {

        string useId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // An empty id or "-1" stops the upgrade.
        if (string.IsNullOrEmpty(useId) || "-1".Equals(useId))
        {
            Debug.LogError("代码错误UDERID为空，盗版升不了级");
            return false;
        }

        JXDGShuXingConfigLevelData curResult2 = GetCurShuXingLevelDataByType(jMType);
        if (curResult2.NextLevelData == null)
        {
            Debug.Log("满级了");
            return false;
        }
        int SJcoun = FaLaoHuHang.JieFaLaoZheng(curResult2.LevelUpCost);
        int curownSJcount = FaLaoHuHang.JieFaLaoZheng(CurJXDGSaveDataService.GetSJBiCount());
        if (curownSJcount >= SJcoun)
        {
            CurJXDGSaveDataService.AddSJBiCount(FaLaoHuHang.JiaFaLao(SJcoun * -1), vdname, nName);
            CurJXDGSaveDataService.SetShuXingLevelByType(curResult2.NextLevelData.Level, jMType, vdname, nName);
        }
        return curownSJcount >= SJcoun;
    }

    /// <summary>
    /// Refunds every attribute's spent coins and sets each back to level 1. It uses the same user
    /// id check as ShuXingLevelUp.
    /// </summary>
    public void RestShuXingLevel()
    {
        string useId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(useId) || "-1".Equals(useId))
        {
            Debug.LogError("代码错误UDERID为空，盗版升不了级");
            return;
        }

        foreach (ShuXingType item in Enum.GetValues(typeof(ShuXingType)))
        {
            string curKey = FaLaoHuHang.JiaFaLao(item.ToString());
            string curLocalLevel = CurJXDGSaveDataService.GetShuXingLevelByType(curKey);
            int CurReturntotle = 0;
            // Key 1 of the level table is the first level. The walk adds each level's LevelUpCost
            // until it reaches the saved level, so a saved level of 3 adds the costs of levels 1
            // and 2.
            JXDGShuXingConfigLevelData tempData = CurJXDGCofig.GetLevelConfigByShuXingType(curKey)[1];//一级永远在第二个index
            while (tempData.Level != curLocalLevel)
            {

                CurReturntotle += FaLaoHuHang.JieFaLaoZheng(tempData.LevelUpCost);
                if (tempData.NextLevelData != null)
                {
                    tempData = tempData.NextLevelData;
                }
                else
                {
                    // If the chain ends without matching the saved level, the last level's cost is
                    // still added and the loop stops there.
                    curLocalLevel = tempData.Level;
                }
            }

            CurJXDGSaveDataService.AddSJBiCount(FaLaoHuHang.JiaFaLao(CurReturntotle),
"ClearShuXingLevel", "JXDGDataLoginManager");
            CurJXDGSaveDataService.SetShuXingLevelByType(FaLaoHuHang.JiaFaLao(1), curKey, "ClearShuXingLevel", "JXDGDataLoginManager");
        }

    }

    /// <summary>
    /// Computes the same sum as RestShuXingLevel over all types but writes nothing, so it shows the
    /// refund in advance.
    /// </summary>
    public int RestShuXingReturnSJCoin()
    {
        int CurReturntotle = 0;
        foreach (ShuXingType item in Enum.GetValues(typeof(ShuXingType)))
        {
            string curKey = FaLaoHuHang.JiaFaLao(item.ToString());
            string curLocalLevel = CurJXDGSaveDataService.GetShuXingLevelByType(curKey);
            JXDGShuXingConfigLevelData tempData = CurJXDGCofig.GetLevelConfigByShuXingType(curKey)[1];//一级永远在第二个index
            while (tempData.Level != curLocalLevel)
            {
                CurReturntotle += FaLaoHuHang.JieFaLaoZheng(tempData.LevelUpCost);
                if (tempData.NextLevelData != null)
                {
                    tempData = tempData.NextLevelData;
                }
                else
                {
                    curLocalLevel = tempData.Level;
                }
            }

        }
        return CurReturntotle;
    }

    public void ReduceRestShuXingADTimes()
    {
        CurJXDGSaveDataService.ReduceRestShuXingADTimes();
    }

    /// <summary>
    /// Sets the count to RestShuXingADMaxTimes on first use, and again whenever the save service
    /// reports a new day since the last refresh.
    /// </summary>
    public string GetRestShuXingLeftSeeADTimes()
    {
        if (!CurJXDGSaveDataService.GetRestShuXingHaveWatchADTimesKey())
        {
            CurJXDGSaveDataService.SetRestShuXingWatchADTimes(CurJXDGCofig.GetJXDGBaseData().RestShuXingADMaxTimes);
            CurJXDGSaveDataService.SetLastRefreshRestShuXingADTime();
        }
        if (CurJXDGSaveDataService.GetAfterNewDayByLastTime())
        {
            CurJXDGSaveDataService.SetRestShuXingWatchADTimes(CurJXDGCofig.GetJXDGBaseData().RestShuXingADMaxTimes);
            CurJXDGSaveDataService.SetLastRefreshRestShuXingADTime();
        }

        return CurJXDGSaveDataService.GetRestShuXingADCiShuMi();
    }

    public DateTime GetRestShuXingLeftSeeADDataTimes()
    {
        return CurJXDGSaveDataService.GetLastRefrehADDateTime();
    }

    #endregion
}
