/*
 * Runs an event list page with two NGUI lists that slide in and out with DOTween when the user
 * switches tabs: the today list holds open and pre-open events, and the yesterday list holds
 * closed events. HomeToEventListPage opens the page. Once per period tracked by the time service
 * it resets the daily join and ad counters, then either requests a fresh event list behind a
 * loading page or rebuilds from locally stored events. CheckEventList chooses between a
 * no-connection state, an empty state and filling both lists through RefreshEventList, after which
 * ShowTime starts a once-per-second countdown. Tapping a panel goes through EnterEventDetailPage,
 * which checks the player's progress before posting a notification that opens the detail page.
 * M_IsShowToday, isClosed, startTime and endTime are shared by the tab switch, the countdown and
 * the reset path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Introspective;
using System.Linq;
public class JinxEventListPageController : MonoBehaviour
{
    /// <summary>
    /// Selected and unselected visuals for the two tabs. Only ShowOrHideTodayYestdayButton toggles
    /// them.
    /// </summary>
    [SerializeField] private GameObject TodayButtonChose;
    [SerializeField] private GameObject TodayButtonUnChose;
    [SerializeField] private GameObject YestButtonChose;
    [SerializeField] private GameObject YestButtonUnChose;
    /// <summary>
    /// Scroll view that ZhuaYiXiaFangFa resets before every tab slide.
    /// </summary>
    [SerializeField] private UIScrollView ZhuaYiXia;

    /// <summary>
    /// Key under which the time service stamps the last daily reset. IsAfterLastTime on it gates
    /// the join-count reset in both HomeToEventListPage and RefreshEventListPage.
    /// </summary>
    public static string KEY_EVENT_JOIN_COUNT_JUGDE
    {
        get { return GMKeys.K_EVT_T_J; }
    }
    /// <summary>
    /// Key under which the time service stamps the last forced list download. Once it expires,
    /// HomeToEventListPage takes the download branch even when local events exist.
    /// </summary>
    public static string KEY_EVENTLIST_DOWNTIME_JUGDE
    {
        get { return GMKeys.K_EVT_T_DOWN; }
    }
    /// <summary>
    /// The service is looked up from the factory on every access rather than cached.
    /// </summary>
    private ITimeService gmTime
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    /// <summary>
    /// First child of this object, cached in Start. Its activeSelf acts as the "page is open" flag
    /// for DownloadEventInfoListComplete and CheckEventList, so Start must run before either of
    /// them.
    /// </summary>
    private GameObject container;
    public GameObject EventListParent;
    public GameObject eventListObj;
    public GameObject YestDayEventListObj;
    public GameObject YestDayButton;
    public GameObject ToDayButton;
    public GameObject EndTime;
    public GameObject NoConnectFunction;
    public GameObject Line;
    public GameObject Tumb;
    public UILabel NoConnectTips;
    /// <summary>
    /// Event list that RefreshEventListPage reassigns and CheckEventList fills lazily. The reset
    /// path does not clear it, so a later CheckEventList reuses the previous contents.
    /// </summary>
    private List<JinxEventInfo> eventInfoList;
    /// <summary>
    /// Stop flag for the RefreshDataTime loop. Reset and close set it to true, and so does the loop
    /// itself once 180 seconds or less remain. Each run of the coroutine sets it back to false on
    /// entry.
    /// </summary>
    private bool isClosed = false;
    /// <summary>
    /// Start and end of the event chosen in ShowTime. The countdown reads them on every tick.
    /// </summary>
    private DateTime startTime;
    private DateTime endTime;
    public GameObject loadingPage;

    /// <summary>
    /// Off-screen x positions for the hidden list. The visible position for either list is the
    /// hard-coded -8.
    /// </summary>
    private float YestDayhideListPosX = 800;
    private float ToDayhideListPosX = -800;

    /// <summary>
    /// Which tab is current. ShowTime, the countdown loop condition and
    /// ShowOrHideTodayYestdayButton all read it, so it must be set before they run.
    /// </summary>
    private bool M_IsShowToday = true;
    private int EventListCanShowPanelCount = 4;

    /// <summary>
    /// Slider Line and Tumb colours for each tab. SetSliderColor applies them instantly, and
    /// MoveList tweens between them.
    /// </summary>
    private Color32 LineColorToday = new Color32(101, 120, 188, 255);
    private Color32 TumbColorToday = new Color32(116, 143, 241, 255);
    private Color32 LineColorYesay = new Color32(210, 71, 71, 255);
    private Color32 TumbColorYesay = new Color32(210, 79, 112, 255);

    /// <summary>
    /// Start raises the panel count to 5 or 6 on certain resolution types. It then fetches the
    /// event service and registers for three notifications. Finally it puts the page into its
    /// default today layout: today list at -8, yesterday list off to the right, tabs, loading page
    /// and timer hidden.
    /// </summary>
    void Start()
    {
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun || GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX)
        {
            EventListCanShowPanelCount = 5;
        }
        else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1 || GameGate.sharedInstance.GetResolutionType == ResolutionType.SBSamsun)
        {
            EventListCanShowPanelCount = 6;
        }

        // This has to be assigned before any notification handler runs, because every handler goes
        // through _jinxEventService.
        _jinxEventService = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HOME_TO_EVENT_LIST_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.DOWNLOAD_EVENT_INFO_LIST_COMPLETE_KEY);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.EVENT_PAGE_CLOSE_ALL);
        // GetChild(0) requires this object to have at least one child.
        container = transform.GetChild(0).gameObject;
        eventListObj.transform.localPosition = new Vector3(-8, eventListObj.transform.localPosition.y, eventListObj.transform.localPosition.z);
        timeinfo.transform.gameObject.SetActive(false);
        YestDayEventListObj.transform.localPosition = new Vector3(YestDayhideListPosX, YestDayEventListObj.transform.localPosition.y, YestDayEventListObj.transform.localPosition.z);

        YestDayButton.SetActive(false);
        ToDayButton.SetActive(false);
        loadingPage.SetActive(false);
        InitTodayYestdayButton();
        SetSliderColor();
    }

    /// <summary>
    /// Snaps the slider to the today colours without a tween. It is used at start-up and on reset
    /// so the page always reopens on the today tab.
    /// </summary>
    private void SetSliderColor()
    {
        Line.GetComponent<UISprite>().color = LineColorToday;
        Tumb.GetComponent<UISprite>().color = TumbColorToday;
    }

    /// <summary>
    /// Resets the page like CloseEventListPage, but it does not restore the back button or post
    /// CLOSE_EVENT_FOOTER_PAGE.
    /// </summary>
    public void EventPageCloseAll()
    {
        LoadingPageHide();
        RestEventlistPage();
    }

    private void LoadingPageShow()
    {
        loadingPage.SetActive(true);
    }
    private void LoadingPageHide()
    {
        loadingPage.SetActive(false);
    }

    ElmeTiaXiaoBaiModule guideModule = ElmeTiaXiaoBaiModule.EventMode;

    /// <summary>
    /// Entry point for opening the page. It hides the player model, shows the footer, hides the
    /// list and error widgets, and then decides between downloading the list and drawing the list
    /// already stored.
    /// </summary>
    private void HomeToEventListPage()
    {
        // While the page is open, the back button routes to CloseEventListPage. CloseEventListPage
        // hands the button back with SetAndBackBthQuitGame.
        AlneNorADManager.SetonClickAndBackBth(CloseEventListPage);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_EVENT_FOOTER_PAGE);
        // The today list stays hidden until CheckEventList reactivates it, which happens only when
        // events exist.
        eventListObj.SetActive(false);
        container.SetActive(true);
        NoConnectTips.gameObject.SetActive(false);
        NoConnectFunction.gameObject.SetActive(false);

        // IsAfterLastTime followed by SetLastDateTime makes this block run at most once per
        // period. It refills the ad-watch count and the join count.
        if (gmTime.IsAfterLastTime(KEY_EVENT_JOIN_COUNT_JUGDE))
        {
            gmTime.SetLastDateTime(KEY_EVENT_JOIN_COUNT_JUGDE);
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetEventWatchADCount(JinxUserInfoServiceImpl.eventWatchADMaxTimesAday);
            RestEventJoinCount();
        }
        bool isdown = gmTime.IsAfterLastTime(KEY_EVENTLIST_DOWNTIME_JUGDE);
        // && binds tighter than ||. A download is requested when no download is running and the
        // last one did not succeed, when no local events are stored, or when the download key has
        // expired. Example: a download that already succeeded, local events present and an
        // unexpired key all lead to RefreshEventListPage instead.
        if ((!_jinxEventService.GetDownLoadingEventListStatus() && !_jinxEventService.GetDownLoadingEventListSuccessStatus() || _jinxEventService.LoadLocalAllEvents() == null) || isdown)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // The server time is fetched first, and the list is requested only if that
                // succeeds. The loading page stays up until DownloadEventInfoListComplete or a
                // close path hides it. A failure falls back to CheckEventList, which shows the
                // no-connection state.
                JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetServerNowTime((isSuccess) =>
                {
                    if (isSuccess)
                    {
                        LoadingPageShow();
                        _jinxEventService.GetAllEventList();
                    }
                    else
                    {
                        CheckEventList();
                    }
                });

            }
            else
            {
                CheckEventList();
            }
            // The key is stamped immediately, even when offline and before the callback returns.
            // Within the same period, this branch is then taken again only through the status or
            // local-events conditions.
            gmTime.SetLastDateTime(KEY_EVENTLIST_DOWNTIME_JUGDE);
        }
        else
        {
            RefreshEventListPage();
        }
    }

    /// <summary>
    /// Same request as the download branch of HomeToEventListPage, but without fetching the server
    /// time first.
    /// </summary>
    private void CheckAllEventList()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            LoadingPageShow();
            _jinxEventService.GetAllEventList();
        }
        else
        {
            CheckEventList();
        }
    }

    /// <summary>
    /// Besides resetting the page, this restores the back button and tells the footer to close.
    /// </summary>
    private void CloseEventListPage()
    {
        LoadingPageHide();
        AlneNorADManager.SetAndBackBthQuitGame();
        RestEventlistPage();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_EVENT_FOOTER_PAGE);
    }

    /// <summary>
    /// Hides every panel, ends the countdown loop through isClosed, switches the tabs back to
    /// today, hides the timer, moves both lists to their default x positions, hides the container
    /// and restores the today slider colours.
    /// </summary>
    private void RestEventlistPage()
    {
        Closelist();
        isClosed = true;
        StopCoroutine("RefreshDataTime");
        YestDayButton.SetActive(false);
        ToDayButton.SetActive(false);
        M_IsShowToday = true;
        // Passing true for today and false for yesterday leaves the today tab drawn as selected
        // with its collider off, and the yesterday tab tappable.
        ShowOrHideTodayYestdayButton(ToDayButton, M_IsShowToday);
        ShowOrHideTodayYestdayButton(YestDayButton, !M_IsShowToday);
        EndTime.SetActive(false);
        timeinfo.transform.gameObject.SetActive(false);
        YestDayEventListObj.transform.localPosition = new Vector3(YestDayhideListPosX, YestDayEventListObj.transform.localPosition.y, YestDayEventListObj.transform.localPosition.z);
        eventListObj.transform.localPosition = new Vector3(-8, eventListObj.transform.localPosition.y, eventListObj.transform.localPosition.z);
        container.SetActive(false);
        SetSliderColor();
    }

    /// <summary>
    /// Panels are only deactivated, not destroyed. RefreshEventList reuses them as the first
    /// children of each list.
    /// </summary>
    private void Closelist()
    {
        for (int i = 0; i < eventListObj.transform.childCount; i++)
        {
            eventListObj.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < YestDayEventListObj.transform.childCount; i++)
        {
            YestDayEventListObj.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A download that finishes after the page has closed is ignored. The next open then reads the
    /// stored events.
    /// </summary>
    private void DownloadEventInfoListComplete()
    {
        if (container.activeSelf)
        {
            LoadingPageHide();
            RefreshEventListPage();
        }
    }

    /// <summary>
    /// Draws the page from stored events. If the daily key has expired in the meantime, it resets
    /// the join count and requests a new download instead, returning before the stale list is
    /// drawn. The ad count is not reset on this path.
    /// </summary>
    private void RefreshEventListPage()
    {
        if (gmTime.IsAfterLastTime(KEY_EVENT_JOIN_COUNT_JUGDE))
        {
            gmTime.SetLastDateTime(KEY_EVENT_JOIN_COUNT_JUGDE);
            RestEventJoinCount();
            LoadingPageShow();
            _jinxEventService.GetAllEventList();
            return;
        }

        // While the new guide for this module is unfinished, the guide resumes at its saved step,
        // clamped to at least 1. Otherwise the footer is asked to check rank prizes.
        if (JinxServiceFactory.isOldGuide == false && ElmeTiaNeiHan.GetXiaoBaiAllWan(guideModule) == false)
        {
            int stepIndex = ElmeTiaNeiHan.GetXiaoBaiSte(guideModule);
            if (stepIndex < 1)
            {
                stepIndex = 1;
            }
            ShowBlaBlaBlaGuideWindow(stepIndex);
        }
        else
        {
            JinxEventFooterPageController.jinxEventFooterPageControllerInstance.CheckEventRankPrizeWithDelegate(null);
        }

        eventInfoList = _jinxEventService.LoadLocalAllEvents();
        CheckEventList();

    }

    /// <summary>
    /// Chains the guide steps: finishing step 1 opens step 2, and finishing step 2 highlights the
    /// first today panel whose event id string starts with "1".
    /// </summary>
    private void GuideOnFinishCallBack(int step)
    {
        switch (step)
        {
            case 1:
                ShowBlaBlaBlaGuideWindow(2);
                break;
            case 2:
                ShowGreanEventGuidePiont();
                break;
        }

        void ShowGreanEventGuidePiont()
        {
            JinxEventPanelController TargetJinxEventPanelController = null;
            for (int i = 0, n = eventListObj.transform.childCount; i < n; i++)
            {
                TargetJinxEventPanelController = eventListObj.transform.GetChild(i).GetComponent<JinxEventPanelController>();
                // Substring(0, 1) requires EventInfoid to be non-empty.
                if (TargetJinxEventPanelController.EventInfoid.Substring(0, 1).Equals("1"))
                {
                    TargetJinxEventPanelController.ShowEventPanelGuide();
                    break;
                }
            }
        }
    }

    private JinxEventService _jinxEventService;

    public GameObject timeinfo;

    /// <summary>
    /// Does nothing unless the page is open. If the device is offline or the last download did not
    /// succeed, it shows the no-connection state and a popup. If the list is empty, it shows the
    /// tips label. Otherwise it fills both lists and starts the timer.
    /// </summary>
    private void CheckEventList()
    {
        
        if (container.activeSelf)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable || _jinxEventService.GetDownLoadingEventListSuccessStatus() == false)
            {
                EndTime.SetActive(false);
                // Clearing the success flag means the next HomeToEventListPage takes the download
                // branch, unless a download is still running.
                _jinxEventService.SetDownLoadingEventListSuccessStatus(false);
                YestDayButton.SetActive(false);
                ToDayButton.SetActive(false);
                NoConnectTips.gameObject.SetActive(true);
                NoConnectFunction.gameObject.SetActive(true);
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                return;
            }
            else
            {
                if (eventInfoList == null)
                {
                    // The ?? fallback guarantees a non-null list, so the Count checks below always
                    // work.
                    eventInfoList = _jinxEventService.LoadLocalAllEvents() ?? new List<JinxEventInfo>();
                }
                if (eventInfoList.Count <= 0)
                {
                    // Both cases show the tips label. EndTime is shown only when the download
                    // succeeded and the device is online.
                    if (_jinxEventService.GetDownLoadingEventListSuccessStatus() && Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        NoConnectTips.gameObject.SetActive(true);
                        EndTime.SetActive(true);
                    }
                    else
                    {
                        NoConnectTips.gameObject.SetActive(true);
                        EndTime.SetActive(false);
                    }
                    // An empty result also clears the success flag, so the next open requests the
                    // list again.
                    _jinxEventService.SetDownLoadingEventListSuccessStatus(false);
                }
                else
                {
                    eventListObj.SetActive(true);
                    YestDayEventListObj.SetActive(true);
                    RefreshEventList(eventInfoList, eventListObj, JinxEventStatus.OPEN);
                    RefreshEventList(eventInfoList, YestDayEventListObj, JinxEventStatus.CLOSED);
                    EndTime.SetActive(true);
                    ShowTime();
                }
                // These run after RefreshEventList and override the button state it set. The retry
                // widget appears only when there are no events.
                YestDayButton.SetActive(eventInfoList.Count > 0);
                ToDayButton.SetActive(eventInfoList.Count > 0);
                NoConnectFunction.gameObject.SetActive(eventInfoList.Count <= 0);
            }
        }
    }


    /// <summary>
    /// Fills one list object with panels for a status. OPEN shows open events followed by pre-open
    /// events, while CLOSED shows closed events. The sort is applied in place to the passed list,
    /// but the panels come from the per-status lists returned by the service.
    /// </summary>
    private void RefreshEventList(List<JinxEventInfo> _eventInfoList, GameObject EventListGameobjec, JinxEventStatus Eventstatus)
    {
        List<JinxEventInfo> NeedShowEventList;
        _eventInfoList.Sort(new JinxEventInfoEventTypeAndEventTypeCountComparer());
        NeedShowEventList = GetOpenOrCloseEventList(Eventstatus);
        if (Eventstatus == JinxEventStatus.OPEN)
        {
            List<JinxEventInfo> PreOpenList = GetOpenOrCloseEventList(JinxEventStatus.PRE_OPEN);
            for (int i = 0; i < PreOpenList.Count; i++)
            {
                NeedShowEventList.Add(PreOpenList[i]);
            }
        }

        if (NeedShowEventList.Count > 0)
        {
            // The number of panels to add is the number needed minus the existing children.
            // Example: 5 needed and 3 existing children adds 2. The callback hides every child and
            // then activates only the first N, so extra children from an earlier, longer list stay
            // hidden.
            ViewBaseEx.AddChildEx(EventListGameobjec.transform, "UI/EventPanel", NeedShowEventList.Count - EventListGameobjec.transform.childCount, (objs) =>
            {
                for (int i = 0; i < EventListGameobjec.transform.childCount; i++)
                {
                    EventListGameobjec.transform.GetChild(i).gameObject.SetActive(false);
                }

                #region 设置活动内容
                for (int i = 0; i < NeedShowEventList.Count; i++)
                {
                    JinxEventInfo EventInfo = NeedShowEventList[i];
                    GameObject temObj = EventListGameobjec.transform.GetChild(i).gameObject;

                    // Each panel is named after its event id. Its click callback receives that id
                    // and EnterEventDetailPage.
                    temObj.name = EventInfo.id.ToString();
                    _jinxEventService.GetEventStatus(EventInfo);
                    JinxEventPanelController _jixEventPanelController = temObj.GetComponent<JinxEventPanelController>();
                    _jixEventPanelController.SetClickToEventDetailPageCallBack(EventInfo.id, EnterEventDetailPage);
                    _jixEventPanelController.SetEventPanelbaseBoard(EventInfo);
                    _jixEventPanelController.SetEventPanelNameInfo(EventInfo);
                    _jixEventPanelController.SetRewardAtkInfo(EventInfo);
                    _jixEventPanelController.SetTiaoJianInfo(EventInfo);
                    _jixEventPanelController.SetEventPanelNew(_jinxEventService.CheckEventNewFromEventInfo(EventInfo));
                    _jixEventPanelController.SetIsYestodayEvent(Eventstatus == JinxEventStatus.CLOSED);
                    temObj.SetActive(true);
                    _jixEventPanelController.SetNeedShowUnlockTeXiao(_jinxEventService.CheckIsNewUnlockEvent(EventInfo), EventInfo);
                }

                // Marks the day's new events as seen once a list with at least one event has been
                // built.
                if (!_jinxEventService.GetIsSawEventNewToday())
                {
                    _jinxEventService.SetIsSawEventNewToday(true);
                }
                #endregion
                // Tells the NGUI grid to lay out the newly activated children.
                EventListGameobjec.GetComponent<UIGrid>().repositionNow = true;

                return;
            });
        }
        else
        {
            // The tips label doubles as the empty-list message, so its text is replaced with the
            // no-event string.
            NoConnectTips.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventListPage_NoEvent_Tips");
        }
        // Only the OPEN pass controls the tips label, so an empty yesterday list never shows it.
        if (Eventstatus == JinxEventStatus.OPEN)
        {
            NoConnectTips.gameObject.SetActive(NeedShowEventList.Count <= 0);
        }
        // Each pass overwrites these. In CheckEventList the CLOSED pass runs last, and
        // CheckEventList then sets the final state itself.
        YestDayButton.SetActive(NeedShowEventList.Count > 0);
        ToDayButton.SetActive(NeedShowEventList.Count > 0);
        EndTime.SetActive(NeedShowEventList.Count > 0);
    }

    /// <summary>
    /// Picks the event to time: the one returned by GetSuitableTRAVELEDEventInfo, or else the first
    /// event that can be joined. On the today tab with such an event it starts the countdown;
    /// without one it shows "coming soon" if the list has no children and otherwise hides the
    /// timer. On the yesterday tab it shows "coming soon" for an empty list and "finished"
    /// otherwise.
    /// </summary>
    private void ShowTime()
    {
        JinxEventInfo suitableEventInfo = _jinxEventService.GetSuitableTRAVELEDEventInfo();
        if (suitableEventInfo == null)
        {
            List<JinxEventInfo> M_list = _jinxEventService.GetCanJoinEventInfoList();
            if (M_list != null)
            {
                suitableEventInfo = M_list[0];
            }
            else
            {
                suitableEventInfo = null;
            }
        }


        if (M_IsShowToday)
        {
            if (suitableEventInfo != null)
            {
                // Both times are parsed with the server time service's culture so they compare
                // directly with the server clock used in the countdown.
                startTime = DateTime.Parse(suitableEventInfo.start_time, JinxServerTimeServiceImpl.cultureInfo);
                endTime = DateTime.Parse(suitableEventInfo.end_time, JinxServerTimeServiceImpl.cultureInfo);
                EndTime.SetActive(true);
                StopCoroutine(RefreshDataTime());
                StartCoroutine(RefreshDataTime());
            }
            else
            {
                if (eventListObj.transform.childCount == 0)
                {

                    ShowComingSoon();
                }
                else
                {

                    timeinfo.transform.gameObject.SetActive(false);
                    EndTime.SetActive(false);
                }
            }
        }
        else
        {
            if (YestDayEventListObj.transform.childCount == 0)
            {
                ShowComingSoon();
            }
            else
            {
                ShowFinshed();
            }
        }

    }

    /// <summary>
    /// Changes only the colour. EndTime keeps whatever text it already shows.
    /// </summary>
    private void ShowFinshed()
    {
        EndTime.transform.GetComponent<UILabel>().color = new Color32(255, 52, 84, 255);
        timeinfo.transform.gameObject.SetActive(false);

        EndTime.SetActive(true);
    }

    /// <summary>
    /// Replaces the EndTime text and colour and hides the countdown labels.
    /// </summary>
    private void ShowComingSoon()
    {
        EndTime.transform.GetComponent<UILabel>().text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_SimplePopup_Comingsoon");
        EndTime.transform.GetComponent<UILabel>().color = new Color32(184, 255, 0, 255);
        timeinfo.transform.gameObject.SetActive(false);
        EndTime.SetActive(true);
    }


    /// <summary>
    /// True only when all of these hold: the event is closed, its final ranks have been downloaded,
    /// the prize is unclaimed, and the player's rank lies between 1 and the end_num of the last
    /// reward tier. Example: last tier end_num 100 and rank 37 gives true, while rank 0 or 150
    /// gives false. Short-circuiting means the reward list is indexed only after the first three
    /// checks pass.
    /// </summary>
    private bool CheckShowReward(JinxEventInfo M_currectJinxEventInfo)
    {
        bool _isShow;
        int rank = _jinxEventService.GeEventRank(M_currectJinxEventInfo.id);
        if (_jinxEventService.GetEventStatus(M_currectJinxEventInfo) == JinxEventStatus.CLOSED && _jinxEventService.GetDownLoadEventRankStatusAfterEventFinished(M_currectJinxEventInfo.id) && !_jinxEventService.GetJinxEventRankPrizeIsGetReward(M_currectJinxEventInfo.id) && rank <= M_currectJinxEventInfo.eventFinalRankRewardList[M_currectJinxEventInfo.eventFinalRankRewardList.Count - 1].end_num && rank > 0)
        {
            _isShow = true;
        }
        else
        {
            _isShow = false;
        }
        return _isShow;


    }

    /// <summary>
    /// Compares the player's progress for the event's type with event_type_count. Example: 7
    /// against a requirement of 10 shows ShowCannotEntryEvent. When the requirement is met, a
    /// pre-open event shows its open time, and any other event opens the detail page.
    /// </summary>
    public void EnterEventDetailPage(int eventId, bool IsYestoday)
    {
        mAudioService.PlayYinXiao(("KejiTaskIn"), 0.6f);
        JinxEventInfo M_JinxEventInfo = _jinxEventService.GetJinxEventInfoById(eventId);
        JinxEventType M_JinxEventType = _jinxEventService.GetEventTypeName(M_JinxEventInfo.event_type);
        if (_jinxEventService.GetCurrectPlayerTiaojianInSpecialEventType(M_JinxEventType) >= M_JinxEventInfo.event_type_count)
        {
            FlurryStatisticsGame.Eventlist_Click_Eventlist(eventId);

            if (_jinxEventService.GetEventStatus(_jinxEventService.GetJinxEventInfoById(eventId)) == JinxEventStatus.PRE_OPEN)
            {
                ShowEventOpenTime(eventId);
            }
            else
            {
                RealyEnterEventDetail(eventId, IsYestoday);
            }
        }
        else
        {
            ShowCannotEntryEvent(M_JinxEventInfo);
        }
    }

    /// <summary>
    /// Resets the list page before posting, so the list is hidden when the detail page appears. The
    /// detail page receives the event id and the yesterday flag under the two Hashtable keys.
    /// </summary>
    private void RealyEnterEventDetail(int eventId, bool IsYestoday)
    {
        LoadingPageHide();
        RestEventlistPage();
        Hashtable tb = new Hashtable();
        tb.Add("EVENT_DETAIL_PAGE_EVENT_ID_KEY", eventId);
        tb.Add("IsYestoday", IsYestoday);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_EVENT_DETAIL_PAGE, tb);
        mAudioService.PlayYinXiao(("KejiTaskIn"), 0.6f);
    }

    /// <summary>
    /// Refills the join count to the daily maximum and notifies listeners so counters shown
    /// elsewhere refresh.
    /// </summary>
    private void RestEventJoinCount()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetEventCanJoinCount(JinxUserInfoServiceImpl.MaxEventJoinCountOneDay);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_EVENT_JOINCOUNT);
    }


    /// <summary>
    /// Builds a popup line from NGUI colour tags. The condition text gets a colour per event type,
    /// with white for types not listed. When GameLanguageIP.isAR is set, the pieces run in reverse
    /// order: unlock word first, then count, then condition.
    /// </summary>
    private void ShowCannotEntryEvent(JinxEventInfo _curevent)
    {
        int needCount = _curevent.event_type_count;
        JinxEventType M_JinxEventType = _jinxEventService.GetEventTypeName(_curevent.event_type);
        string needInfo = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_UnlockTypeTips_" + M_JinxEventType.ToString());
        string unlock = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        string Condition_Color = "[FFFFFFFF]"; 
        switch (M_JinxEventType)
        {
            case JinxEventType.TRAVELED:
                Condition_Color = "[FF7900FF] ";
                break;
            case JinxEventType.TOTALSCORE:
                Condition_Color = "[FFE300FF] ";
                break;
            case JinxEventType.MAXLEVEL:
                Condition_Color = "[FF5490FF] ";
                break;
            case JinxEventType.TOTALMULTIPLE:
                Condition_Color = "[FFE300FF] ";
                break;
            case JinxEventType.TOTALCOMBO:
                Condition_Color = "[00F4FFFF] ";
                break;
            case JinxEventType.TOTALPERFECT:
                Condition_Color = "[00FF17FF] ";
                break;
            case JinxEventType.WEAPONCOUNT:
                Condition_Color = "[FF0000AA] ";
                break;
            case JinxEventType.EQUIPCOUNT:
                Condition_Color = "[D3F81AFF] ";
                break;
            case JinxEventType.HAILCOUNT:
                Condition_Color = "[FF5490FF] ";
                break;
            case JinxEventType.HEADICONCOUNT:
                Condition_Color = "[00F4FFFF] ";
                break;
            case JinxEventType.WEAPONMAXLEVEL:
                Condition_Color = "[FF0000AA] ";
                break;
            case JinxEventType.HIGHESTSCORE:
                Condition_Color = "[FFE300FF] ";
                break;

        }
        if (GameLanguageIP.isAR)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(unlock + " [898989FF]-[FFFFFFFF] " + needCount + Condition_Color + needInfo);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(Condition_Color + needInfo + " [FFFFFFFF]" + needCount + "[898989FF] -[FFFFFFFF]  " + unlock);
        }
    }

    /// <summary>
    /// Same popup layout as ShowCannotEntryEvent, with the total-multiplier text in a fixed colour.
    /// </summary>
    private void ShowLessMultiplierCannotEntreEvent(int LessMultiplier)
    {
        string needInfo = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_UnlockTypeTips_TotalMultiplier");
        string unlock = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("[FF0000FF]" + needInfo + " [FFFFFFFF]" + LessMultiplier + "[898989FF] -[FFFFFFFF]  " + unlock);
    }

    /// <summary>
    /// Ticks once per second while the page is open and the today tab is selected. Switching to
    /// yesterday ends the loop at its next check.
    /// </summary>
    IEnumerator RefreshDataTime()
    {
        isClosed = false;
        while (!isClosed && M_IsShowToday)
        {
            string serverTimeMi = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();

            // The decoded string is passed to new DateTime(long), which treats the value as ticks.
            DateTime serverTime = new DateTime(FaLaoHuHang.JieFaLaoChang(serverTimeMi));

            int leftTime = 0;
            timeinfo.transform.GetChild(0).gameObject.SetActive(true);
            timeinfo.transform.GetChild(1).gameObject.SetActive(true);
            EndTime.SetActive(false);

            if (serverTime < startTime)
            {
                timeinfo.transform.GetChild(1).GetComponent<UILabel>().text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventListPage_Time_Start_Tips");

                // Before the start time, the loop counts down to the start.
                leftTime = (int)(startTime - serverTime).TotalSeconds;
            }
            else if (serverTime >= startTime)
            {
                // After the start, the loop counts down to 180 seconds before endTime. Once 180
                // seconds or less remain, isClosed stops the loop, and leftTime stays 0.
                if ((int)(endTime - serverTime).TotalSeconds - 180 > 0)
                {
                    timeinfo.transform.GetChild(1).GetComponent<UILabel>().text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventListPage_TimeLEFT_Tips");

                    leftTime = (int)(endTime - serverTime).TotalSeconds - 180;
                }
                else
                {
                    isClosed = true;
                }
            }
            if (isClosed)
            {
                timeinfo.transform.GetChild(0).gameObject.SetActive(false);
                timeinfo.transform.GetChild(1).gameObject.SetActive(false);
                EndTime.SetActive(true);
            }

            // Example: 3725 seconds gives hour 1, minute 2, second 5, shown as "01:02:05". With 30
            // hours left, hour is 30 and day is 2, so the label shows 2 plus the localized DAYS
            // text. The day count is hour/24 + 1, so the clock format appears only below 24 hours.
            int hour = leftTime / 3600;
            int day = hour / 24 + 1;
            int minute = (leftTime % 3600) / (60);
            int second = leftTime % 60;

            if (second < 0)
            {
                second = 0;
            }
            if (day > 1)
            {
                timeinfo.transform.GetChild(0).GetComponent<UILabel>().text = day.ToString() + JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DAYS");
            }
            else
            {
                timeinfo.transform.GetChild(0).GetComponent<UILabel>().text = string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", hour) + ":" + string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", minute) + ":" + string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", second);
            }
            timeinfo.transform.gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Puts the tabs in the today-selected state without moving the lists.
    /// </summary>
    private void InitTodayYestdayButton()
    {
        M_IsShowToday = true;
        ShowOrHideTodayYestdayButton(ToDayButton, M_IsShowToday);
        ShowOrHideTodayYestdayButton(YestDayButton, !M_IsShowToday);
    }


    /// <summary>
    /// When isshow is true, the passed button is the selected tab and loses its MyButton and
    /// collider so it cannot be tapped again. Which visuals are drawn depends on M_IsShowToday, not
    /// on the button passed. When isshow is false, the button is enabled but the visuals are forced
    /// to today-selected. Callers pass today first and yesterday second, so with yesterday selected
    /// the second call draws the right visuals.
    /// </summary>
    private void ShowOrHideTodayYestdayButton(GameObject anniu, bool isshow)
    {
        MyButton M_MyBut = anniu.GetComponent<MyButton>();
        BoxCollider M_Box = anniu.GetComponent<BoxCollider>();

        if (isshow)
        {
            if (M_IsShowToday)
            {
                TodayButtonChose.SetActive(true);
                TodayButtonUnChose.SetActive(false);
                YestButtonChose.SetActive(false);
                YestButtonUnChose.SetActive(true);
                M_MyBut.enabled = false;
                M_Box.enabled = false;
            }
            else
            {
                TodayButtonChose.SetActive(false);
                TodayButtonUnChose.SetActive(true);
                YestButtonChose.SetActive(true);
                YestButtonUnChose.SetActive(false);
                M_MyBut.enabled = false;
                M_Box.enabled = false;
            }
        }
        else
        {
            TodayButtonChose.SetActive(true);
            TodayButtonUnChose.SetActive(false);
            YestButtonChose.SetActive(false);
            YestButtonUnChose.SetActive(true);

            M_MyBut.enabled = true;
            M_Box.enabled = true;
        }
    }

    /// <summary>
    /// The flag must be set before MoveList runs, because ShowTime inside it reads M_IsShowToday.
    /// </summary>
    private void ShowTodayList()
    {
        M_IsShowToday = true;
        StartCoroutine(MoveList(M_IsShowToday));
        mAudioService.PlayYinXiao(("SFX_TaskOut"), 0.6f);
    }
    private void ShowYesterdayList()
    {
        M_IsShowToday = false;
        StartCoroutine(MoveList(M_IsShowToday));
        mAudioService.PlayYinXiao(("SFX_TaskIn"), 0.6f);
    }

    /// <summary>
    /// Resets the scroll view, updates the tabs and refreshes the timer for the new tab. It slides
    /// one list to -8 and the other off screen, tweens the slider colours and tells the footer to
    /// match. MyButton.isFreeze blocks taps for the 0.7 second slide so tweens cannot overlap.
    /// </summary>
    private IEnumerator MoveList(bool ISshowToday)
    {
        ZhuaYiXiaFangFa();
        float m_Goodlooking = 0.7f;

        ShowOrHideTodayYestdayButton(ToDayButton, ISshowToday);
        ShowOrHideTodayYestdayButton(YestDayButton, !ISshowToday);

        MyButton.isFreeze = true;
        ShowTime();

        if (ISshowToday)
        {
            YestDayEventListObj.transform.DOLocalMove(new Vector3(YestDayhideListPosX, YestDayEventListObj.transform.localPosition.y, YestDayEventListObj.transform.localPosition.z), m_Goodlooking).SetEase(Ease.OutBack);
            eventListObj.transform.DOLocalMove(new Vector3(-8, eventListObj.transform.localPosition.y, eventListObj.transform.localPosition.z), m_Goodlooking).SetEase(Ease.OutBack);
            TweenColor.Begin(Line.gameObject, m_Goodlooking, LineColorToday);
            TweenColor.Begin(Tumb.gameObject, m_Goodlooking, TumbColorToday);
        }
        else
        {
            YestDayEventListObj.transform.DOLocalMove(new Vector3(-8, YestDayEventListObj.transform.localPosition.y, YestDayEventListObj.transform.localPosition.z), m_Goodlooking).SetEase(Ease.OutBack);
            eventListObj.transform.DOLocalMove(new Vector3(ToDayhideListPosX, eventListObj.transform.localPosition.y, eventListObj.transform.localPosition.z), m_Goodlooking).SetEase(Ease.OutBack);
            TweenColor.Begin(Line.gameObject, m_Goodlooking, LineColorYesay);
            TweenColor.Begin(Tumb.gameObject, m_Goodlooking, TumbColorYesay);
        }
        JinxEventFooterPageController.jinxEventFooterPageControllerInstance.MoveEventListTweenColor(ISshowToday, m_Goodlooking);
        yield return new WaitForSeconds(m_Goodlooking);
        MyButton.isFreeze = false;
    }

    private void SetUiPanel(GameObject listGameobjec)
    {
        // Adds a SpringPanel if the object has none, then enables it.
        NGUITools.AddMissingComponent<SpringPanel>(listGameobjec.transform.gameObject);

        listGameobjec.transform.GetComponent<SpringPanel>().enabled = true;
    }

    private List<JinxEventInfo> GetOpenOrCloseEventList(JinxEventStatus EventStatus)
    {
        List<JinxEventInfo> OpenOrCloseEventList = _jinxEventService.GetSpecialEventStatusEventList(EventStatus);
        return OpenOrCloseEventList;

    }


    /// <summary>
    /// Adds the three basic score multipliers, scales by 100 and rounds. Example: 1.2 + 0.5 + 0.35
    /// = 2.05 becomes 205, which passes a requirement of 200.
    /// </summary>
    private bool TatolMultiplierCanJoinEvent(int LessMultiplier)
    {
        int TatolMultiplier = Mathf.RoundToInt((JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetWeaponBasicScoreMultiplier() + JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetEquipmentBasicScoreMultiplier() + JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetCharacterBasicScoreMultiplier()) * 100);
        if (TatolMultiplier >= LessMultiplier)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// Shows a pre-open event's start and end times converted by GmtTime2LocalWeekTime. When
    /// GameLanguageIP.isAR is set, the end time comes first and the title last.
    /// </summary>
    void ShowEventOpenTime(int eventId)
    {

        JinxEventInfo _currectJinxEventInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetJinxEventInfoById(eventId);
        string tips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("YR_eventtime_tittle");
        string begintime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GmtTime2LocalWeekTime(_currectJinxEventInfo.start_time);
        string endtime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GmtTime2LocalWeekTime(_currectJinxEventInfo.end_time);
        if (GameLanguageIP.isAR)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(endtime + " - " + begintime + " [00DFFFFF]" + tips);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("[00DFFFFF]" + tips + " [FFFFFFFF]" + begintime + " - " + endtime);
        }
    }

    /// <summary>
    /// 抓一下
    /// </summary>
    private void ZhuaYiXiaFangFa()
    {
        // Resets the scroll view to its start position before the lists slide.
        ZhuaYiXia.ResetPosition();
    }

    /// <summary>
    /// The finish callback captures stepIndex, so GuideOnFinishCallBack knows which step ended and
    /// can chain to the next.
    /// </summary>
    private void ShowBlaBlaBlaGuideWindow(int stepIndex)
    {
        GuideStepInvoker.StartGuide(guideModule, stepIndex, null, () => GuideOnFinishCallBack(stepIndex), null);
    }

 
}
