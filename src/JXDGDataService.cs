/*
 * Keeps one game mode's saved player state in SunnyPlayerPrefs: a daily try-on flag, an event
 * start stamp, boss progress, exchange records, several coin balances, idle-income timing, timed
 * sales, ad counts and attribute levels. Most numbers are stored as strings made by
 * FaLaoHuHang.JiaFaLao and read back with JieFaLaoZheng (int) or JieFaLaoChang (long), so
 * arithmetic always runs on the read-back numbers and the result is turned back into that form
 * before saving. Many entries go through SetMi1Data, GetMi1Data, HasMkEY and ShanMkEY, which build
 * the pref key from a base key plus the current user id and refuse to work without one; the rest
 * use plain keys. Daily resets and start-time stamps are handed to the time service through thin
 * private wrappers, many getters write a default on first read, and each Clear method wipes one
 * group of entries.
 */
using PreviewLabs;
using BrireRel;
using System;
using UnityEngine;
#region 奇门
public class JXDGDataService: SingleTon<JXDGDataService>
{
    #region Base Property
    string _key_StartTime = GMKeys.K_JXDG_ST;
    string _key_IsTry = GMKeys.K_JXDG_IT;

    /// <summary>
    /// Asks the server time service again on every access; callers turn the string into ticks with
    /// JieFaLaoChang before building a DateTime.
    /// </summary>
    string mCurSvTime { get { return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime(); } }
    /// <summary>
    /// The time service is fetched from the factory on each access rather than cached, so every
    /// wrapper below goes through this lookup.
    /// </summary>
    ITimeService mTimeService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); } }
    #endregion

    #region 试装
    public override void OnInitService()
    {
    }

    /// <summary>
    /// 返回今天是否试装过
    /// </summary>
    /// <returns></returns>
    public bool GetIsTryClothToday()
    {
        // The flag is reset to false and today's stamp rewritten when the key is missing or the
        // time service reports a new day since the last stamp, so the first call of each day
        // returns false until SetIsTryClothToday runs.
        if (!SunnyPlayerPrefs.HasKey(_key_IsTry) || GetisAfterDayByLastData(_key_IsTry))
        {
            SunnyPlayerPrefs.SetBool(_key_IsTry, false);
            SetLastDateTime(_key_IsTry);
        }

        return SunnyPlayerPrefs.GetBool(_key_IsTry);
    }

    /// <summary>
    /// 设置今天是否试装过
    /// </summary>
    public void SetIsTryClothToday()
    {
        // Only the flag is written; the day stamp comes from GetIsTryClothToday, so that getter
        // must run at least once a day for the reset to happen.
        SunnyPlayerPrefs.SetBool(_key_IsTry, true);
    }
    #endregion

    #region 通用数据
    /// <summary>
    /// 清除基础数据
    /// </summary>
    public void ClearBaseData()
    {
        // Both the start stamp and the try-on stamp go through the time service, while the try-on
        // flag itself is a plain pref and is deleted separately.
        DeletLastTimeKEY(_key_StartTime);
        DeletLastTimeKEY(_key_IsTry);
        SunnyPlayerPrefs.DeleteKey(_key_IsTry);
    }
    #endregion

    #region 是否激活事件
    /// <summary>
    /// 检查是否激活
    /// </summary>
    /// <returns></returns>
    public bool IsActiveEvent()
    {
        // The event counts as active exactly while a start stamp exists for the start key;
        // DeleteActiveTime and ClearBaseData both end it.
        return GetHaveLastDateTime(_key_StartTime);
    }

    /// <summary>
    /// 设置开服时间
    /// </summary>
    public void SetEventStartTimes()
    {
        // Writes the start stamp that IsActiveEvent, GetActiveTime and GetActivedDays all read.
        mTimeService.SetLastDateTimeOnlyOnece(_key_StartTime);
    }

    /// <summary>
    /// 返回开服时间
    /// </summary>
    /// <param name="curSelfStatTime"></param>
    /// <returns></returns>
    public bool GetActiveTime(out DateTime curSelfStatTime)
    {
        // Current server time is computed up front so the inactive branch can hand it back as the
        // out value.
        var curDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        // When active, the out value is the saved start stamp and the result is true; otherwise
        // the out value is the current server time and the result is false, so callers can always
        // use the out value.
        if (IsActiveEvent())
        {
            curSelfStatTime = GetLastDateTime(_key_StartTime);
            return true;
        }

        curSelfStatTime = curDateTime;
        return false;
    }

    /// <summary>
    /// 返回开服天数
    /// </summary>
    /// <returns></returns>
    public string GetActivedDays()
    {
        // The day distance comes from the time service for the start key and is returned in
        // JiaFaLao form.
        return FaLaoHuHang.JiaFaLao(mTimeService.DistanceDayLastTime(_key_StartTime));
    }

    /// <summary>
    /// 删除开服时间
    /// </summary>
    public void DeleteActiveTime()
    {
        DeletLastTimeKEY(_key_StartTime);
    }

    #endregion

    #region LastTime
    /// <summary>
    /// The wrappers below forward straight to the time service, so every day-stamp and start-time
    /// rule used in this class lives there; needSave defaults to true for stamp writes and deletes.
    /// </summary>
    private void SetLastDateTime(string Key, bool needSave = true)
    {
        mTimeService.SetLastDateTime(Key, needSave);
    }

    private DateTime GetLastDateTime(string key)
    {
        return mTimeService.GetLastDateTime(key);
    }

    private bool GetHaveLastDateTime(string key)
    {
        return mTimeService.isHasLastDateTimeKey(key);
    }

    private bool GetisAfterDayByLastData(string Key)
    {
        return mTimeService.IsAfterLastTime(Key);
    }
    private void DeletLastTimeKEY(string Key, bool needSave = true)
    {
        mTimeService.DeletLastTimeKEY(Key, needSave);
    }

    /// <summary>
    /// The only public wrapper, letting callers move a stamp from one key to another through the
    /// time service.
    /// </summary>
    public void ChangeLastTimeKEY(string original, string target)
    {
        mTimeService.ChangeLastDateTime(original, target);
    }

    /// <summary>
    /// Returns whether a start time exists for the key and hands back its JiaFaLao form, which
    /// later code reads as ticks with JieFaLaoChang.
    /// </summary>
    private bool GetStartTimeMi(string Key, out string JiaMTicks)
    {
        return mTimeService.GetStartTime(Key, out JiaMTicks);
    }

    private void SetStartTimeMi(string Key, bool needSave = true)
    {
        mTimeService.SetStartTime(Key, needSave);
    }

    /// <summary>
    /// Returns the time passed since the key's start time, again as a JiaFaLao string that callers
    /// read as ticks.
    /// </summary>
    private string GetCurPassTimeBySaveKey(string StartTimeKey)
    {
        return mTimeService.GetCurPassTimeBySaveKey(StartTimeKey);
    }

    #endregion

    #region 修改和获取指定1个加密存档
    /// <summary>
    /// The pref key is JiaFaLao of the base key joined with the user id, so each user has separate
    /// entries; with an empty or "-1" user id the write is skipped and only an error is logged.
    /// </summary>
    void SetMi1Data(string kk, string JiaMiC, bool needSave = false)
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao(kk + userId), JiaMiC, needSave);
    }

    /// <summary>
    /// Reading a missing entry writes JiaFaLao(0) first, so a first read both returns and saves
    /// zero; with no valid user id it returns an empty string and writes nothing.
    /// </summary>
    string GetMi1Data(string kk, bool needSave = false)
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        if (!SunnyPlayerPrefs.HasKey(FaLaoHuHang.JiaFaLao(kk + userId)))
        {
            SetMi1Data(kk, FaLaoHuHang.JiaFaLao(0), needSave);
        }
        return SunnyPlayerPrefs.GetString(FaLaoHuHang.JiaFaLao(kk + userId));
    }

    /// <summary>
    /// Reports false both when the entry is missing and when there is no valid user id, so callers
    /// that seed on false would try to seed in the second case too.
    /// </summary>
    bool HasMkEY(string kk)
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return false;
        }
        return SunnyPlayerPrefs.HasKey(FaLaoHuHang.JiaFaLao(kk + userId));
    }
    /// <summary>
    /// Deletes the per-user key built the same way as SetMi1Data; needSave is forwarded to
    /// SunnyPlayerPrefs.DeleteKey.
    /// </summary>
    void ShanMkEY(string kk, bool needSave = false)
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
        }     
        SunnyPlayerPrefs.DeleteKey(FaLaoHuHang.JiaFaLao(kk + userId), needSave);
    }
    #endregion

    #region  boss波数
    /// <summary>
    /// Base keys for the per-user boss entries; the surge start time below is kept by the time
    /// service instead.
    /// </summary>
    private string _curKillBossLevelKey = GMKeys.K_JXDG_BL;
    private string _curKillGuaJiGuaiHpKey = GMKeys.K_JXDG_GJGHP;
    private string _curBossLuXianTypeKey = GMKeys.K_JXDG_BLX;

    private string _curBaoZouStartTimeKey = GMKeys.K_JXDG_BZST;

    #region Reset ClearData
    /// <summary>
    /// 清除Boss数据
    /// </summary>
    public void ClearBossData()
    {
        // The three per-user boss entries are deleted without an immediate save, and the surge
        // start time is removed through the time service.
        ShanMkEY(_curKillBossLevelKey, false);
        ShanMkEY(_curKillGuaJiGuaiHpKey, false);
        ShanMkEY(_curBossLuXianTypeKey, false);
        mTimeService.ShanChuKaiShiTimeKEY(_curBaoZouStartTimeKey);
    }
    #endregion


    /// <summary>
    /// 更新boss层
    /// </summary>
    /// <param name="ML"></param>
    public void SetBossLevel(string ML)
    {
        // Every level write also goes to the statistics call with the same value, including the
        // seed written by GetBossLevel.
        SetMi1Data(_curKillBossLevelKey, ML);
        FlurryStatisticsGame.JXDG_KillBoss(ML);
    }

    /// <summary>
    /// 获取当前boss层
    /// </summary>
    /// <returns></returns>
    public string GetBossLevel()
    {
        // A missing level is seeded with JiaFaLao(1), so the first read returns level 1 in that
        // form.
        if (!HasMkEY(_curKillBossLevelKey))
        {
            SetBossLevel(FaLaoHuHang.JiaFaLao(1));
        }
        return GetMi1Data(_curKillBossLevelKey);
    }

    void SetBossLuXian()
    {
        // Random.Range with int bounds excludes the upper bound, so the route is 1, 2 or 3.
        var suiJiShu = UnityEngine.Random.Range(1, 4);
        SetMi1Data(_curBossLuXianTypeKey, FaLaoHuHang.JiaFaLao(suiJiShu));
    }

    /// <summary>
    /// 获取当前boss路线
    /// </summary>
    /// <returns></returns>
    public int GetBossLuXian()
    {
        // The route is chosen once and persisted; later reads return the same value until
        // ClearBossData deletes it.
        if (!HasMkEY(_curBossLuXianTypeKey))
        {
            SetBossLuXian();
        }

        // Read back as an int with JieFaLaoZheng, unlike the other getters here which return the
        // stored string.
        return FaLaoHuHang.JieFaLaoZheng(GetMi1Data(_curBossLuXianTypeKey));
    }

    /// <summary>
    /// 更新挂机怪物余血
    /// </summary>
    /// <param name="XueJiaM"></param>
    public void SetGuaJiGuaiLeftHP(string XueJiaM)
    {
        SetMi1Data(_curKillGuaJiGuaiHpKey, XueJiaM);
    }

    /// <summary>
    /// 返回挂机怪物余血
    /// </summary>
    /// <returns></returns>
    public string GetGuaJiGuaiLeftHP()
    {
        // A missing entry is created as JiaFaLao(0) by GetMi1Data, so HaveBossHasHPKey returns
        // true after the first read.
        return GetMi1Data(_curKillGuaJiGuaiHpKey);
    }

    /// <summary>
    /// 是否存储过余血
    /// </summary>
    /// <returns></returns>
    public bool HaveBossHasHPKey()
    {
        return HasMkEY(_curKillGuaJiGuaiHpKey);
    }

    /// <summary>
    /// 时间存档
    /// </summary>
    public void SetBaoZouStartTime()
    {
        // Starts the surge clock through the time service; GetLastStartBaoZouPassTime measures
        // from this point.
        SetStartTimeMi(_curBaoZouStartTimeKey);
    }

    /// <summary>
    /// 获取暴走自动消行时间
    /// </summary>
    /// <param name="Passticks"></param>
    /// <returns></returns>
    public bool GetLastStartBaoZouPassTime(out string Passticks)
    {
        // The pass time is filled in before the existence check, so the out value is set even when
        // the method returns false because no start time was saved.
        Passticks = GetCurPassTimeBySaveKey(_curBaoZouStartTimeKey);

        if (!GetStartTimeMi(_curBaoZouStartTimeKey, out string StartTicks))
        {
            return false;
        }
        return true;
    }
    #endregion

    #region 兑换奖励
    //兑换界面
    private string Key_YiDuiHuan = GMKeys.K_JXDG_ISDH_;
    private string Key_YiChuDuiHuanTimes = GMKeys.K_JXDG_ISDHYC_;
    /// <summary>
    /// 返回奖励是否被兑换
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public string YiDuiHuanJiangLi(int ID)
    {
        // One plain (not per-user) key per reward id, made by appending the id to the base key.
        string key = Key_YiDuiHuan + ID.ToString();
        if (SunnyPlayerPrefs.HasKey(key))
        {
            return SunnyPlayerPrefs.GetString(key);
        }
        // With no record the result is JiaFaLao of a random value from 0 to 5554, never the value
        // SetYiDuiHuanJiangLi writes, and nothing is saved.
        return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0, 5555));
    }

    /// <summary>
    /// 设置奖励已经兑换
    /// </summary>
    /// <param name="ID"></param>
    public void SetYiDuiHuanJiangLi(int ID)
    {
        // Marks the reward id by storing JiaFaLao(6666) and saving immediately.
        SunnyPlayerPrefs.SetString(Key_YiDuiHuan + ID.ToString(), FaLaoHuHang.JiaFaLao(6666), true);
    }
    /// <summary>
    /// 获取玩家奖励的兑换结果
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string YiChuDuiHuanTimes(int id)
    {
        string key = Key_YiChuDuiHuanTimes + id.ToString();
        if (SunnyPlayerPrefs.HasKey(key))
        {
            return SunnyPlayerPrefs.GetString(key);
        }
        // With no record the count reads as JiaFaLao(0) without writing anything.
        return FaLaoHuHang.JiaFaLao(0);
    }

    /// <summary>
    /// 设置玩家奖励的兑换结果
    /// </summary>
    /// <param name="id"></param>
    /// <param name="times"></param>
    public void SetYiChuDuiHuanTimes(int id, string times)
    {
        // The caller supplies the count already in JiaFaLao form; it is stored as is and saved at
        // once.
        SunnyPlayerPrefs.SetString(Key_YiChuDuiHuanTimes + id.ToString(), times, true);
    }

    /// <summary>
    /// Removes only the exchanged mark for the id; the times entry has its own clear method.
    /// </summary>
    public void ClearDuiHuanData(int ID)
    {
        SunnyPlayerPrefs.DeleteKey(Key_YiDuiHuan + ID.ToString(), true);
    }

    public void ClearYiChuDuiHuanData(int ID)
    {
        SunnyPlayerPrefs.DeleteKey(Key_YiChuDuiHuanTimes + ID.ToString(), true);
    }
    #endregion

    #region 奇兵玩家货币
    //关卡1 存储上次关卡获得的货币
    private string LastBattleAddCount { get { return GMKeys.K_JXDG_LBAC; } }
    /// <summary>
    /// Both of these keys are read through the per-user helpers further down.
    /// </summary>
    private string LastBattleSpecialRewardIsGet { get { return GMKeys.K_JXDG_LBSRIG; } }

    //兑换界面
    private string _duiHuanBKey = GMKeys.K_JXDG_DHB;
    private string _SJHuoBiKey = GMKeys.K_JXDG_SJHB;
    //挂机界面 
    private string _curGetSjBiByGuaJiKey = GMKeys.K_JXDG_GJSY;
    //挂机界面 结算存储
    private string _curJieSuanGuaJiShouYiTimeKey = GMKeys.K_JXDG_JSGJSY;
    //挂机界面 上次获取会比
    private string _curLastGetGuaJiShouYiTimeKey = GMKeys.K_JXDG_GGJSY;

    //战斗获取货币提示
    private string _curGetSjBiByBattleKey = GMKeys.K_JXDG_BGC;
    private string _curGetEtraSjBiByBattleStatusKey = GMKeys.K_JXDG_BGCE;
    //挂机界面 战斗获取货币提示
    private string _curGetEtraSjBiByBattleKey = GMKeys.K_JXDG_BGE;

    /// <summary>
    /// Eight hours in ticks, 8 × 3600 × 10,000,000 = 288,000,000,000; it caps idle-income time and
    /// divides it into a progress fraction.
    /// </summary>
    private long MaxGJTimes
    {
        get
        {
            var ts = new TimeSpan(8, 0, 0);
            return ts.Ticks; 
        }
    }
    
    #region Reset ClearData
    /// <summary>
    /// Removes the three per-user coin entries and both idle-income start times; entries created
    /// later start again from their defaults.
    /// </summary>
    public void ClearHuoBiData()
    {
        ShanMkEY(_duiHuanBKey, false);
        ShanMkEY(_SJHuoBiKey, false);
        ShanMkEY(_curGetSjBiByGuaJiKey, false);

        mTimeService.ShanChuKaiShiTimeKEY(_curJieSuanGuaJiShouYiTimeKey);
        mTimeService.ShanChuKaiShiTimeKEY(_curLastGetGuaJiShouYiTimeKey);
    }

    /// <summary>
    /// The battle coin and extra-status keys have both a per-user value and a time-service day
    /// stamp, so each is deleted in both places.
    /// </summary>
    public void ClearBattleCoin()
    {
        ShanMkEY(_curGetEtraSjBiByBattleKey, false);
        DeletLastTimeKEY(_curGetSjBiByBattleKey, true);
        ShanMkEY(_curGetSjBiByBattleKey, false);
        ShanMkEY(_curGetEtraSjBiByBattleStatusKey, false);
        DeletLastTimeKEY(_curGetEtraSjBiByBattleStatusKey, true);
    }
    #endregion

    #region  兑换次数
    /// <summary>
    /// 给兑换计数增减
    /// </summary>
    /// <param name="addValue"></param>
    public void AddDuiHuanCount(int addValue = 0)
    {
        while (addValue != 0)
        {
            var duiHuanData = new JXDGDuiHuanData();
        }
    }

    /// <summary>
    /// 给兑换计数增加
    /// </summary>
    /// <param name="addJiaMiCount"></param>
    public void AddDuiHuanCount(string addJiaMiCount, string LM, string FFM)
    {
        // Without a valid user id nothing is read or changed, so the balance cannot be read under
        // one key and written under another.
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // Example: a stored balance of 10 and an increment that reads back as 5 saves
        // JiaFaLao(15); an increment that reads back as a negative number lowers the balance.
        var oldHuoBi = FaLaoHuHang.JieFaLaoZheng(GetDuiHuanBiCount());
        SetDuiHuanBiCount(FaLaoHuHang.JiaFaLao(oldHuoBi + FaLaoHuHang.JieFaLaoZheng(addJiaMiCount)), LM, FFM);
        AddDuiHuanCount(0);
    }

    public void SetDuiHuanBiCount(string JiaMiCount, string LM, string FFM)
    {
        // Writes the per-user balance, then reports it to the statistics call with LM and FFM.
        SetMi1Data(_duiHuanBKey, JiaMiCount);
        SetDuiHuanBiCount(0);
        FlurryStatisticsGame.JXDG_AddDuiHuanBi(LM, FFM, JiaMiCount);
    }

    /// <summary>
    /// 然后返回存档的兑换计数
    /// </summary>
    /// <returns></returns>
    public string GetDuiHuanBiCount()
    {
        return GetMi1Data(_duiHuanBKey);
    }

    public void SetDuiHuanBiCount(int setValue = 0)
    {
        while (setValue != 0)
        {
            var duiHuanData = new JXDGDuiHuanData();
        }
    }

    
    #endregion

    #region  数值币
    /// <summary>
    /// 给兑换计数增减
    /// </summary>
    /// <param name="addValue"></param>
    public void AddSJBiCount(int addValue = 0)
    {
        while (addValue != 0)
        {
            var duiHuanData = new JXDGDuiHuanData();
        }
    }
    public void AddSJBiCount(string addJiaMiCount, string LM, string FFM)
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // Same read, add and write steps as the exchange balance, applied to the SJ coin entry;
        // the write goes through SetSJBiCount so it is also reported.
        var oldHuoBi = FaLaoHuHang.JieFaLaoZheng(GetSJBiCount());
        SetSJBiCount(FaLaoHuHang.JiaFaLao(oldHuoBi + FaLaoHuHang.JieFaLaoZheng(addJiaMiCount)), LM, FFM);
        AddSJBiCount(0);
    }
    public void SetSJBiCount(int setValue = 0)
    {
        while (setValue != 0)
        {
            var duiHuanData = new JXDGDuiHuanData();
        }
    }
    public void SetSJBiCount(string JiaMiCount, string LM, string FFM)
    {
        // Writes the per-user SJ coin balance and then sends the same value to the statistics
        // call.
        SetMi1Data(_SJHuoBiKey, JiaMiCount);
        SetSJBiCount(0);
        FlurryStatisticsGame.JXDG_AddSJBi(LM, FFM, JiaMiCount);
    }

    /// <summary>
    /// 然后返回存档的值
    /// </summary>
    /// <returns></returns>
    public string GetSJBiCount()
    {
        return GetMi1Data(_SJHuoBiKey);
    }
    #endregion

    #region  挂机收益
    /// <summary>
    /// 给挂机计数增减
    /// </summary>
    /// <param name="addValue"></param>
    public void AddGuaJiShouYi(int addValue = 0)
    {
        if (addValue != 0)
        {
            while (addValue != 0)
            {
                var duiHuanData = new JXDGDuiHuanData();
            }
        }
    }
    /// <summary>
    /// Adds to the stored idle income in the same way as the coin balances; a missing entry first
    /// reads as zero.
    /// </summary>
    public void AddGuaJiShouYi(string addJiaMiCount, string LM, string FFM)
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var oldHuoBi = FaLaoHuHang.JieFaLaoZheng(GetGuaJiShouYi());
        SetGuaJiShouYi(FaLaoHuHang.JiaFaLao(oldHuoBi + FaLaoHuHang.JieFaLaoZheng(addJiaMiCount)), LM, FFM);
        AddGuaJiShouYi(0);
    }
    public void SetGuaJiShouYi(int JiaMiCount = 0, string LM="", string FFM="")
    {
        if (JiaMiCount != 0)
        {
            while (JiaMiCount != 0)
            {
                var duiHuanData = new JXDGDuiHuanData();
            }
        }
    }
    public void SetGuaJiShouYi(string JiaMiCount, string LM, string FFM)
    { 
        // Stores the idle income for the current user; no statistics call is made on this path.
        SetMi1Data(_curGetSjBiByGuaJiKey, JiaMiCount);
        SetGuaJiShouYi(0);
    }

    /// <summary>
    /// UI直接读取存档的挂机收益
    /// </summary>
    /// <returns></returns>
    public string GetGuaJiShouYi()
    {
        return GetMi1Data(_curGetSjBiByGuaJiKey);
    }

    /// <summary>
    /// Turns true after the first GetGuaJiShouYi call, since that read seeds the entry.
    /// </summary>
    public bool HaveGuaJiShouYiKey()
    {
        return HasMkEY(_curGetSjBiByGuaJiKey);
    }

    /// <summary>
    /// 清除挂机收益并把这个值转到SJ币数量上
    /// </summary>
    public void ClearGuaJiShouYiJiaSJbi()
    {
        // Checks the user id first so the income is not moved when the per-user entries cannot be
        // read or written.
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // The income is read before anything is written, so the amount added to the SJ coin
        // balance is the value before zeroing; the caller names are passed as LM and FFM for the
        // statistics record.
        var oldHuoBi = FaLaoHuHang.JieFaLaoZheng(GetGuaJiShouYi());
        AddSJBiCount(FaLaoHuHang.JiaFaLao(oldHuoBi), "ClearGuaJiShouYiJiaSJbi", "JXDGDataService");
        SetGuaJiShouYi(FaLaoHuHang.JiaFaLao(0), "ClearGuaJiShouYiJiaSJbi", "JXDGDataService");
    }

    /// <summary>
    /// 返回收益进度
    /// </summary>
    /// <returns></returns>
    public float GetShouYiBaiFenBi()
    {
        // Example: 4 hours passed gives 144,000,000,000 / 288,000,000,000 = 0.5; since the pass
        // time is capped at eight hours the result stays between 0 and 1.
        return FaLaoHuHang.JieFaLaoChang(GetLastGetGuaJiShouYiPassTime()) * 1.0f / MaxGJTimes;
    }

    /// <summary>
    /// 存储上次获取挂机收益时间
    /// </summary>
    public void SetLastGetGuaJiShouYiTimes()
    {
        SetStartTimeMi(_curLastGetGuaJiShouYiTimeKey);
    }

    /// <summary>
    /// 返回上次获取挂机收益距离现在经过了多久
    /// </summary>
    /// <returns></returns>
    public string GetLastGetGuaJiShouYiPassTime()
    {
        // If no start time was saved, the clock starts now, so the first call returns roughly zero
        // and also writes the start time.
        if (!GetStartTimeMi(_curLastGetGuaJiShouYiTimeKey, out string StartTicks))
        {
            SetLastGetGuaJiShouYiTimes();
        }

        long passTicks = FaLaoHuHang.JieFaLaoChang(GetCurPassTimeBySaveKey(_curLastGetGuaJiShouYiTimeKey));
        // Time beyond eight hours is cut to MaxGJTimes, so 10 hours passed returns the eight-hour
        // tick count.
        if (passTicks >= MaxGJTimes)
        {
            passTicks = MaxGJTimes;
        }
        return FaLaoHuHang.JiaFaLao(passTicks);
    }

    /// <summary>
    /// 存储上次挂机收益结算时间
    /// </summary>
    public void SetLastGuaJiJieSuanStartTime()
    {
        SetStartTimeMi(_curJieSuanGuaJiShouYiTimeKey);
    }

    /// <summary>
    /// 返回上次挂机收益结算过了多久 
    /// 比如，收益是8小时，我上次跑了8小时，但上次结算时间是超过14小时前，那我测上次结算时间是8小时前，结算时间就不生效，返回为0
    /// 比如，收益是8小时，我上次跑了5小时之前，但上次结算时间是上次跑了5小时，那我上次结算时间是5小时前，收益就结算到5小时前
    /// 比如，收益是8小时，我上次跑了8小时，但上次结算时间是上次跑了3小时，那我上次结算时间是3小时前，收益就结算到3小时前
    /// 比如，收益是8小时，我上次跑了5小时，且上次结算时间是上次跑了5小时，那我上次结算时间是5小时前，收益就结算到5小时前
    /// </summary>
    /// <returns></returns>
    public string GetLastGuaJiJieSuanPassTime()
    {
        string jieSuanPassStartTicks;
        // Both saved start times are read as tick counts; the bool results are ignored.
        GetStartTimeMi(_curJieSuanGuaJiShouYiTimeKey, out jieSuanPassStartTicks);
        long jieSuanPassTicks = FaLaoHuHang.JieFaLaoChang(jieSuanPassStartTicks);

        string lastGetPassStartTicks;
        GetStartTimeMi(_curLastGetGuaJiShouYiTimeKey, out lastGetPassStartTicks);
        long lastGetPassTicks = FaLaoHuHang.JieFaLaoChang(lastGetPassStartTicks);

        long end8hPassTicks;
        // end8hPassTicks is the moment eight hours after the last collection.
        DateTime lastGetPassTime = new DateTime(lastGetPassTicks);
        lastGetPassTime = lastGetPassTime.AddTicks(MaxGJTimes);
        end8hPassTicks = lastGetPassTime.Ticks;

        // Example: collected 10 hours ago (eight-hour mark 2 hours ago) and settled 1 hour ago;
        // the settlement is later than the mark, so the result is zero.
        if (jieSuanPassTicks > end8hPassTicks) //8小时结算完成
        {
            return FaLaoHuHang.JiaFaLao(0);
        }

        // A settlement older than the last collection is ignored and the time since collection is
        // returned, capped at eight hours; GetLastGetGuaJiShouYiPassTime also starts the
        // collection clock if it is missing.
        if (jieSuanPassTicks < lastGetPassTicks)
        {
            long ticks = FaLaoHuHang.JieFaLaoChang(GetLastGetGuaJiShouYiPassTime());
            if (ticks >= MaxGJTimes)
            {
                ticks = MaxGJTimes;
            }
            return FaLaoHuHang.JiaFaLao(ticks);
        }

        long end8hPassT = FaLaoHuHang.JieFaLaoChang(GetLastGetGuaJiShouYiPassTime());
        if (end8hPassT >= MaxGJTimes)
        {
            end8hPassT = MaxGJTimes;
        }

        // Otherwise the time since settlement is returned, capped by the capped time since
        // collection. Example: collected 10 hours ago (capped to 8) and settled 3 hours ago
        // returns 3 hours in ticks.
        long jieSuanT = FaLaoHuHang.JieFaLaoChang(GetCurPassTimeBySaveKey(_curJieSuanGuaJiShouYiTimeKey));
        if (jieSuanT >= end8hPassT)
        {
            return FaLaoHuHang.JiaFaLao(end8hPassT);
        }

        return FaLaoHuHang.JiaFaLao(jieSuanT);
    }
    #endregion

    #region  战斗获取货币弹窗
    public void SetBattleGetCoin(string JiaMiCount, string LM, string FFM)
    {
        // Stores the battle coin value for the current user; the day stamp is set only by
        // GetBattleGetCoin.
        SetMi1Data(_curGetSjBiByBattleKey, JiaMiCount);
    }

    public string GetBattleGetCoin(bool checkDate)
    {
        // With checkDate true and a new day since the stamp, the value becomes JiaFaLao(0) and the
        // stamp is renewed before returning; with checkDate false the saved value is returned as
        // is.
        if (checkDate && GetisAfterDayByLastData(_curGetSjBiByBattleKey))
        {
            string zero = FaLaoHuHang.JiaFaLao(0);
            SetMi1Data(_curGetSjBiByBattleKey, zero);
            SetLastDateTime(_curGetSjBiByBattleKey);
            return zero;
        }

        return GetMi1Data(_curGetSjBiByBattleKey);
    }

    public void SetBattleGetExtraCoin(string JiaMiCount, string LM, string FFM)
    {
        SetMi1Data(_curGetEtraSjBiByBattleKey, JiaMiCount);
    }

    /// <summary>
    /// A missing entry is created as JiaFaLao(0) on first read.
    /// </summary>
    public string GetBattleGetExtraCoin()
    {
        return GetMi1Data(_curGetEtraSjBiByBattleKey);
    }

    public string GetTodayErWaiCangStatus(bool checkDate)
    {
        // A new day resets both the status and the extra battle coin to zero and renews the status
        // stamp, so the two values are always cleared together.
        if (checkDate && GetisAfterDayByLastData(_curGetEtraSjBiByBattleStatusKey))
        {
            var zero = FaLaoHuHang.JiaFaLao(0);
            SetTodayErWaiCangStatus(zero);
            SetMi1Data(_curGetEtraSjBiByBattleKey, zero);
            SetLastDateTime(_curGetEtraSjBiByBattleStatusKey);
            return zero;
        }

        return GetMi1Data(_curGetEtraSjBiByBattleStatusKey);
    }

    /// <summary>
    /// 存储 今日战斗达成额外赏值 状态值
    /// </summary>
    /// <param name="status"></param>
    public void SetTodayErWaiCangStatus(string status)
    {
        SetMi1Data(_curGetEtraSjBiByBattleStatusKey, status);
    }
    #endregion

    //关卡1 存储上次关卡获得的货币
    public string GetLastBattleGetHuoBiCount(bool needSave)
    {
        // needSave here applies only to the seed write when the entry is missing.
        return GetMi1Data(LastBattleAddCount, needSave);
    }
    public void SetLastBattleGetHuoBiCount(string countMi, bool needSave)
    {
        SetMi1Data(LastBattleAddCount, countMi, needSave);
    }
    /// <summary>
    /// Removes the per-user entry; a later Get recreates it as JiaFaLao(0).
    /// </summary>
    public void DeleteLastBattleGetHuoBiCount(bool needSave)
    {
        ShanMkEY(LastBattleAddCount, needSave);
    }

    public string GetLastBattleSpecialRewardIsGet(bool needSave)
    {
        // Same seeding rule as GetLastBattleGetHuoBiCount, on its own key.
        return GetMi1Data(LastBattleSpecialRewardIsGet, needSave);
    }
    public void SetLastBattleSpecialRewardIsGet(string countMi, bool needSave)
    {
        SetMi1Data(LastBattleSpecialRewardIsGet, countMi, needSave);
    }

    public void DeleteLastBattleSpecialRewardIsGet(bool needSave)
    {
        ShanMkEY(LastBattleSpecialRewardIsGet, needSave);
    }
    #endregion

    #region 限时促销功能
    #region Key
    /// <summary>
    /// Plain, non-per-user keys for the timed-sale feature; the per-item purchase key gets an item
    /// id appended.
    /// </summary>
    string key_CanTouZi = GMKeys.K_JXDG_TZ;
    string key_TouZiDaoJiShi = GMKeys.K_JXDG_TZST;
    string key_IsBuyCunQianGuan = GMKeys.K_JXDG_ICQG;
    string key_CunQianGuanCoinCount = GMKeys.K_JXDG_CQGC;
    string key_SaleGouMaiCiShu_ = GMKeys.K_JXDG_SBT_;
    string key_AdTimes = GMKeys.K_JXDG_WAD;
    string key_XianShiSaleDaoJiShi = GMKeys.K_JXDG_LSET;
    /// <summary>
    /// Length of the timed sale in hours, added to server time when the countdown starts.
    /// </summary>
    int LimiteSaleChiXuHours = 12;
    #endregion

    #region Reset
    public void ClearSaleData()
    {
        // Deletes each sale key with an immediate save; the ad count also has a time-service
        // stamp, removed just after.
        SunnyPlayerPrefs.DeleteKey(key_CanTouZi,true);
        SunnyPlayerPrefs.DeleteKey(key_TouZiDaoJiShi, true);
        SunnyPlayerPrefs.DeleteKey(key_IsBuyCunQianGuan, true);
        SunnyPlayerPrefs.DeleteKey(key_CunQianGuanCoinCount, true);
        SunnyPlayerPrefs.DeleteKey(key_AdTimes, true);
        DeletLastTimeKEY(key_AdTimes);
        SunnyPlayerPrefs.DeleteKey(key_XianShiSaleDaoJiShi, true);
    }
    public void ClearSaleBuyData(int id)
    {
        // Both the stored purchase count and the day stamp for this item share one key and are
        // removed together.
        string key = key_SaleGouMaiCiShu_ + id.ToString();
        SunnyPlayerPrefs.DeleteKey(key, true);
        DeletLastTimeKEY(key);
    }
    #endregion
    //玩家是否购买逛街年本月（第一次首冲）
    public string GetIsBuyCunQianGuan()
    {
        if (SunnyPlayerPrefs.HasKey(key_IsBuyCunQianGuan))
        {
            return SunnyPlayerPrefs.GetString(key_IsBuyCunQianGuan);
        }

        // With no record JiaFaLao(666) is returned without saving.
        return FaLaoHuHang.JiaFaLao(666);
    }
    public void SetIsBuyCunQianGuan(string isBuy)
    {
        SunnyPlayerPrefs.SetString(key_IsBuyCunQianGuan, isBuy, true);
    }
    //获取存钱罐储存货币数
    public string GetCunQianCount()
    {
        // A missing balance is seeded and saved as JiaFaLao(20000), so the first read returns and
        // stores that value.
        if (!SunnyPlayerPrefs.HasKey(key_CunQianGuanCoinCount))
        {
            var mi200000 = FaLaoHuHang.JiaFaLao(20000);
            SetCunQianCount(mi200000);
            return mi200000;
        }

        return SunnyPlayerPrefs.GetString(key_CunQianGuanCoinCount);
    }

    public void SetCunQianCount(string count)
    {
        SunnyPlayerPrefs.SetString(key_CunQianGuanCoinCount, count, true);
    }
    //获取限时促销的购买次数
    public string GetGouMaiCiShu(int id)
    {
        // Per-item purchase count, defaulting to JiaFaLao(0) without a write.
        string key = key_SaleGouMaiCiShu_ + id.ToString();
        if (SunnyPlayerPrefs.HasKey(key))
        {
            return SunnyPlayerPrefs.GetString(key);
        }

        return FaLaoHuHang.JiaFaLao(0);
    }

    public void SetGouMaiCiShu(int id, string ciShu)
    {
        string key = key_SaleGouMaiCiShu_ + id.ToString(); ;
        SunnyPlayerPrefs.SetString(key, ciShu, true);
    }
    //判断限时促销的商品今日是否还可购买 false无法购买 true 因为购买了R+1天后 重置了 可以购买
    public string CanJinRiGouMaiMeiRiSale(int id)
    {
        // The item's day stamp shares the purchase-count key but is kept by the time service.
        string key = key_SaleGouMaiCiShu_ + id.ToString();
        if (GetHaveLastDateTime(key))
        {
            // With a stamp from an earlier day the stamp is deleted and JiaFaLao(8888) is
            // returned; the same value comes back when no stamp exists.
            if (GetisAfterDayByLastData(key))
            {
                DeletLastTimeKEY(key);
                return FaLaoHuHang.JiaFaLao(8888);
            }
            // A stamp from the current day gives JiaFaLao of a random value from 0 to 5554, which
            // is never 8888.
            return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0,5555));
        }
        return FaLaoHuHang.JiaFaLao(8888);
    }

    //设置限时 设置和上次购买时间相差24小时
    public void SetJinRiCanGouMaiTime(int id)
    {
        // Stamps the item's purchase time; CanJinRiGouMaiMeiRiSale and GetCanBuySaleNextDate read
        // this stamp.
        SetLastDateTime(key_SaleGouMaiCiShu_ + id.ToString());
    }
    //限时促销单个返回可购买的时间
    public DateTime GetCanBuySaleNextDate(int id)
    {
        // One day after the saved stamp, e.g. a stamp on a day at 10:00 gives 10:00 the next day.
        return GetLastDateTime(key_SaleGouMaiCiShu_ + id.ToString()).AddDays(1);
    }

    //开始限时促销倒计时
    public void StartXianShiCuXiaoEndTimes()
    {
        // The end time is current server time plus 12 hours, stored as raw ticks with SetLong
        // rather than in JiaFaLao form.
        var curDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        var lastTiem = curDateTime.AddHours(LimiteSaleChiXuHours).Ticks;
        SunnyPlayerPrefs.SetLong(key_XianShiSaleDaoJiShi, lastTiem, true);
    }
    //获取限时促销倒计时
    public long GetXianShiCuXiaoEndTimes()
    {
        // Without a started countdown the current server time is returned, so a remaining-time
        // calculation would give zero.
        if (!SunnyPlayerPrefs.HasKey(key_XianShiSaleDaoJiShi))
        {
            var curDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            return curDateTime.Ticks;
        }

        return SunnyPlayerPrefs.GetLong(key_XianShiSaleDaoJiShi);
    }

    //是否有限时促销倒计时
    public bool HaveLimitCuXiaoTimes()
    {
        return SunnyPlayerPrefs.HasKey(key_XianShiSaleDaoJiShi);
    }

    //获取玩家今日看广告剩余次数
    private string GetJinRiShengYuAdTimes()
    {
        // Plain key; a missing count reads as JiaFaLao(0) and is not saved.
        if (SunnyPlayerPrefs.HasKey(key_AdTimes))
        {
            return SunnyPlayerPrefs.GetString(key_AdTimes);
        }

        return FaLaoHuHang.JiaFaLao(0);
    }

    public bool GetJinRiShengYuAdTimes(out string jinRiShengYuAdTimes)
    {
        // The count is always handed out; the bool says whether a new day has passed since the ad
        // stamp, leaving the daily refill to the caller.
        jinRiShengYuAdTimes = GetJinRiShengYuAdTimes();
        return GetisAfterDayByLastData(key_AdTimes);
    }

    //刷新每日看广告次数的记录时间
    public void RefreshShengYuCiShuGetTime()
    {
        // Renews the ad day stamp; GetAdTomorrowEndTime adds one day to it.
        SetLastDateTime(key_AdTimes);
    }

    //减少玩家今日看广告剩余次数
    public void AddJinRiShengYuAdTimes()
    {
        // Reads the count as an int, subtracts one and saves it; e.g. 3 becomes 2, then the new
        // stored value is reported.
        int yuShiJianCishu = FaLaoHuHang.JieFaLaoZheng(GetJinRiShengYuAdTimes());
        yuShiJianCishu = yuShiJianCishu - 1;
        SetJinRiShengYuAdTimes(FaLaoHuHang.JiaFaLao(yuShiJianCishu));
        FlurryStatisticsGame.GongChang_WatchAd(GetJinRiShengYuAdTimes());
    }

    public void SetJinRiShengYuAdTimes(string JiMI)
    {
        SunnyPlayerPrefs.SetString(key_AdTimes, JiMI, true);
    }

    //返回看广告次数下次刷新的时间
    public DateTime GetAdTomorrowEndTime()
    {
        return GetLastDateTime(key_AdTimes).AddDays(1);
    }

    #region 认知本月第一购买
    //玩家是否购买逛街年本月（第一次首冲）
    public string GetIsBuyTouZi()
    {
        // With no record a random JiaFaLao value from 0 to 5554 is returned and nothing is saved.
        if (SunnyPlayerPrefs.HasKey(key_CanTouZi))
        {
            return SunnyPlayerPrefs.GetString(key_CanTouZi);
        }

        return FaLaoHuHang.JiaFaLao(UnityEngine.Random.Range(0,5555));
    }

    //设置玩家已经购买逛街年
    public void SetIsBuyTouZi()
    {
        // Stores JiaFaLao(7777) and saves at once.
        SunnyPlayerPrefs.SetString(key_CanTouZi, FaLaoHuHang.JiaFaLao(7777), true);
    }
    #endregion

    #region 首充考试钱首充倒计时
    //获取时间  时间刷新放入fightermanager
    public string GetTouZiDaoJiShi()
    {
        if (SunnyPlayerPrefs.HasKey(key_TouZiDaoJiShi))
        {
            return SunnyPlayerPrefs.GetString(key_TouZiDaoJiShi);
        }

        // An empty string means the countdown was never started.
        return "";
    }

    public void StartTouZiDaoJiShi()
    {
        // The end time is written only when no value exists, so later calls keep the first end
        // time.
        if (!SunnyPlayerPrefs.HasKey(key_TouZiDaoJiShi))
        {
            // The saved value is current server time plus one day, as ticks in JiaFaLao form.
            var qishiData = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));

            //用户首次充值钱起始倒计时
            SunnyPlayerPrefs.SetString(key_TouZiDaoJiShi, FaLaoHuHang.JiaFaLao(qishiData.AddDays(1).Ticks), true);
        }
    }
    #endregion

    #endregion

    #region 属性拉平

    /// <summary>
    /// Per-user base keys for attribute levels; each is read and written only through the Mi1
    /// helpers.
    /// </summary>
    string _ATKLevelKey = GMKeys.K_JXDG_ATKL;
    string _poJiaLevelKey = GMKeys.K_JXDG_PJL;
    string _mingZhongLevelKey = GMKeys.K_JXDG_MZL;
    string _luckyAttackLevelKey = GMKeys.K_JXDG_LA;
    string _BaoZouLevelKey = GMKeys.K_JXDG_BZ;

    #region Reset ClearData
    public void ClearShuXingData()
    {
        // These deletes use the default needSave of false; the ad-count key also has a day stamp,
        // removed through the time service.
        ShanMkEY(_ATKLevelKey);
        ShanMkEY(_poJiaLevelKey);
        ShanMkEY(_mingZhongLevelKey);
        ShanMkEY(_luckyAttackLevelKey);
        ShanMkEY(_BaoZouLevelKey);

        ShanMkEY(_RestShuXingADCiShuKey);
        DeletLastTimeKEY(_RestShuXingADCiShuKey);
    }
    #endregion

    /// <summary>
    /// 更新指定属性等级
    /// </summary>
    /// <param name="ML"></param>
    /// <param name="curTypeM"></param>
    public void SetShuXingLevelByType(string ML, string curTypeM, string LM, string FFM)
    {
        // The type argument is read as text with JieFaLaoZi and turned into a ShuXingType by
        // EnumGetter.
        ShuXingType shuXingType = (ShuXingType)EnumGetter<ShuXingType>.GetEnum(FaLaoHuHang.JieFaLaoZi(curTypeM), 0);
        // Each known type writes its own per-user key; a type with no case here writes nothing.
        switch (shuXingType)
        {
            case ShuXingType.ATK:
                SetMi1Data(_ATKLevelKey, ML);
                break;
            case ShuXingType.LuckyAttack:
                SetMi1Data(_luckyAttackLevelKey, ML);
                break;
            case ShuXingType.MinZhong:
                SetMi1Data(_mingZhongLevelKey, ML);
                break;
            case ShuXingType.PoJia:
                SetMi1Data(_poJiaLevelKey, ML);
                break;
            case ShuXingType.BaoZouDiaoLuo:
                SetMi1Data(_BaoZouLevelKey, ML);
                break;
        }
    }

    /// <summary>
    /// 返回指定属性等级
    /// </summary>
    /// <param name="curTypeM"></param>
    /// <returns></returns>
    public string GetShuXingLevelByType(string curTypeM)
    {
        // Same type read as in SetShuXingLevelByType, so a type value written by one is found by
        // the other.
        ShuXingType shuXingType = (ShuXingType)EnumGetter<ShuXingType>.GetEnum(FaLaoHuHang.JieFaLaoZi(curTypeM), 0);
        string level = "";
        // Each case seeds a missing level with JiaFaLao(1) before reading; a type with no case
        // returns the empty string.
        switch (shuXingType)
        {
            case ShuXingType.ATK:
                if (!HasMkEY(_ATKLevelKey))
                {
                    SetMi1Data(_ATKLevelKey, FaLaoHuHang.JiaFaLao(1));
                }
                level = GetMi1Data(_ATKLevelKey);
                break;
            case ShuXingType.LuckyAttack:
                if (!HasMkEY(_luckyAttackLevelKey))
                {
                    SetMi1Data(_luckyAttackLevelKey, FaLaoHuHang.JiaFaLao(1));
                }
                level = GetMi1Data(_luckyAttackLevelKey);
                break;
            case ShuXingType.MinZhong:
                if (!HasMkEY(_mingZhongLevelKey))
                {
                    SetMi1Data(_mingZhongLevelKey, FaLaoHuHang.JiaFaLao(1));
                }
                level = GetMi1Data(_mingZhongLevelKey);
                break;
            case ShuXingType.PoJia:
                if (!HasMkEY(_poJiaLevelKey))
                {
                    SetMi1Data(_poJiaLevelKey, FaLaoHuHang.JiaFaLao(1));
                }
                level = GetMi1Data(_poJiaLevelKey);
                break;
            case ShuXingType.BaoZouDiaoLuo:
                if (!HasMkEY(_BaoZouLevelKey))
                {
                    SetMi1Data(_BaoZouLevelKey, FaLaoHuHang.JiaFaLao(1));
                }
                level = GetMi1Data(_BaoZouLevelKey);
                break;
        }
        return level;
    }


    #region 平价超额返回服务器时间
    /// <summary>
    /// The ad count for attribute resets shares its key with a time-service day stamp, used by the
    /// refresh methods below.
    /// </summary>
    string _RestShuXingADCiShuKey = GMKeys.K_JXDG_RLWAT;
    public void ReduceRestShuXingADTimes()
    {
        // Example: a stored 1 becomes 0; a stored 0 also stays 0 because the result is held at
        // zero before saving.
        int curTimes = FaLaoHuHang.JieFaLaoZheng(GetRestShuXingADCiShuMi());
        curTimes--;
        if (curTimes < 0)
        {
            curTimes = 0;
        }
        SetRestShuXingWatchADTimes(FaLaoHuHang.JiaFaLao(curTimes));
    }

    public string GetRestShuXingADCiShuMi()
    {
        // A missing entry is created as JiaFaLao(0) on first read, so
        // GetRestShuXingHaveWatchADTimesKey turns true afterwards.
        return GetMi1Data(_RestShuXingADCiShuKey);
    }

    public void SetRestShuXingWatchADTimes(string Mi)
    {
        SetMi1Data(_RestShuXingADCiShuKey, Mi);
    }

    public bool GetRestShuXingHaveWatchADTimesKey()
    {
        return HasMkEY(_RestShuXingADCiShuKey);
    }

    public void SetLastRefreshRestShuXingADTime()
    {
        // Renews the day stamp on the same key; GetAfterNewDayByLastTime compares against it.
        SetLastDateTime(_RestShuXingADCiShuKey);
    }

    public bool GetAfterNewDayByLastTime()
    {
        return GetisAfterDayByLastData(_RestShuXingADCiShuKey);
    }

    public DateTime GetLastRefrehADDateTime()
    {
        // The last refresh moment as stored by the time service for this key.
        return GetLastDateTime(_RestShuXingADCiShuKey);
    }
    #endregion
    #endregion

}
#endregion
