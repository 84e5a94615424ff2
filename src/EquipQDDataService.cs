/*
 * Keeps a player's daily sign-in progress in SunnyPlayerPrefs and the time service, under keys
 * taken from GMKeys. The completed-day count and today's sign state are stored as opaque strings.
 * A per-day substitute-reward flag is packed into one integer bitmask, and a first-activation
 * timestamp is kept through the time service. Each reader returns a fallback when its key is
 * absent, and the mask updates read the stored mask before writing it back.
 */
using UnityEngine;

public class EquipQDDataService
{
    /// <summary>
    /// Resolved from the shared factory on every access rather than cached.
    /// </summary>
    private ITimeService TimeService => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();

    private string KeyCompletedSignDays => GMKeys.K_ESD_SDI;

    private string KeyTodaySignState => GMKeys.K_ESD_TIS;

    private string KeySubstituteRewardMask => GMKeys.K_ESD_DRM;

    private string KeyPlayerActivateDate => GMKeys.K_ESD_AT;

    public string GetCompletedSignDayCountEncrypted()
    {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(KeyCompletedSignDays))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetString(KeyCompletedSignDays);
        }

        // With no stored value, this returns JiaFaLao's result for 0 and writes nothing.
        return FaLaoHuHang.JiaFaLao(0);
    }

    public void SetCompletedSignDayCountEncrypted(string encryptedDayCount, bool saveImmediately)
    {
        PreviewLabs.SunnyPlayerPrefs.SetString(KeyCompletedSignDays, encryptedDayCount, saveImmediately);
    }

    public void DeleteCompletedSignDayCount()
    {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(KeyCompletedSignDays, true);
    }

    public string GetTodaySignStateEncrypted()
    {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(KeyTodaySignState))
        {
            return PreviewLabs.SunnyPlayerPrefs.GetString(KeyTodaySignState);
        }

        // The fallback is JiaFaLao's result for 475; nothing is stored on this path.
        return FaLaoHuHang.JiaFaLao(475);
    }

    public void SetTodaySignStateEncrypted(string encryptedState, bool saveImmediately)
    {
        PreviewLabs.SunnyPlayerPrefs.SetString(KeyTodaySignState, encryptedState, saveImmediately);
    }

    public void DeleteTodaySignState()
    {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(KeyTodaySignState, true);
    }

    public bool HasPassedSignCalendarDay()
    {
        // The time service reuses KeyTodaySignState as its key, so the last sign date shares a
        // name with the state string.
        return TimeService.IsAfterLastTime(KeyTodaySignState);
    }

    public void SaveTodaySignDate(bool saveImmediately)
    {
        TimeService.SetLastDateTime(KeyTodaySignState, saveImmediately);
    }

    public void DeleteTodaySignDate()
    {
        TimeService.DeletLastTimeKEY(KeyTodaySignState, true);
    }

    public int GetSubstituteRewardMask()
    {
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(KeySubstituteRewardMask))
        {
            return FaLaoHuHang.JieFaLaoZheng(PreviewLabs.SunnyPlayerPrefs.GetString(KeySubstituteRewardMask));
        }

        return 0;
    }

    public void SetSubstituteRewardMask(int mask, bool saveImmediately)
    {
        PreviewLabs.SunnyPlayerPrefs.SetString(KeySubstituteRewardMask, FaLaoHuHang.JiaFaLao(mask), saveImmediately);
    }

    public void DeleteSubstituteRewardMask()
    {
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(KeySubstituteRewardMask, true);
    }

    public bool WasDayRewardSubstitute(int day)
    {
        if (day < 1)
        {
            return false;
        }

        // Days are 1-based: day 1 tests bit 0 and day 3 tests bit 2 (value 4); C# masks the shift
        // count to five bits, so day 33 tests the same bit as day 1.
        return (GetSubstituteRewardMask() & (1 << (day - 1))) != 0;
    }

    public void MarkDayRewardSubstitute(int day, bool isSubstitute, bool saveImmediately)
    {
        // Read-modify-write: other days' bits survive, and there is no day range check here, so
        // day 0 shifts by -1, which C# treats as 31.
        int mask = GetSubstituteRewardMask();
        int bit = 1 << (day - 1);
        if (isSubstitute)
        {
            mask |= bit;
        }
        else
        {
            mask &= ~bit;
        }

        SetSubstituteRewardMask(mask, saveImmediately);
    }

    public bool HasPlayerActivated()
    {
        // Activation is judged only by whether the time-service key exists.
        return TimeService.isHasLastDateTimeKey(KeyPlayerActivateDate);
    }

    public System.DateTime GetPlayerActivateDate()
    {
        return TimeService.GetLastDateTime(KeyPlayerActivateDate);
    }

    public void TryRecordFirstOpenActivate()
    {
        TimeService.SetLastDateTimeOnlyOnece(KeyPlayerActivateDate, 0);
    }

    public void DeletePlayerActivateDate()
    {
        TimeService.DeletLastTimeKEY(KeyPlayerActivateDate, true);
    }
}
