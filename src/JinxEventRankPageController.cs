/*
 * Drives an event leaderboard page. Notifications registered in Start open, reopen or close the
 * page. RefreshEventRankPage fills the shared event panel, starts a once-per-second countdown and
 * requests the rank list. When the download finishes, DownloadEventRankListComplete calls
 * RefreshRankingList, which fills the pooled rows and hands long lists to a recycling wrap
 * component. Every frame, Update compares the scroll position with the player's own row and shows
 * a pinned copy of that row at the top or bottom when the real row is out of view. Several fields
 * are static, so other code can read the open event and the player's rank.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using LitJson;
using BrireRel;
using UnityEngine;

public class JinxEventRankPageController : MonoBehaviour
{
    /// <summary>
    /// Hashtable key under which the SHOW_EVENT_RANK_PAGE notification carries the event id, parsed
    /// in ShowEventRankPage.
    /// </summary>
    public const string EVENT_RANK_PAGE_EVENT_ID_KEY = "EVENT_RANK_PAGE_EVENT_ID_KEY";
    private JinxEventService _jinxEventService;
    /// <summary>
    /// Set by RefreshEventRankPage before the download starts; the close, download and wrap
    /// callbacks all read it, so they assume a page has been opened at least once.
    /// </summary>
    public static JinxEventInfo currentJinxEventInfo;
    /// <summary>
    /// The player's own result for the open event. It is cleared to null in RefreshRankingList when
    /// the list is short or empty, which leaves Update's fallback branch idle.
    /// </summary>
    private EventResult currentEventUserRankInfo;
    /// <summary>
    /// Set to false when a rank request is sent and back to true in DownloadEventRankListComplete,
    /// so only one request is in flight from this page.
    /// </summary>
    private bool CanGetRank = true;
    public static bool isUserInRank = false;
    /// <summary>
    /// 1-based rank of the player, or -1; RefreshRankingList sets it from the service and Update
    /// reads it.
    /// </summary>
    public static int playerCurrentEventRank = -1;
    /// <summary>
    /// Page root (first child of this object); its own first child holds the list content, which
    /// stays hidden until a list has loaded.
    /// </summary>
    private GameObject container;

    [SerializeField] private UIScrollView ZhuaYiXia;
    [SerializeField] private GameObject timeinfoObj;
    [SerializeField] private GameObject PanelGuazai;
    [SerializeField] private GameObject rankScrollViewGameObject;
    [SerializeField] private GameObject rankWrapContent;
    [SerializeField] private GameObject topUserRankInfoDisplay;
    [SerializeField] private GameObject downUserRankInfoDisplay;

    [SerializeField] private GameObject GobjNeedNetWorkTips;

    /// <summary>
    /// Scroll y above which the player's row has scrolled off the top; Update recomputes it each
    /// frame while the player is ranked.
    /// </summary>
    private float upPos = 100000f;

    private float downPos;
    /// <summary>
    /// Rows visible at once; Start raises it to ipxMaxitemShow on the two tall resolution types.
    /// </summary>
    private int MaxitemShow = 6;
    private int ipxMaxitemShow = 7;
    /// <summary>
    /// Row height in scroll units; it is used both to lay out rows and as the wrap component's
    /// itemSize, so the two stay in step.
    /// </summary>
    private int itemGridSize = 115;
    [Range(-2000f, 2000f)] private float upPosOffset;
    private float IpxupPosOffset = 80f;
    [Range(-2000f, 2000f)] private float downPosOffset = 52f;
    private float IpxdownPosOffset = 92f;
    /// <summary>
    /// Id of the event shown on the page, or -1 when the page is closed; RefreshRankList reloads
    /// only when it is set.
    /// </summary>
    private int EventIDTongyong = -1;
    private GameObject EventPanel;
    private DateTime startTime, endTime, nowTime;
    private bool IsYestoday;

    /// <summary>
    /// True only while none of the gender, gender-and-name or nickname change flags are set.
    /// </summary>
    public static bool NeedShowChangeData => !JinxServiceFactory.SharedJinxServiceFactory()
                                                  .GetGameStatisticsService()
                                                  .GetIsChangeGender() &&
                                              !JinxServiceFactory.SharedJinxServiceFactory()
                                                  .GetGameStatisticsService()
                                                  .GetIsChangeGenderandName() &&
                                              !JinxServiceFactory.SharedJinxServiceFactory()
                                                  .GetJinxUserInfoService()
                                                  .GetNickNameIsChange();

    // Use this for initialization
    private async void Start()
    {
        // Each observer is registered once here and never removed in the code shown.
        _jinxEventService = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
        container = transform.GetChild(0).gameObject;
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_EVENT_RANK_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.RETURN_TO_SHOW_EVENT_RANK_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this,
            JinXNotificationConstant.DOWNLOAD_EVENT_RANK_LIST_COMPLETE_KEY);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.EVENT_PAGE_CLOSE_ALL);

        // On the two taller layouts one more row fits, so the pin thresholds move by the larger
        // offsets.
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun ||
            GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX)
        {
            MaxitemShow = ipxMaxitemShow;
            upPosOffset = IpxupPosOffset;
            downPosOffset = IpxdownPosOffset;
        }
    }

    private void ZhuaYiXiaFangFa()
    {
        ZhuaYiXia.ResetPosition();
    }

    public void EventPageCloseAll()
    {
        // Hides the list content and the page, then hides the spinner and grid, without posting
        // the detail page notification that CloseEventRankPage sends.
        container.transform.GetChild(0).gameObject.SetActive(false);
        container.SetActive(false);
        RankLoadingHideInCloseRank();
    }

    private async Task IniteEventPanel()
    {
        // The panel prefab is loaded once, under PanelGuazai, with the spinner shown during the
        // await; later calls reuse EventPanel.
        if (EventPanel == null)
        {
            JinxCommonPopup.JuhuaShow();
            EventPanel = await PanelGuazai.transform.AddChildEx("UI/EventPanel");
            JinxCommonPopup.JuhuaHide();
        }
    }


    private void Update()
    {
        // Example with rank 10, six visible rows and default offsets: upPos = 115*9+0 = 1035 and
        // downPos = 115*(10-1-6)+52 = 397. A scroll y above 1040 shows the top pin, below 392 the
        // bottom pin, and anything between means the real row is visible, so both pins are hidden.
        // The 5-unit margin stops flicker at the edges.
        if (isUserInRank && playerCurrentEventRank >= 1)
        {
            upPos = itemGridSize * (playerCurrentEventRank - 1) + upPosOffset;
            downPos = itemGridSize * (playerCurrentEventRank - 1 - MaxitemShow) + downPosOffset;
            if (rankScrollViewGameObject != null)
            {
                if (rankScrollViewGameObject.transform.localPosition.y - upPos > 5)
                {
                    topUserRankInfoDisplay.gameObject.SetActive(true);
                    downUserRankInfoDisplay.gameObject.SetActive(false);
                }
                else if (rankScrollViewGameObject.transform.localPosition.y - downPos < -5)
                {
                    downUserRankInfoDisplay.gameObject.SetActive(true);
                    topUserRankInfoDisplay.gameObject.SetActive(false);
                }
                else
                {
                    topUserRankInfoDisplay.gameObject.SetActive(false);
                    downUserRankInfoDisplay.gameObject.SetActive(false);
                }
            }
        }
        else if (currentEventUserRankInfo != null && topUserRankInfoDisplay != null)
        {
            if (currentEventUserRankInfo.result == -1 || playerCurrentEventRank < 1)
            {
                topUserRankInfoDisplay.gameObject.SetActive(false);
                downUserRankInfoDisplay.gameObject.SetActive(false);
            }
            else
            {
                topUserRankInfoDisplay.gameObject.SetActive(false);
                downUserRankInfoDisplay.gameObject.SetActive(true);
            }
        }
    }

    void ShowEventRankPage(Notification notif)
    {
        SetBackBtnToCloseEventRankPage();
        // int.Parse and bool.Parse throw if the notification lacks either key or holds text they
        // cannot parse.
        int eventId = int.Parse(notif.data[EVENT_RANK_PAGE_EVENT_ID_KEY].ToString());
        IsYestoday = bool.Parse(notif.data["IsYestoday"].ToString());
        // The list content is hidden until RefreshRankingList reactivates it, so rows from a
        // previously opened event are not shown while loading.
        container.transform.GetChild(0).gameObject.SetActive(false);
        container.SetActive(true);
        EventIDTongyong = eventId;
        RefreshEventRankPage(_jinxEventService.GetJinxEventInfoById(eventId));
    }

    private void SetBackBtnToCloseEventRankPage()
    {
        // Routes the shared back/close handler to CloseEventRankPage; the player detail popup gets
        // this method too, so it can bind the handler back to this page.
        AlneNorADManager.SetonClickAndBackBth(CloseEventRankPage);
    }

    void ReturnToShowEventRankPage()
    {
        NotificationCenter.DefaultCenter.PostNotification(this,
            JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        NotificationCenter.DefaultCenter.PostNotification(this,
            JinXNotificationConstant.SHOW_EVENT_FOOTER_PAGE);
        container.transform.GetChild(0).gameObject.SetActive(false);
        container.SetActive(true);
        // Clears the event-mode and return-from-result flags before showing the most recently
        // started event.
        _jinxEventService.SetEventModeStatus(false);
        _jinxEventService.SetReturnFromResult(false);
        var jinxEventInfo = _jinxEventService.GetNewStartEventInfo();
        RefreshEventRankPage(jinxEventInfo);
    }

    private void CloseEventRankPage()
    {
        // Resetting the id stops RefreshRankList from reloading a page that is closed.
        EventIDTongyong = -1;
        container.transform.GetChild(0).gameObject.SetActive(false);
        container.SetActive(false);
        RankLoadingHideInCloseRank();

        var userinfo = new Hashtable();
        // currentJinxEventInfo must already be set, which RefreshEventRankPage ensures; the detail
        // page receives the same event id and day flag that opened this page.
        userinfo.Add("EVENT_DETAIL_PAGE_EVENT_ID_KEY", currentJinxEventInfo.id);
        userinfo.Add("IsYestoday", IsYestoday);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_EVENT_DETAIL_PAGE,
            userinfo);
    }

    /// <summary>
    /// async void: callers cannot await it, and the rank request is sent only after the panel has
    /// loaded.
    /// </summary>
    private async void RefreshEventRankPage(JinxEventInfo _jinxEventInfo)
    {
        await IniteEventPanel();

        currentJinxEventInfo = _jinxEventInfo;
        var _eventPanelController = EventPanel.GetComponent<JinxEventPanelController>();

        _eventPanelController.SetEventPanelNameInfo(_jinxEventInfo);
        _eventPanelController.SetTiaoJianInfo(_jinxEventInfo);
        _eventPanelController.SetEventPanelbaseBoard(_jinxEventInfo);
        _eventPanelController.SetRewardAtkInfo(_jinxEventInfo);
        // Disables the collider on the panel's first child, so that part of the panel gets no
        // clicks while it is on the rank page.
        _eventPanelController.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;

        topUserRankInfoDisplay.SetActive(false);
        downUserRankInfoDisplay.SetActive(false);
        StartRefreshEventPanelTimeInfo(_jinxEventInfo);
        // Without network the spinner is not shown and no request is made; only the network tips
        // appear.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            RankLoadingShow();
            HideNeedNetWorkTips();
            // Skipped while the service is already downloading or this page's earlier request has
            // not returned; the spinner then stays up until a completion arrives.
            if (!_jinxEventService.GetDownLoadingEventRankListStatus() && CanGetRank)
            {
                string query = JsonMapper.ToJson(new EventResult()
                {
                    event_id = _jinxEventInfo.id,
                    user_id = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                        .GetJinxUserId()
                });
                CanGetRank = false;
                _jinxEventService.GetUserEventRankList(query, DownloadEventRankListComplete, true);
            }
        }
        else
        {
            ShowNeedNetWorkTips();
        }
    }

    private void RankLoadingShow()
    {
        JinxCommonPopup.JuhuaShow();
    }

    private void RankLoadingHide()
    {
        JinxCommonPopup.JuhuaHide();
        GridShow();
    }

    private void RankLoadingHideInCloseRank()
    {
        JinxCommonPopup.JuhuaHide();
        GridHide();
    }

    private void GridShow()
    {
        // Does nothing when the scroll view is missing or its first row is already active;
        // otherwise activates every row under the grid.
        if (rankScrollViewGameObject == null || rankScrollViewGameObject.transform.GetChild(0).GetChild(0).gameObject.activeSelf)
            return;
        for (var i = 0; i < rankScrollViewGameObject.transform.GetChild(0).childCount; i++)
        {
            rankScrollViewGameObject.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
        }
    }

    private void GridHide()
    {
        // Uses the same guard as GridShow: returns when the scroll view is missing or its first
        // row is active.
        if (rankScrollViewGameObject == null || rankScrollViewGameObject.transform.GetChild(0).GetChild(0).gameObject.activeSelf)
            return;
        for (var i = 0; i < rankScrollViewGameObject.transform.GetChild(0).childCount; i++)
        {
            rankScrollViewGameObject.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
        }
    }

    public void DownloadEventRankListComplete()
    {
        CanGetRank = true;
        // A download that finishes after the page closed only re-enables requests and renders
        // nothing.
        if (container.activeSelf)
        {
            currentEventUserRankInfo =
                _jinxEventService.GetPlayerEventUserRankInfoById(currentJinxEventInfo.id);
            RefreshRankingList();
        }
    }

    private void RefreshRankingList()
    {
        if (rankWrapContent != null)
        {
            // Resets each pooled row to active at y = -115*i (0, -115, -230 …), undoing any
            // positions the wrap component left.
            for (var i = 0; i < rankWrapContent.transform.childCount; i++)
            {
                rankWrapContent.transform.GetChild(i).gameObject.SetActive(true);
                rankWrapContent.transform.GetChild(i).localPosition = new Vector3(0, -1 * itemGridSize * i, 0);
            }

            // Disabling SpringPanel stops a scroll animation that is still running from moving the
            // freshly laid out rows.
            if (rankScrollViewGameObject.GetComponent<SpringPanel>())
            {
                rankScrollViewGameObject.GetComponent<SpringPanel>().enabled = false;
            }

            if (currentEventUserRankInfo == null)
                return;

            playerCurrentEventRank = _jinxEventService.GeEventRank(currentJinxEventInfo.id);
            // Rank -1 also counts as in rank here, but Update's rank >= 1 check sends it to the
            // fallback branch.
            isUserInRank = playerCurrentEventRank <= 100;
            RefreshEventRankItem(playerCurrentEventRank, currentEventUserRankInfo, topUserRankInfoDisplay);
            RefreshEventRankItem(playerCurrentEventRank, currentEventUserRankInfo, downUserRankInfoDisplay);
            // Both pins start hidden; Update decides from the next frame which one to show.
            topUserRankInfoDisplay.SetActive(false);
            downUserRankInfoDisplay.SetActive(false);
            if (!(JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService()
                    .GetDownLoadingEventRankListStatus()))
            {
                var strlist = _jinxEventService.GetEventUserRankInfoById(currentJinxEventInfo.id);
                if (strlist != null && playerCurrentEventRank != -1)
                {
                    var jinxRankItemListCount = strlist.Count;
                    if (jinxRankItemListCount > 0)
                    {
                        // A list at least as long as the row pool fills rows 1..pool size and adds
                        // the wrap component, which then recycles rows for the remaining ranks.
                        if (jinxRankItemListCount >= rankWrapContent.transform.childCount)
                        {
                            for (var i = 1; i <= rankWrapContent.transform.childCount; i++)
                            {
                                var rankItemInfo = strlist[i - 1];
                                var parent = rankWrapContent.transform.GetChild(i - 1).gameObject;
                                var childGo = parent.transform.GetChild(0).gameObject;
                                RefreshEventRankItem(i, rankItemInfo, childGo);
                            }

                            rankWrapContent.AddMissingComponent<JinxEventRankListWrapContent>();
                        }
                        else
                        {
                            // A shorter list fills one row per entry, names each row after its
                            // rank, and deactivates the unused rows.
                            for (var i = 1; i <= jinxRankItemListCount; i++)
                            {
                                var rankItemInfo = strlist[i - 1];
                                var parent = rankWrapContent.transform.GetChild(i - 1).gameObject;
                                rankWrapContent.transform.GetChild(i - 1).gameObject.name = i.ToString();
                                var childGo = parent.transform.GetChild(0).gameObject;
                                RefreshEventRankItem(i, rankItemInfo, childGo);
                            }

                            for (var i = jinxRankItemListCount; i < rankWrapContent.transform.childCount; i++)
                            {
                                rankWrapContent.transform.GetChild(i).gameObject.SetActive(false);
                            }

                            for (var i = 0; i < jinxRankItemListCount; i++)
                            {
                                rankWrapContent.transform.GetChild(i).gameObject.SetActive(true);
                            }

                            // Clearing the player's info here leaves Update's fallback branch with
                            // no data, so it no longer changes the pins.
                            currentEventUserRankInfo = null;
                        }

                        container.transform.GetChild(0).gameObject.SetActive(true);
                        HideNeedNetWorkTips();
                        RankLoadingHide();
                    }
                    else
                    {
                        // An empty list is treated like a failed load: network tips and spinner
                        // stay visible.
                        currentEventUserRankInfo = null;
                        ShowNeedNetWorkTips();
                        RankLoadingShow();
                    }

                    // Runs whenever the component exists, including one added for an earlier,
                    // longer list. Example: 100 entries give minIndex -99, so realIndex runs 0
                    // down to -99.
                    if (rankWrapContent.GetComponent<JinxEventRankListWrapContent>() != null)
                    {
                        rankWrapContent.GetComponent<JinxEventRankListWrapContent>().itemSize = itemGridSize;
                        rankWrapContent.GetComponent<JinxEventRankListWrapContent>().maxIndex = 0;
                        rankWrapContent.GetComponent<JinxEventRankListWrapContent>().minIndex =
                            -1 * (jinxRankItemListCount - 1);
                        rankWrapContent.GetComponent<JinxEventRankListWrapContent>().SetOnRefreshItem(
                            (realIndex, go) =>
                            {
                                OnWrapRefreshEventRankItem(realIndex, go);
                            });
                    }
                }
                else
                {
                    // Reached when the list is null or the player's rank is -1; a network check
                    // popup is shown.
                    RankLoadingHideInCloseRank();
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                    ShowNeedNetWorkTips();
                }
            }
            else
            {
                Debug.LogError("globalPlayerRankItemInfoList is null");
                RankLoadingHide();
                ShowNeedNetWorkTips();
            }
        }
        // Scrolls the view back to its start after every refresh, except on the early return
        // above.
        ZhuaYiXiaFangFa();
    }

    private void OnWrapRefreshEventRankItem(int realIndex, GameObject go)
    {
        if (currentJinxEventInfo == null)
        {
            return;
        }

        // Maps the wrap component's non-positive realIndex to a 1-based rank: realIndex 0 gives 1,
        // -99 gives 100, read from list index rank-1.
        int trueindex = ((realIndex - 1) * -1);
        var resultInfo =
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventUserRankInfoById(
                    currentJinxEventInfo.id)
                [trueindex - 1];
        if (resultInfo != null)
        {
            var childGo = go.transform.GetChild(0).gameObject;
            RefreshEventRankItem(trueindex, resultInfo, childGo);
        }
        else
        {
            Debug.LogError("get info faild from globalPlayerRankItemInfoDict");
        }
    }

    /// <summary>
    /// The row GameObject currently showing the player's own entry, kept so it can be refreshed
    /// after the detail popup or a card change.
    /// </summary>
    private GameObject mSelfItem;

    private void RefreshEventRankItem(int order, EventResult info, GameObject pp)
    {
        // Wrap rows are recycled, so a row that moves to another rank drops its hold on mSelfItem.
        if (playerCurrentEventRank == order)
        {
            mSelfItem = pp;
        }
        else
        {
            if (mSelfItem == pp)
            {
                mSelfItem = null;
            }
        }

        // The view model gets the rank, whether the row is the player's, the data, and the click
        // handler that opens the detail page.
        pp.GetComponent<RankItemUIViewModel>().SetEventRankItem(order, playerCurrentEventRank == order, info, ShowPlayerInfoDetailPage);
    }

    private void ShowPlayerInfoDetailPage(IRankResult result, int order)
    {
        if (result is EventResult info)
        {
            // Entries with this picture value show the watchdog tip instead of a player page.
            if (info.pic_string == "watchdog01")
            {
                ShowWatchDogTips();
            }
            else
            {
                ShowPlayerInfoDetailPage(info, playerCurrentEventRank == order);
            }
        }
    }

    // 活动用的排行榜详情页
    private void ShowPlayerInfoDetailPage(EventResult info, bool _isSelf)
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowPlayerInfoPage(info, _isSelf, SetBackBtnToCloseEventRankPage,
            (state) =>
            {
                // After the popup reports back, the two pins and the visible self row are redrawn
                // from the stored player info.
                RefreshEventRankItem(playerCurrentEventRank, currentEventUserRankInfo, topUserRankInfoDisplay);
                RefreshEventRankItem(playerCurrentEventRank, currentEventUserRankInfo, downUserRankInfoDisplay);
                if (mSelfItem != null)
                {
                    RefreshEventRankItem(playerCurrentEventRank, currentEventUserRankInfo, mSelfItem);
                }

                JinXHomeUiController.NeedRefreshYueKaStatusOnShowHomeUi = true;
            });
    }

    /// <summary>
    /// Applies a leaderboard card to each object that may show the player's row, skipping a null
    /// self row.
    /// </summary>
    private void OnChangeLeaderboardCard(LeaderboardCardData cardData)
    {
        void ChangeLeaderboardCard(GameObject gobj)
        {
            if (gobj != null)
            {
                gobj.GetComponent<RankItemUIViewModel>().LoadRankCard(cardData, true);
            }
        }

        ChangeLeaderboardCard(topUserRankInfoDisplay);
        ChangeLeaderboardCard(downUserRankInfoDisplay);
        ChangeLeaderboardCard(mSelfItem);
    }

    public static void ShowWatchDogTips()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory()
            .GetQuaviRiaDataService().GetLanguage("WatchDogTips"));
    }


    private void StartRefreshEventPanelTimeInfo(JinxEventInfo jinxEventInstance)
    {
        var _MonoEnumerator = "RefreshEventPanelTimeInfo";
        // StopCoroutine by name stops only coroutines started by name, which is why StartCoroutine
        // uses the same string, so reopening replaces the old countdown loop.
        StopCoroutine(_MonoEnumerator);
        // Both times are parsed with the server time service's culture; a malformed string throws
        // FormatException before the coroutine starts.
        startTime = DateTime.Parse(jinxEventInstance.start_time, JinxServerTimeServiceImpl.cultureInfo);
        endTime = DateTime.Parse(jinxEventInstance.end_time, JinxServerTimeServiceImpl.cultureInfo);
        StartCoroutine(_MonoEnumerator);
    }

    private IEnumerator RefreshEventPanelTimeInfo()
    {
        var eventtimeinfo = timeinfoObj.transform.GetComponent<JinxEventTimeInfo>();
        bool isClosed = false;
        string _title = "";
        int leftTime = 0;
        while (!isClosed)
        {
            var dayMark = FaLaoHuHang.JieFaLaoChang(
                JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
            // The value from FaLaoHuHang.JieFaLaoChang for the current server time is used as
            // DateTime ticks.
            nowTime = new DateTime(dayMark);
            if (nowTime < startTime)
            {
                _title = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(
                    "Event_EventDetailPage_time_start");
                leftTime = (int)(startTime - nowTime).TotalSeconds;
            }
            else if (nowTime >= startTime)
            {
                // Countdown ends 180 seconds before the real end. Example: 600 s left shows 420;
                // at 180 s or less the loop marks closed.
                if (((int)(endTime - nowTime).TotalSeconds - 180) > 0)
                {
                    _title = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(
                        "Event_EventDetailPage_TimeLEFT_Tips");
                    leftTime = (int)(endTime - nowTime).TotalSeconds - 180;
                }
                else
                {
                    isClosed = true;
                }
            }

            // On the closing pass the last title and time are kept, SetNeedShowTime gets true, and
            // the loop ends after this one-second wait.
            eventtimeinfo.SetNeedShowTime(isClosed);
            eventtimeinfo.SetLabTimeText(leftTime);
            eventtimeinfo.SetLabTimeTitleText(_title);
            yield return new WaitForSeconds(1f);
        }
    }

    // 跳转到更改昵称界面
    private void JumpToChangeName()
    {
        // Opens the name-change popup, passing the sign-in service's CanSigUp result.
        JinxCommonPopup.jinxCommonPopupInstance.ShowNewGiveName(
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxSignInService().CanSigUp());
    }

    public void ShowNeedNetWorkTips()
    {
        GobjNeedNetWorkTips.SetActiveEx(true);
    }

    public void HideNeedNetWorkTips()
    {
        GobjNeedNetWorkTips.SetActiveEx(false);
    }

    private void RefreshRankList()
    {
        // Reloads the open event by its stored id; does nothing while the page is closed.
        if (EventIDTongyong != -1)
        {
            RefreshEventRankPage(_jinxEventService.GetJinxEventInfoById(EventIDTongyong));
        }
    }
}
