/*
 * Drives one row of a daily task list whose caller supplies the task, reward count, label text,
 * slider value and a reward callback through the public setters. Whether the task is finished is
 * computed on demand by comparing the daily task service's progress for the task's kind
 * (DailyTaskShuxing 0 or any other value) with TargetCount. A successful claim marks that kind's
 * reward as taken, refreshes that kind's task, adds to the user's completed count, swaps the
 * buttons, invokes the callback and logs analytics events. SetTodayDailyTask must be called before
 * RefreshCanGetRedpoint or a claim, since both read the stored task.
 */
using UnityEngine;
using System;
using BrireRel;

public class DailyMissionItemBar : MonoBehaviour
{
    #region Inspector

    [SerializeField]
    private UILabel CurMissionGetCoffeeCount;
    [SerializeField]
    private UILabel LabMissionContent;
    [SerializeField]
    private UILabel LabJinDuSlider;
    [SerializeField]
    private UISlider JinDuSlider;
    [SerializeField] GameObject GetBtn;
    [SerializeField] GameObject GotBtn;
    [SerializeField] GameObject CanGetRedpoint;

    #endregion

    #region Property
    /// <summary>
    /// Receives MissionCanGetCoffeeCount after a successful claim; it may stay null, which
    /// GetCoffeeSuccCallBack checks before calling.
    /// </summary>
    Action<int> GetCoffeeCallBack;
    JinxDailyTask CurNeedSetDailyTask;
    /// <summary>
    /// Stored by SetGanGetCoffeeCount so the claim reports the same count that was shown on the
    /// label.
    /// </summary>
    int MissionCanGetCoffeeCount;

    /// <summary>
    /// Fetched from the service factory on every access instead of being held in a field.
    /// </summary>
    private JinxDailyTaskServiceImpl CurDailyTaSev
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxDailyTaskService();
        }
    }
    #endregion

    #region DeInit
    public void SetGetCoffeeCallBack(Action<int> CallBack)
    {
        GetCoffeeCallBack = CallBack;
    }
    public void SetTodayDailyTask(JinxDailyTask _CurNeedSetDailyTask)
    {
        CurNeedSetDailyTask = _CurNeedSetDailyTask;
    }
    public void SetJinduSlider(float value)
    {
        JinDuSlider.SetValueEx(value);
    }
    public void SetJinDuLab(string JinDu)
    {
        LabJinDuSlider.SetTextEx(JinDu);
    }
    public void SetLabMissionContent(string MissionType, int MissionCost)
    { 
        // The localized text for MissionType is used as the format string with MissionCost as
        // argument 0, so a template such as "Play {0} rounds" with cost 5 reads "Play 5 rounds".
        var Content = String.Format(JinxServerTimeServiceImpl.cultureInfo, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(MissionType), MissionCost);
        LabMissionContent.SetTextEx(Content);
    }
    public void SetGanGetCoffeeCount(int Count)
    {
        MissionCanGetCoffeeCount = Count;
        CurMissionGetCoffeeCount.SetTextEx(Count);
    }
    /// <summary>
    /// Progress equal to the target counts as finished, e.g. 10 of 10 is true while 9 of 10 is
    /// false.
    /// </summary>
    bool CurMissionIsFinish
    {
        get
        {
            //平干
            if (CurNeedSetDailyTask.DailyTaskShuxing == 0)
            {
                return CurDailyTaSev.GetCurPingGanJindu() >= CurNeedSetDailyTask.TargetCount;
            }
            else//趣味
            {
                return CurDailyTaSev.GetCurQuWeiJindu() >= CurNeedSetDailyTask.TargetCount;
            }

        }
    }
    public void RefreshCanGetRedpoint()
    {
        CanGetRedpoint.SetActive(CurMissionIsFinish);
    }
    void GetCoffee()
    {
        // Finish state is checked again at claim time, so a stale active button only shows the
        // not-complete popup.
        if (CurMissionIsFinish)
        {
            // Only the reward flag and task of the task's own kind are changed; the other kind is
            // left as is.
            if (CurNeedSetDailyTask.DailyTaskShuxing == 0)
            {
                CurDailyTaSev.SetISGetToadyPingGanReward(true);
                CurDailyTaSev.RefreshTodayPingGanDailyTask();
            }
            else
            {
                CurDailyTaSev.SetISGetToadyQuWeiReward(true);
                CurDailyTaSev.RefreshTodayQuWeiDailyTask();
            }

            JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().AddUserCompleteDailyMissionCount();

            GetCoffeeSuccCallBack(MissionCanGetCoffeeCount);

            FlurryStatisticsGame.DailyMission_Complete_Detail(CurNeedSetDailyTask.DailyTaskType.ToString(), CurNeedSetDailyTask.TargetCount);
            FlurryStatisticsGame.Guide_FirstTimeCompleteDailyTask(CurNeedSetDailyTask.TaskLevel, CurNeedSetDailyTask.DailyTaskShuxing);
        }
        else
        {
            //""DailyCoffee_Tips_MissionNotComplete"":"任务尚未完成"
            var tips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DailyCoffee_Tips_MissionNotComplete");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tips);
        }
    }


    /// <summary>
    /// Exactly one of the two buttons is active after each call.
    /// </summary>
    public void RefreshButton(bool IsGotCoffee)
    {
        GetBtn.SetActive(!IsGotCoffee);
        GotBtn.SetActive(IsGotCoffee);
    }
    void GetCoffeeSuccCallBack(int missionCanGetCoffeeCount)
    {
        RefreshButton(true);
        if (GetCoffeeCallBack != null)
        {
            GetCoffeeCallBack(missionCanGetCoffeeCount);
        }
    }
    #endregion
}
