/*
 * Runs the ranking screen and shows the time left until the weekly rank refresh, redrawing the
 * label every frame. The deadline is read from the server time service on Start, on every
 * OnEnable, and again once the countdown reaches zero. Other code fills the list through the
 * widgets exposed here and plugs in behaviour through stored callbacks, which the click handlers
 * invoke only when one is set. Hiding depends on the active scene name: the hide callback runs
 * first, then notifications go out so the home or game scene can react.
 */
using UnityEngine;
using System;
using BrireRel;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class JinXRankingUIController : ViewBase
{
    [SerializeField] private UIScrollView ScroV;
    [SerializeField] private UIPanel PANLEPAPA;
    [SerializeField] private UILabel Time;
    [SerializeField] private GameObject rankingListGameObject;
    [SerializeField] private UIScrollView rankScrollViewGameObject;
    [SerializeField] private GameObject rankWrapContent;
    [SerializeField] private GameObject GobjNeedNetWorkTips;
    [SerializeField] private GameObject topUserRankInfoDisplay;
    [SerializeField] private GameObject downUserRankInfoDisplay;
    [SerializeField] private UILabel LabDuanwei;
    [SerializeField] private GameObject GobjBtnHome;
    [SerializeField] private GameObject GobjBtnCard;
    [SerializeField] private GameObject gobjRedPoint;//红点

    SpringPanel springPanel;
    System.DateTime weekEnd;
    System.Action onClickHideRankUi;
    System.Action onClickTryGetRank;
    System.Action onClickShowLeaderboardCardPage;

    void Start()
    {
        reInitTime();
    }
    private void OnDestroy()
    {
        // Removes the JinXRankListWrapContent component from the wrap-content object at once when
        // this view is destroyed, rather than at the end of the frame.
        UnityEngine.Object.DestroyImmediate(rankWrapContent.GetComponent<JinXRankListWrapContent>());
    }
    /// <summary>
    /// Only the two named scenes are handled; in any other scene nothing runs, not even the hide
    /// callback. In both cases the callback is invoked before any notification is posted.
    /// </summary>
    public void RankingUIHide()
    {
        UnityEngine.SceneManagement.Scene currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        if (currentScene.name == "SC_Home")
        {
            if (onClickHideRankUi != null)
            {
                onClickHideRankUi();
            }
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_SHOW);
        }
        if (currentScene.name == "SC_Game")

        {
            if (onClickHideRankUi != null)
            {
                onClickHideRankUi();
            }
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_RETURN_TO_HOME_PAGE);
        }
    }
    private void RefreshRankingUIHide()
    {
        UnityEngine.SceneManagement.Scene currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        if (currentScene.name == "SC_Home")
        {
            if (onClickHideRankUi != null)
            {
                onClickHideRankUi();
            }
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_SHOW);
        }
        if (currentScene.name == "SC_Game")

        {
            if (onClickHideRankUi != null)
            {
                onClickHideRankUi();
            }
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_RETURN_TO_HOME_PAGE);
        }
    }
    public void SetOnClickRankUiHide(System.Action callBack)
    {
        onClickHideRankUi = callBack;
    }
    /// <summary>
    /// If the server time service throws, the exception is logged and the deadline becomes seven
    /// days after the UnbiasedTime clock's now, so the countdown still has a target.
    /// </summary>
    void reInitTime()
    {
        try
        {
            weekEnd = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetRefreshRankTime();

        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log("ex====" + ex);
            weekEnd = UnbiasedTime.Instance.Now().AddDays(7);
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Start runs only once per component, so this refreshes the deadline each time the view is
        // shown again.
        reInitTime();
    }
    public void ResetPos()
    {
        ScroV.ResetPosition();
    }

    Vector3 UpposUppos;
    Vector3 Downpos;

    void Update()
    {
        DisplayTimeLeft();
    }
    void DisplayTimeLeft()
    {
        // Time left is the deadline minus the current server time, and the value from
        // FaLaoHuHang.JieFaLaoChang is used as a tick count. The label uses the coarsest unit that
        // is positive: 3 days 5 hours shows 3 with the localized DAYS label, exactly 1 day uses
        // DAY, 2h15m shows 2H15M, and 40s shows 40S. When the Arabic flag is set, the day label
        // comes before the number.
        System.TimeSpan deltaTimeSpan = weekEnd.Subtract(new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime())));
        if (deltaTimeSpan.Days > 0)
        {
            if (deltaTimeSpan.Days > 1)
            {
                string dayConfig2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DAYS");
                Time.text = GameLanguageIP.isAR ? dayConfig2 + " " + deltaTimeSpan.Days.ToString() : deltaTimeSpan.Days.ToString() + " " + dayConfig2;

            }
            else
            {
                string dayConfig1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DAY");
                Time.text = GameLanguageIP.isAR ? dayConfig1 + " " + deltaTimeSpan.Days.ToString() : deltaTimeSpan.Days.ToString() + " " + dayConfig1;

            }
        }
        else if (deltaTimeSpan.Days == 0)
        {
            if (deltaTimeSpan.Hours > 0)
            {
                Time.text = deltaTimeSpan.Hours.ToString() + "H" + deltaTimeSpan.Minutes.ToString() + "M";

            }
            else if (deltaTimeSpan.Minutes > 0)
            {
                Time.text = deltaTimeSpan.Minutes.ToString() + "M" + deltaTimeSpan.Seconds.ToString() + "S";

            }
            else if (deltaTimeSpan.Seconds > 0)
            {
                Time.text = (deltaTimeSpan.Seconds).ToString() + "S";
            }
            else
            {

                // Reached when the deadline is now or has passed by less than a day, because every
                // component is then zero or negative. The label shows 0S and server time is
                // requested on every frame until SetWeekEndTime moves the deadline. Once the span
                // is a full day or more negative, no branch matches and the label keeps its last
                // text.
                Time.text = "0S";
                JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetServerNowTime(SetWeekEndTime);
            }

        }
        
    }


	private void SetWeekEndTime(bool _isSuccess)
    {
        // On failure the old deadline stays, so the next frame asks for the server time again.
        if(_isSuccess)
        weekEnd = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetRefreshRankTime();

    }

    /// <summary>
    /// Gives the week of the month for day, taking the first day's weekday with Sunday as 7. For a
    /// month starting on a Wednesday (3) and day 10, WeekStart 1 gives (10+3-2)/7+1 = 2 and
    /// WeekStart 2 gives (10+3-1)/7 = 1. Any other WeekStart returns 0.
    /// </summary>
    int WeekOfMonth(System.DateTime day, int WeekStart)
    {
        System.DateTime FirstMonthDay = System.Convert.ToDateTime(day.Date.Year.ToString() + "-" + day.Date.Month.ToString() + "-1", JinxServerTimeServiceImpl.cultureInfo);
        int DayOfWeek = (int)(FirstMonthDay.Date.DayOfWeek); //得到这个月的天数1号是从星期几开始
        if (DayOfWeek == 0) DayOfWeek = 7;

        if (WeekStart == 1)
        {
            return (day.Date.Day + DayOfWeek - 2) / 7 + 1;
        }
        else if (WeekStart == 2)
        {
            return (day.Date.Day + DayOfWeek - 1) / 7;
        }
        else
        {
            return 0;
        }

    }
    private void JumpToChangeName()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowNewGiveName(JinxServiceFactory.SharedJinxServiceFactory().GetJinxSignInService().CanSigUp());
    }

    private void RefreshRankList()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_GET_RANK_LIST);
    }
    public void ShowRankingListGameObject(bool show)
    {
        rankingListGameObject.SetActiveEx(show);
    }

    public GameObject GetRankScrollViewGameObject()
    {
        return rankScrollViewGameObject.gameObject;
    }
    public void EnableSpringPanel(bool enable)
    {
        // The SpringPanel is looked up on the first call and cached, so it must exist on the rank
        // scroll view by then.
        if (springPanel == null)
        {
            springPanel = rankScrollViewGameObject.GetComponent<SpringPanel>();
        }
        springPanel.SetEnabledEx(enable);
    }
    public GameObject GetRankWrapContent()
    {
        return rankWrapContent.gameObject;
    }
    public void ShowGobjNeedNetWorkTips(bool show)
    {
        GobjNeedNetWorkTips.SetActiveEx(show);
    }
    public GameObject GetTopUserRankInfoDisplay()
    {
        return topUserRankInfoDisplay;
    }
    public GameObject GetDownUserRankInfoDisplay()
    {
        return downUserRankInfoDisplay;
    }
    public void SetLabDuanwei(string text)
    {
        LabDuanwei.SetTextEx(text);

    }

    public void ShowBthHome(bool isShow)
    {
        GobjBtnHome.SetActiveEx(isShow);
    }

    public void ShowBtnCard(bool isShow)
    {
    }

    /// <summary>
    /// 重新获取排行榜数据
    /// </summary>
    public void SetTryGetRankBthFun(System.Action getRankFun)
    {
        // Each call replaces the stored callback rather than adding to it. The same single-slot
        // rule holds for the leaderboard card page callback.
        onClickTryGetRank = getRankFun;
    }
    void ClickTryGetRankAgain()
    {
        // If no callback has been registered, the click does nothing.
        if (onClickTryGetRank != null)
            onClickTryGetRank();
    }

    public void SetClickShowLeaderboardCardPageCallback(System.Action callback)
    {
        onClickShowLeaderboardCardPage = callback;
    }
    void ClickShowLeaderboardCardPage()
    {
        if (onClickShowLeaderboardCardPage != null)
            onClickShowLeaderboardCardPage();
    }

    public void ShowGobjRedPoint(bool show)
    {
        gobjRedPoint.SetActive(show);
    }
}
