/*
 * Keeps four string values in SunnyPlayerPrefs: a completion value for each uniqueID, the current
 * experience, a weekly reward date and the current reward index. Each getter checks HasKey first
 * and returns a fixed default when the key is absent. Most defaults are built with JiaFaLao, so
 * callers get them in the same string form as the stored values. Setting a completion value also
 * reports a level change through FlurryStatisticsGame.
 */
using PreviewLabs;

public class LeiLiHuiZhangInfoCunDataService
{
    /// <summary>
    /// This is a prefix. Completion keys append the uniqueID's decimal text, so each ID gets its
    /// own entry; uniqueID 12 gives this prefix followed by "12".
    /// </summary>
    string Key_CurExp = GMKeys.K_LL_CE;
    string Key_IsDone = GMKeys.K_LL_ID;
    string Key_GetWeekRewardDate = GMKeys.K_LL_WR;
    string Key_CurGetRewardXuHao = GMKeys.K_CHL_GRX;

    /// <summary>
    /// 获取当前Uniquq当前关卡进度
    /// </summary>
    /// <param name="uniqueID"></param>
    public string GetHuiZhangIsDone(int uniqueID)
    {
        string key = Key_IsDone + uniqueID.ToString();
        // A missing entry yields 0 passed through JiaFaLao, not an empty string.
        if(!SunnyPlayerPrefs.HasKey(key))
            return 0.JiaFaLao();
        return SunnyPlayerPrefs.GetString(key);
    }

    /// <summary>
    /// 设置当前Uniquq成功通关徽章
    /// </summary>
    public void SetHuiZhangIsDone(int uniqueID, string isDone, int Level, string className,string FunName, bool isFresh = false)
    {
        SunnyPlayerPrefs.SetString(Key_IsDone + uniqueID.ToString(), isDone, isFresh);
        // This reads back the value just written, so it must stay after SetString. The value goes
        // through FaLaoHuHang.JieFaLaoZi, then the literal text "_4567" and "{uniqueID}_" is
        // removed, and the rest is parsed. The parsed number and the caller's Level go to
        // LeiLi_LevelUp.
        int level = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(GetHuiZhangIsDone(uniqueID)).Replace("_4567", "").Replace($"{uniqueID}_", ""));
        FlurryStatisticsGame.LeiLi_LevelUp(className, FunName, level, Level);
    }
    
    /// <summary>
    /// 清楚当前Uniquq关卡进度
    /// </summary>
    /// <param name="uniqueID"></param>
    public void DeleteHuiZhangIsDone(int uniqueID)
    {
        SunnyPlayerPrefs.DeleteKey(Key_IsDone + uniqueID.ToString(),true);
    }
    
    /// <summary>
    /// 获取当前经验
    /// </summary>
    public string GetCurExp()
    {
        if (!SunnyPlayerPrefs.HasKey(Key_CurExp))
            return 0.JiaFaLao();
        return SunnyPlayerPrefs.GetString(Key_CurExp);
    }

    /// <summary>
    /// 设置当前经验
    /// </summary>
    public void SetCurExp(string exp, bool refresh)
    {
        // The caller chooses refresh here, while the other setters after this one always pass
        // true.
        SunnyPlayerPrefs.SetString(Key_CurExp, exp, refresh);
    }

    /// <summary>
    /// 清楚当前经验
    /// </summary>
    public void DeleteCurExp()
    {
        SunnyPlayerPrefs.DeleteKey(Key_CurExp,true);
    }


    /// <summary>
    /// 获取周奖励日期
    /// </summary>
    public string GetWeekRewardDate()
    {
        if (!SunnyPlayerPrefs.HasKey(Key_GetWeekRewardDate))
        {
            // Unlike the other getters, the default here is an empty string.
            return "";
        }
        return SunnyPlayerPrefs.GetString(Key_GetWeekRewardDate);
    }

    /// <summary>
    /// 设置周奖励日期
    /// </summary>
    /// <param name="TM"></param>
    public void SetGetWeekRewardDate(string TM)
    {
        SunnyPlayerPrefs.SetString(Key_GetWeekRewardDate, TM, true);
    }

    /// <summary>
    /// 清楚周奖励日期
    /// </summary>
    public void DeleteGetWeekRewardDate()
    {
        SunnyPlayerPrefs.DeleteKey(Key_GetWeekRewardDate, true);
    }

    /// <summary>
    /// 设置当前领取奖励的ID
    /// </summary>
    public void SetCurGetRewardXuHaoID(string XuHaoMi)
    {
        SunnyPlayerPrefs.SetString(Key_CurGetRewardXuHao,XuHaoMi,true);
    }

    /// <summary>
    /// 获取当前领取奖励的ID
    /// </summary>
    /// <returns></returns>
    public string GetCurGotRewardID()
    {
        if (!SunnyPlayerPrefs.HasKey(Key_CurGetRewardXuHao))
        {
            // The default here is -1 passed through JiaFaLao, not 0 as in the other getters.
            return (-1).JiaFaLao();
        }
        return SunnyPlayerPrefs.GetString(Key_CurGetRewardXuHao);
    } 

    public void DeleteCurGotRewardID()
    {
        SunnyPlayerPrefs.DeleteKey(Key_CurGetRewardXuHao, true);
    }


}
