/*
 * Stores the daily task list as one string in SunnyPlayerPrefs. It uses the time service to stamp
 * and test the same key for day rollover, so a read after a rollover wipes the stored list.
 */
using PreviewLabs;
using UnityEngine;

public class LeiLiDailyRenWuCunDataService : BrireRel.SingleTon<LeiLiDailyRenWuCunDataService>
{
    private string Key_DailyRenWuList = GMKeys.K_LL_RL;

    private ITimeService timeService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }

    public override void OnInitService()
    {

    }

    public string GetDailyRenWuList()
    {
        // A read after a rollover restamps the time and blanks the stored string before returning
        // empty, so the caller sees no saved list and draws a new set.
        if (timeService.IsAfterLastTime(Key_DailyRenWuList))
        {
            timeService.SetLastDateTime(Key_DailyRenWuList);
            SunnyPlayerPrefs.SetString(Key_DailyRenWuList, "");
            return "";
        }
        else
        {
            if (SunnyPlayerPrefs.HasKey(Key_DailyRenWuList))
            {
                return SunnyPlayerPrefs.GetString(Key_DailyRenWuList);
            }
            else
            {
                return "";
            }

        }

    }

    public void SetDailyRenWuList(string list)
    {
        SunnyPlayerPrefs.SetString(Key_DailyRenWuList, list);
    }

    public bool GetDailyRenWuIsAfterLastTime()
    {
        return timeService.IsAfterLastTime(Key_DailyRenWuList);
    }

    public void SetDailyRenWuLastDateTime()
    {
        timeService.SetLastDateTime(Key_DailyRenWuList);
    }

    public void DeleteDailyRenWuList()
    {
        SunnyPlayerPrefs.DeleteKey(Key_DailyRenWuList);
        // Removes both the stored list and its time stamp under the same key.
        timeService.DeletLastTimeKEY(Key_DailyRenWuList);
    }
}
