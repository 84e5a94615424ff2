/*
 * Stores the player's state for the QianDao event: an activation time kept through the time
 * service, plus per-config flags and counters in SunnyPlayerPrefs. Counters read as 0 until their
 * key exists, and each Add method writes back one more than the current read. AllQianDaoIsDone
 * combines every config's flag with the ad-window close count.
 */
using BrireRel;

public class FreeQianDaoDataService
{
    /// <summary>
    /// Looked up from the factory on every access instead of being held in a field.
    /// </summary>
    private ITimeService mTimeService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }

    private string Key_ActivationDay = GMKeys.K_FQD_AD;

    public bool GetEventIsActivation()
    {
        return mTimeService.isHasLastDateTimeKey(Key_ActivationDay);
    }
    
    public void SetEventIsActivation()
    {
        mTimeService.SetLastDateTimeOnlyOnece(Key_ActivationDay, 0);
    }
    
    public int GetTodayIndex()
    {
        // Adds 1 to the day distance from the activation key, so a distance of 0 gives index 1 and
        // a distance of 2 gives 3.
        return mTimeService.DistanceDayLastTime(Key_ActivationDay) + 1;
    }

    private string Key_DayIsYiQianDao = GMKeys.K_FQD_IG;

    public bool GetDayIsYiQianDao(int ConfigID)
    {
        // The key is the prefix with the config id appended, so id 3 and id 30 get different keys;
        // a missing key reads as false.
        string keyStr = Key_DayIsYiQianDao + ConfigID.ToString();
        return PreviewLabs.SunnyPlayerPrefs.HasKey(keyStr) && PreviewLabs.SunnyPlayerPrefs.GetBool(keyStr);
    }
    
    public void SetDayIsYiQianDao(int ConfigID, bool yiQianDao)
    {
        PreviewLabs.SunnyPlayerPrefs.SetBool(Key_DayIsYiQianDao + ConfigID.ToString(), yiQianDao, true);
    }

    private string Key_EnterEventTimes = GMKeys.K_FQD_ET;

    public int GetClosePageTimes()
    {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_EnterEventTimes))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(Key_EnterEventTimes);
        }

        return 0;
        
    }
    
    public void AddClosePageTimes()
    {
        // Read-modify-write: a missing key counts as 0, so the first call stores 1.
        PreviewLabs.SunnyPlayerPrefs.SetInt(Key_EnterEventTimes, GetClosePageTimes() + 1, true);
    }

    private string Key_ClickPiPiTimes = GMKeys.K_FQD_CPT;

    public int GetClickPiPiTimes()
    {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_ClickPiPiTimes))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(Key_ClickPiPiTimes);
        }

        return 0;
    }
    
    public void AddClickPiPiTimes()
    {
        PreviewLabs.SunnyPlayerPrefs.SetInt(Key_ClickPiPiTimes, GetClickPiPiTimes() + 1, true);
    }

    private string Key_CloseAdWindowTimes = GMKeys.K_FQD_CAW;

    public const int MaxCloseAdWindowTimes = 2;

    public int GetCloseAdWindowTimes()
    {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(Key_CloseAdWindowTimes))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetInt(Key_CloseAdWindowTimes);
        }

        return 0;
    }
    
    public void SetCloseAdWindowTimes(int times)
    {
        PreviewLabs.SunnyPlayerPrefs.SetInt(Key_CloseAdWindowTimes, times, true);
    }
    
    public bool AllQianDaoIsDone
    {
        get
        {
            var configs = FreeQianDaoEventConfigService.ShareSingleTon.GetQianDaoConfigs();

            // Returns false at the first config not flagged; with no configs, only the close-count
            // check below decides.
            for (int i = 0, count = configs.Count; i < count; i++)
            {
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetDayIsYiQianDao(configs[i].ConfigId))
                {
                    return false;
                }
            }

            // Needs at least 2 closes: a stored 1 gives false, and 2 or more gives true.
            if (GetCloseAdWindowTimes() < MaxCloseAdWindowTimes)
            {
                return false;
            }
            
            return true;
        }
    }
}
