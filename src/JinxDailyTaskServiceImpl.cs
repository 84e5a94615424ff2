/*
 * Runs two parallel daily-task tracks, PingGan and QuWei, loaded from the JinxDailyTask table and
 * kept apart by each row's attribute column. Each track's current level, progress and
 * reward-claimed flag persist in SunnyPlayerPrefs, so the in-memory dictionaries hold only the
 * static task definitions. Game events flow into AddRenWuJinDu or RefreshMaxRenWuJinDu, which
 * raise progress on today's task when its target type matches. RefreshTodayDailyTask moves a track
 * to its next level once the stored date has passed, the target is met and the reward is claimed.
 * InitDailyTaskService loads the table and registers with the task manager, and the getters also
 * load lazily.
 */
using PreviewLabs;
using BrireRel;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Kernel.Cipher;

public class JinxDailyTaskServiceImpl : IRenWuService
{
    /// <summary>
    /// Task definitions per track, keyed by TaskLevel: rows with attribute 0 go to the PingGan
    /// dictionary and all others to QuWei. Both stay null until InitData runs.
    /// </summary>
    IDictionary<int, JinxDailyTask> JinxDailyTaskQuWeiTypList;
    IDictionary<int, JinxDailyTask> JinxDailyTaskPingGanTypList;
    /// <summary>
    /// Keys for each track's persisted level, progress, reward-claimed flag and last-refresh date;
    /// the LAODNG-named keys hold the PingGan track's state.
    /// </summary>
    string CUR_LAODNGTASK_LEVEL = GMKeys.K_CLT_LV;
    string CUR_QUWEITASK_LEVEL= GMKeys.K_CQW_LV;
    string CUR_LAODNGTASK_JINDU=GMKeys.K_CLT_JD;
    string CUR_QUWEITASK_JINDU=GMKeys.K_CQW_JD;
    string IS_GET_TODAY_PINGGAN_REWARD=GMKeys.K_IG_T_LTR;
    string IS_GET_TODAY_QUWEI_REWARD=GMKeys.K_IG_T_QWR;
    string GET_DAILYQUWEITASK_DATE = GMKeys.K_G_DQWT_D;
    string GET_DAILYPINGGANTASK_DATE = GMKeys.K_G_DPGT_D;
    /// <summary>
    /// This property and the next one fetch from the service factory on every access rather than
    /// caching.
    /// </summary>
    ITimeService gmTime
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); }
    }

    RenWuJianTingManager RenWuManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
        }
    }

    /// <summary>
    /// Gates all progress updates; it starts true, so progress counts until
    /// CheskIsUnlockDailyTaskWeapon locks it.
    /// </summary>
    bool _isUnlockDailyTaskWeapon = true;
    /// <summary>
    /// Locks progress when the player's highest owned ZuoLuo MeiLi is below the ChuShiMeiLi of the
    /// ZuoLuo returned by GetCurrentUnlockDailyMissionWeapon, and unlocks it otherwise. When that
    /// lookup returns null, the flag keeps its previous value. This method is the only place in the
    /// class that recomputes the flag.
    /// </summary>
    public void CheskIsUnlockDailyTaskWeapon()
    {
        if (GetCurrentUnlockDailyMissionWeapon() != null)
        {
            // Example: a highest owned MeiLi of 3 against a converted ChuShiMeiLi of 5 locks
            // progress; a MeiLi of 5 or more unlocks it.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi()<GetCurrentUnlockDailyMissionWeapon().ChuShiMeiLi.JieFaLaoZheng())
            {
                _isUnlockDailyTaskWeapon = false;
                return;
            }
            else
            {
                _isUnlockDailyTaskWeapon = true;
            }
        }
    }

    /// <summary>
    /// Loads the definitions, then registers this service with the task manager.
    /// </summary>
    public void InitDailyTaskService()
    {
        InitData();
        RenWuManager.AddRenWuService(this);
    }

    /// <summary>
    /// Rebuilds both dictionaries from the JinxDailyTask table. Row 0 is skipped as a header, and
    /// reading stops at the first blank row, so any rows after a blank line are ignored.
    /// </summary>
    private void InitData()
    {
        JinxDailyTaskPingGanTypList = new Dictionary<int, JinxDailyTask>();
        JinxDailyTaskQuWeiTypList = new Dictionary<int, JinxDailyTask>();
        string[] strs = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxDailyTask", true).Split('\n');
        for (int i = 1; i < strs.Length; ++i)
        {
            if (strs[i].Trim().Length == 0)
            {
                break;
            }
            JinxDailyTask jinxTask = new JinxDailyTask();
            int index = 0;
            // Cells are split on tabs and spaces alike, so a cell containing a space, such as a
            // multi-word TaskIntro, shifts every later column. Columns are read in a fixed order:
            // ID, attribute, target type, start condition, target count, intro, level, reward
            // count and counting type.
            string[] Oneword = strs[i].Split(new char[] { '\t',' '});
            Oneword=DeleteStringBlank.DeleteBlank(Oneword);
            jinxTask.TaskID = Oneword[index++];
            jinxTask.DailyTaskShuxing = int.Parse(Oneword[index++]);
            jinxTask.DailyTaskType = EnumGetter<RenWuTargetType>.GetEnum(Oneword[index++]);
            jinxTask.StartTiaoJian = Oneword[index++];
            jinxTask.TargetCount = int.Parse(Oneword[index++]);
            jinxTask.TaskIntro = Oneword[index++];
            jinxTask.TaskLevel = int.Parse(Oneword[index++]);
            jinxTask.RewardCoffCount = int.Parse(Oneword[index++]);
            jinxTask.JiShuType = EnumGetter<RenWuCollectType>.GetEnum(Oneword[index]);
            // Attribute 0 selects the PingGan track and any other value selects QuWei.
            // Dictionary.Add throws ArgumentException if two rows in the same track share a
            // TaskLevel.
            if (jinxTask.DailyTaskShuxing == 0)
            {
                JinxDailyTaskPingGanTypList.Add(jinxTask.TaskLevel, jinxTask);
            }
            else
            {
                JinxDailyTaskQuWeiTypList.Add(jinxTask.TaskLevel, jinxTask);
            }
        }
    }

    /// <summary>
    /// Maps 0 to Collect and 1 to Max; any other id falls back to Collect.
    /// </summary>
    private DailyTaskJiShuType GetDailyTaskJiShuTypeFromID(int typeId)
    {
        var jiShuType = DailyTaskJiShuType.Collect;
        switch (typeId)
        {
            case 0:
                jiShuType = DailyTaskJiShuType.Collect;
                break;
            case 1:
                jiShuType = DailyTaskJiShuType.Max;
                break;
        }
        return jiShuType;
    }
    /// <summary>
    /// A case-sensitive mapping from name to enum value; an unrecognised name falls back to
    /// KillMonster instead of throwing.
    /// </summary>
    private JinxDailyTaskType GetDilayTaskTypeFromString(string typeName)
    {
        var taskType = JinxDailyTaskType.KillMonster;
        switch (typeName)
        {
            case "KillMonster":
                taskType = JinxDailyTaskType.KillMonster;
                break;
            case "CollectPefect":
                taskType = JinxDailyTaskType.CollectPefect;
                break;
            case "CollectComobo":
                taskType = JinxDailyTaskType.CollectComobo;
                break;
            case "MaxPefect":
                taskType = JinxDailyTaskType.MaxPefect;
                break;
            case "MaxComobo":
                taskType = JinxDailyTaskType.MaxComobo;
                break;
            case "JoinEvent":
                taskType = JinxDailyTaskType.JoinEvent;
                break;
            case "BestScore":
                taskType = JinxDailyTaskType.BestScore;
                break;
            case "CollectScore":
                taskType  =JinxDailyTaskType.CollectScore;
                break;
            case "LeftKillMonster":
                taskType = JinxDailyTaskType.LeftKillMonster;
                break;
            case "RightKillMonster":
                taskType = JinxDailyTaskType.RightKillMonster;
                break;
            case "AOEKillMonster":
                taskType = JinxDailyTaskType.AOEKillMonster;
                break;
            case "UseSpeedUpTimes":
                taskType = JinxDailyTaskType.UseSpeedUpTimes;
                break;
            case "CollectWeapon":
                taskType = JinxDailyTaskType.CollectWeapon;
                break;
            case "CollectEquipment":
                taskType = JinxDailyTaskType.CollectEquipment;
                break;
            case "CollectHair":
                taskType = JinxDailyTaskType.CollectHair;
                break;
            case "CollectCoin":
                taskType = JinxDailyTaskType.CollectCoin;
                break;
            case "CollectDiamond":
                taskType = JinxDailyTaskType.CollectDiamond;
                break;
            case "CollectYuRenBi":
                taskType = JinxDailyTaskType.CollectYuRenBi;
                break;
            case "CollectHushiBox":
                taskType = JinxDailyTaskType.CollectHushiBox;
                break;
            case "TotalReliveTimes":
                taskType = JinxDailyTaskType.TotalReliveTimes;
                break;
            case "MaxReliveTimes":
                taskType = JinxDailyTaskType.MaxReliveTimes;
                break;
            case "MaxTravel":
                taskType = JinxDailyTaskType.MaxTravel;
                break;
            case "GetGameTool":
                taskType = JinxDailyTaskType.GetGameTool;
                break;
            case "CompleteLevelFullBlood":
                taskType = JinxDailyTaskType.CompleteLevelFullBlood;
                break;
            case "EnterFeverMaxTimes":
                taskType = JinxDailyTaskType.EnterFeverMaxTimes;
                break;
            case "GetWhiteWeapon":
                taskType = JinxDailyTaskType.GetWhiteWeapon;
                break;
            case "GetGreenWeapon":
                taskType = JinxDailyTaskType.GetGreenWeapon;
                break;
            case "FixGender":
                taskType = JinxDailyTaskType.FixGender;
                break;
            case "TryEquipment":
                taskType = JinxDailyTaskType.TryEquipment;
                break;
            case "JoinGoldCity":
                taskType = JinxDailyTaskType.JoinGoldCity;
                break;
            case "JoinNormal":
                taskType = JinxDailyTaskType.JoinNormal;
                break;
        }
        return taskType;
    }

    /// <summary>
    /// Returns the highest TaskLevel in the QuWei track, or -1 if the track is empty. It looks
    /// entries up by keys 0 to Count-1, so levels must be contiguous from 0, and a gap raises
    /// KeyNotFoundException. Example: levels 0, 1 and 2 give 2.
    /// </summary>
    private int GetMaxQuWeiDailyTaskNub()
    {
        if (JinxDailyTaskQuWeiTypList==null)
        {
            InitData();
        }
        int maxTaskNub = -1;
        for (int i = 0; i < JinxDailyTaskQuWeiTypList.Count; i++)
        {
            if (JinxDailyTaskQuWeiTypList[i].TaskLevel > maxTaskNub)
            {
                maxTaskNub = JinxDailyTaskQuWeiTypList[i].TaskLevel;
            }
        }
        return maxTaskNub;
    }

    /// <summary>
    /// Same contiguous-key lookup as the QuWei version, applied to the PingGan track.
    /// </summary>
    private int GetMaxPingGanDailyTaskNub()
    {
        if (JinxDailyTaskPingGanTypList==null)
        {
            InitData();
        }
        int maxTaskNub = -1;
        for (int i = 0; i < JinxDailyTaskPingGanTypList.Count; i++)
        {
            if (JinxDailyTaskPingGanTypList[i].TaskLevel > maxTaskNub)
            {
                maxTaskNub = JinxDailyTaskPingGanTypList[i].TaskLevel;
            }
        }
        return maxTaskNub;
    }


    /// <summary>
    /// A missing level key marks the first run, which starts the track at level 0 and stamps the
    /// refresh date. After that, the level advances only if the time service reports that the
    /// stored date has passed, progress has reached the target and the reward was claimed.
    /// Otherwise today's task stays in place, however many days go by.
    /// </summary>
    public void RefreshTodayQuWeiDailyTask()
    {
        if (GetCurQuWeiLevel() == -1)
        {
            SetCurQuWeiLevel(0);
            gmTime.SetLastDateTime(GET_DAILYQUWEITASK_DATE,true);
        }
        if (gmTime.IsAfterLastTime(GET_DAILYQUWEITASK_DATE))
        {
            // This cannot recurse: the level was already set to 0 above, so GetTodayQuWeiTask does
            // not call back into this method.
            var curqTask = GetTodayQuWeiTask();
            if (GetCurQuWeiJindu() >= curqTask.TargetCount && ISGetToadyQuWeiReward())
            {
                // The date is restamped before advancing, so the new level cannot advance until
                // the time service again reports the stamped date as passed.
                gmTime.SetLastDateTime(GET_DAILYQUWEITASK_DATE,true);
                RefreshQuWeiTaskInfo();
            }
        }
    }

    /// <summary>
    /// Mirrors the QuWei refresh for the PingGan track, using its own level, progress, flag and
    /// date keys.
    /// </summary>
    public void RefreshTodayPingGanDailyTask()
    {
        if (GetCurPingGanLevel() == -1)
        {
            SetCurPingGanLevel(0);
            gmTime.SetLastDateTime(GET_DAILYPINGGANTASK_DATE, true);
        }
        if (gmTime.IsAfterLastTime(GET_DAILYPINGGANTASK_DATE))
        {
            var curqTask = GetTodayPingGanTask();
            if (GetCurPingGanJindu() >= curqTask.TargetCount && ISGetToadyPingGanReward())
            {
                gmTime.SetLastDateTime(GET_DAILYPINGGANTASK_DATE, true);
                RefreshPingGanTaskInfo();
            }
        }
    }

    /// <summary>
    /// Reports whether RefreshTodayPingGanDailyTask would advance the track, without stamping the
    /// date or changing the level. GetTodayPingGanTask can still set a missing level to 0 as a side
    /// effect.
    /// </summary>
    public bool TodayPingGanDailyTaskIsRefresh()
    {
        if (gmTime.IsAfterLastTime(GET_DAILYPINGGANTASK_DATE))
        {
            var curqTask = GetTodayPingGanTask();
            if (GetCurPingGanJindu() >= curqTask.TargetCount && ISGetToadyPingGanReward())
            {
               return true;
            }
        }
        return false;
    }
    /// <summary>
    /// QuWei counterpart of the preview above, with the same first-run side effect through
    /// GetTodayQuWeiTask.
    /// </summary>
    public bool TodayQuWeiDailyTaskIsRefresh()
    {
        if (gmTime.IsAfterLastTime(GET_DAILYQUWEITASK_DATE))
        {
            var curqTask = GetTodayQuWeiTask();
            if (GetCurQuWeiJindu() >= curqTask.TargetCount && ISGetToadyQuWeiReward())
            {
               return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Each track refreshes on its own, so one can advance while the other stays.
    /// </summary>
    public void RefreshTodayDailyTask()
    {
        RefreshTodayPingGanDailyTask();
        RefreshTodayQuWeiDailyTask();
    }

    /// <summary>
    /// Loads definitions if needed and sets a missing level to 0 before the lookup, so the indexer
    /// never receives the -1 sentinel. A stored level that is absent from the dictionary still
    /// throws KeyNotFoundException.
    /// </summary>
    public JinxDailyTask GetTodayQuWeiTask()
    {
        if (JinxDailyTaskQuWeiTypList == null)
        {
            InitData();
        }
        if (GetCurQuWeiLevel() == -1)
        {
            RefreshTodayQuWeiDailyTask();
        }
        return JinxDailyTaskQuWeiTypList[GetCurQuWeiLevel()];
    }
    public JinxDailyTask GetTodayPingGanTask()
    {
        if (JinxDailyTaskPingGanTypList==null)
        {
            InitData();
        }
        if (GetCurPingGanLevel()==-1)
        {
            RefreshTodayPingGanDailyTask();
        }
        return JinxDailyTaskPingGanTypList[GetCurPingGanLevel()];
    }

    /// <summary>
    /// Starts the next QuWei level: progress goes back to 0, the level goes up by one with
    /// wrap-around in SetCurQuWeiLevel, and the reward flag is cleared so the new task must be
    /// claimed before the next advance.
    /// </summary>
    private void RefreshQuWeiTaskInfo()
    {
        SetCurQuWeiJindu(0);
        SetCurQuWeiLevel(GetCurQuWeiLevel() + 1);
        SetISGetToadyQuWeiReward(false);
    }
    private void RefreshPingGanTaskInfo()
    {
        SetCurPingGanJindu(0);
        SetCurPingGanLevel(GetCurPingGanLevel() + 1);
        SetISGetToadyPingGanReward(false);
    }


    /// <summary>
    /// -1 is the sentinel for a level that was never set, which the refresh and get methods check
    /// for.
    /// </summary>
    private int GetCurPingGanLevel()
    {
        if (!SunnyPlayerPrefs.HasKey(CUR_LAODNGTASK_LEVEL))
        {
            return -1;
        }
        return SunnyPlayerPrefs.GetInt(CUR_LAODNGTASK_LEVEL);
    }
    /// <summary>
    /// Levels beyond the table wrap to 0. Example: with levels 0 to 4, passing 5 stores 0 and
    /// passing 3 stores 3. On an empty track the maximum is -1, so every value stores 0.
    /// </summary>
    private void SetCurPingGanLevel(int LevelNumb)
    {
        if (LevelNumb > GetMaxPingGanDailyTaskNub())
        {
            SunnyPlayerPrefs.SetInt(CUR_LAODNGTASK_LEVEL, 0, true);
        }
        else
        {
            SunnyPlayerPrefs.SetInt(CUR_LAODNGTASK_LEVEL, LevelNumb, true);
        }
    }

    private int GetCurQuWeiLevel()
    {
        if (!SunnyPlayerPrefs.HasKey(CUR_QUWEITASK_LEVEL))
        {
            return -1;
        }
        return SunnyPlayerPrefs.GetInt(CUR_QUWEITASK_LEVEL);        
    }
    private void SetCurQuWeiLevel(int LevelNumb)
    {
        if (LevelNumb > GetMaxQuWeiDailyTaskNub())
        {
            SunnyPlayerPrefs.SetInt(CUR_QUWEITASK_LEVEL, 0, true);
        }
        else
        {
            SunnyPlayerPrefs.SetInt(CUR_QUWEITASK_LEVEL, LevelNumb, true);
        }
    }

    /// <summary>
    /// Progress defaults to 0 when it has never been written.
    /// </summary>
    public int GetCurQuWeiJindu()
    {
        if (!SunnyPlayerPrefs.HasKey(CUR_QUWEITASK_JINDU))
        {
            return 0;
        }
        return SunnyPlayerPrefs.GetInt(CUR_QUWEITASK_JINDU);
    }
    public void SetCurQuWeiJindu(int jindu)
    {
        SunnyPlayerPrefs.SetInt(CUR_QUWEITASK_JINDU,jindu, false);
    }
    public int GetCurPingGanJindu()
    {
        if (!SunnyPlayerPrefs.HasKey(CUR_LAODNGTASK_JINDU))
        {
            return 0;
        }
        return SunnyPlayerPrefs.GetInt(CUR_LAODNGTASK_JINDU);
    }
    public void SetCurPingGanJindu(int jindu)
    {
        SunnyPlayerPrefs.SetInt(CUR_LAODNGTASK_JINDU,jindu, false);
    }

    /// <summary>
    /// An unwritten flag reads as not claimed, which keeps the PingGan track from advancing.
    /// </summary>
    public bool ISGetToadyPingGanReward()
    {
        if (!SunnyPlayerPrefs.HasKey(IS_GET_TODAY_PINGGAN_REWARD))
        {
            return false;
        }
        return SunnyPlayerPrefs.GetBool(IS_GET_TODAY_PINGGAN_REWARD);
    }
    public void SetISGetToadyPingGanReward(bool ISGet)
    {
        SunnyPlayerPrefs.SetBool(IS_GET_TODAY_PINGGAN_REWARD, ISGet, true);
    }
    public bool ISGetToadyQuWeiReward()
    {
        if (!SunnyPlayerPrefs.HasKey(IS_GET_TODAY_QUWEI_REWARD))
        {
            return false;
        }
        return SunnyPlayerPrefs.GetBool(IS_GET_TODAY_QUWEI_REWARD);
    }
    public void SetISGetToadyQuWeiReward(bool ISGet)
    {
        SunnyPlayerPrefs.SetBool(IS_GET_TODAY_QUWEI_REWARD, ISGet, true);
    }
    /// <summary>
    /// Adds to progress only for Total-counted tasks whose target type matches; Max-counted tasks
    /// ignore this call. Both tracks can match the same event, and each then gets the full amount.
    /// Nothing is recorded while the unlock flag is false.
    /// </summary>
    public void AddRenWuJinDu(RenWuTargetType targetType, string addCount)
    {
        if (!_isUnlockDailyTaskWeapon)
        {
            return;
        }
        var toadyQuweiTask = GetTodayQuWeiTask();
        var toadyPingGanTask = GetTodayPingGanTask();
        // The amount arrives as a string and is converted with JieFaLaoZheng before it is added.
        // Example: progress 3 plus a converted 2 stores 5.
        var curCoutNub = addCount.JieFaLaoZheng();
        if (toadyQuweiTask.DailyTaskType == targetType)
        {
            if (toadyQuweiTask.JiShuType == RenWuCollectType.Total)
            {
                SetCurQuWeiJindu(GetCurQuWeiJindu() + curCoutNub);
            }
        }
        if (toadyPingGanTask.DailyTaskType == targetType)
        {
            if (toadyPingGanTask.JiShuType == RenWuCollectType.Total)
            {
                SetCurPingGanJindu(GetCurPingGanJindu()+ curCoutNub);
            }
        }
    }
    /// <summary>
    /// For Max-counted tasks, progress works as a high-water mark that only a larger value
    /// replaces. Example: a stored 7 and a converted 5 leave 7, while a converted 9 stores 9.
    /// Total-counted tasks ignore this call.
    /// </summary>
    public void RefreshMaxRenWuJinDu(RenWuTargetType targetType, string maxCount)
    {
        if (!_isUnlockDailyTaskWeapon)
        {
            return;
        }
        var toadyQuweiTask = GetTodayQuWeiTask();
        var toadyPingGanTask = GetTodayPingGanTask();
        var curCoutNub = maxCount.JieFaLaoZheng();
        if (toadyQuweiTask.DailyTaskType == targetType)
        {
            if (toadyQuweiTask.JiShuType == RenWuCollectType.Max)
            {
                if (curCoutNub>GetCurQuWeiJindu())
                {
                    SetCurQuWeiJindu(curCoutNub);
                }
            }
        }
        if (toadyPingGanTask.DailyTaskType == targetType)
        {
            if (toadyPingGanTask.JiShuType == RenWuCollectType.Max)
            {
                if (curCoutNub>GetCurPingGanJindu())
                {
                    SetCurPingGanJindu(curCoutNub);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first daily-coffee ZuoLuo whose IsOwn value, decoded with JieFaLaoZi, differs
    /// from its UniqueId plus a fixed suffix, in the order the list is built. Returns null when
    /// every entry matches or there are none.
    /// </summary>
    private ZuoLuoData GetCurrentUnlockDailyMissionWeapon()
    {
        var coffeDatas = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDailyCoffeZuoLuoDatas();
        List<ZuoLuoData> zuoLuoDatas = coffeDatas.ToList(x => x.Value);
        for (int i = 0; i < zuoLuoDatas.Count; i++)
        {
            if (zuoLuoDatas[i].IsOwn.JieFaLaoZi().Equals(zuoLuoDatas[i].UniqueId+"_8888"))
            {
                continue;
            }
            else
            {
                return zuoLuoDatas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Per-round updates change no daily-task state here, and the next method behaves the same way.
    /// </summary>
    public void AddRenWuJinDuARound(RenWuTargetType targetType, string addCount)
    {
    }

    public void RefreshMaxRenWuJinDuARound(RenWuTargetType targetType, string maxCount)
    {
    }
}
