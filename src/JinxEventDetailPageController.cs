/*
 * Drives the event detail page. A show notification opens the page, refills the daily join and ad
 * counts once a new period has begun, fills the basic panel and three child sections (progress
 * rewards, rank rewards and additions), and then stacks those sections vertically after all three
 * report completion. The shown event id is kept in basicInfoObj.name and in currecteventid, and
 * most later actions read the event back from the event service by that id. Starting a match runs
 * a chain of steps: network and time-left checks, event status and limit checks, a rank-list
 * request, ticket deduction, and finally a coroutine that registers milestone tasks and launches
 * the game. A countdown coroutine updates the time label every second, and a set of timing fields
 * measures how long the page stays open, minus the time the application spent paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using BrireRel;
using Newtonsoft.Json;

public class JinxEventDetailPageController:MonoBehaviour
{
    /// <summary>
    /// Key under which the notification data carries the event id; ShowEventDetailPage parses its
    /// value with int.Parse, so the entry must be present and its text numeric.
    /// </summary>
    public const string EVENT_DETAIL_PAGE_EVENT_ID_KEY = "EVENT_DETAIL_PAGE_EVENT_ID_KEY";
    /// <summary>
    /// First child of this object, cached in Start; activating it shows the page and deactivating
    /// it hides the page.
    /// </summary>
    private GameObject container;
    /// <summary>
    /// 介绍窗口
    /// </summary>
    public UILabel Lab_Ruletishi;

    /// <summary>
    /// 介绍窗口
    /// </summary>
    public GameObject RuleWindows;
    /// <summary>
    /// Child section that lists progress rewards; RefreshEventDetailPageUIinfo waits for its
    /// callback, and SetEventDetailPos moves it below the additions.
    /// </summary>
    [SerializeField]
    private JinxEventDetailProcess DetPage_JinxEventDetailProcess;
    [SerializeField]
    private JinxEventDetailAddition DetPage_JinxEventDetailAddition;
    [SerializeField]
    private JinxEventDetailRankRewards DetPage_JinxEventDetailRankRewards;
    /// <summary>
    /// Confirmation window opened when the time left falls in the middle band checked by
    /// StartEventMactch; the countdown also writes the MM:SS text into its
    /// JinxEventTimeUpWindowsController.
    /// </summary>
    [SerializeField] 
    private GameObject TimeUpComfirmWindows;
    /// <summary>
    /// Start button, shown by the countdown only after the event has started and before it reaches
    /// its close point.
    /// </summary>
    [SerializeField] 
    private GameObject GobjStartButton;

    [SerializeField] 
    private GameObject detailObj;
    [SerializeField] 
    private GameObject guideObj;
    [SerializeField] 
    private GameObject basicInfoObj;
    /// <summary>
    /// Parent of the progress reward rows; SetEventDetailPos reads the last row under this list and
    /// the other two lists to find where each section ends.
    /// </summary>
    [SerializeField]
    private GameObject ProcessRewardList;
    [SerializeField]
    private GameObject RankList;
    [SerializeField]
    private GameObject addItemsList;
    [SerializeField]
    private GameObject ruleObj;
    [SerializeField] 
    private GameObject timeinfoObj;
    [SerializeField] 
    private UISprite Line;
    [SerializeField] 
    private UISprite Tumb;
    [SerializeField] 
    private UISprite TittleLine01;
    [SerializeField] 
    private UISprite TittleLine02;
    [SerializeField] 
    private UISprite TittleLine03;
    [SerializeField] 
    private UISprite Line_thin01;
    [SerializeField] 
    private UISprite Line_thin02;

    [SerializeField] 
    private Transform AddtionTitle;
    [SerializeField] 
    private Transform ProcessTitle;
    [SerializeField] 
    private Transform RankTitle;
    /// <summary>
    /// Scroll view whose position is reset after every layout pass.
    /// </summary>
    [SerializeField] 
    private UIScrollView ZhuaYiXia;
    /// <summary>
    /// Panel instance added under basicInfoObj by the callback in IniteEventPanelInbasicInfoObj;
    /// RfreshUIPanel reads a component from it, so it must exist before any page refresh.
    /// </summary>
    private GameObject basicInfoEventPanel;
    /// <summary>
    /// startTime and endTime are set when the countdown is restarted; nowTime is rewritten each
    /// second by the countdown and also by EnterEventRankPage, and StartEventMactch compares
    /// endTime against whatever value it holds at that moment.
    /// </summary>
    private DateTime startTime;
    private DateTime endTime;
    private DateTime nowTime;
    /// <summary>
    /// Id taken from the show notification; the ticket check and the rank requests use it, while
    /// other actions read the id back from basicInfoObj.name instead.
    /// </summary>
    private int currecteventid;

    
    /// <summary>
    /// Top y of the rank-rewards section; each lower section sits at startY minus the heights of
    /// the sections above it and one intervalY gap per section.
    /// </summary>
    private const float startY = 244;
    private const float intervalY = 60;
    /// <summary>
    /// Extra offset added to a section's absolute y when the guide scrolls the detail panel to that
    /// section.
    /// </summary>
    private float EventGuideintervalY = 241;  

    /// <summary>
    /// DateTime.MinValue marks an unset value here. The pause start and end stamps bracket each
    /// pause, and eventDetailUIPauseTime holds the sum of paused seconds, which is subtracted from
    /// the total open time.
    /// </summary>
    private DateTime startEventDetailUITiming;
    private DateTime endEventDetailUITiming;
    private DateTime startEventDetailUIPauseTiming;
    private DateTime endEventDetailUIPauseTiming;
    private double eventDetailUIPauseTime;

    /// <summary>
    /// Looked up from the factory on every access, not cached.
    /// </summary>
    private JinxEventService _jinxEventService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
        }
    }

    /// <summary>
    /// Decides, when no ticket is usable, whether the buy-ticket window opens or only a tip is
    /// shown.
    /// </summary>
    private bool CanPay
    {
        get
        {
            return GameGate.sharedInstance.CanPay();   
        }
    }
    private ITimeService gmTime
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }

    /// <summary>
    /// Colour sets for the today and yesterday views; ChangeColor picks one set using IsYestoday.
    /// The thin-line colours have alpha 76 out of 255, so those lines are drawn partly transparent.
    /// </summary>
    private Color32 LineColorToday = new Color32(101,120,188,255);
    private Color32 TumbColorToday = new Color32(116,143,241,255);
    private Color32 LineColorYesay = new Color32(210,71,71,255);
    private Color32 TumbColorYesay = new Color32(210,79,112,255);
    
    private Color32 TittleLineColorToday = new Color32(0,202,255,255);
    private Color32 TittleLineColorYestoday = new Color32(255,34,48,255);

    private Color32 LineThineToday = new Color32(110,165,217,76);
    private Color32 LineThineYestoday = new Color32(255,110,127,76);
    
    /// <summary>
    /// Parsed from the show notification. It is passed to each section refresh, forwarded to the
    /// rank page and used to choose the colour set.
    /// </summary>
    private bool IsYestoday = false;
    
    private JinxUserInfoServiceImpl m_mgrUserInfo
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService() as JinxUserInfoServiceImpl; }
    }

    /// <summary>
    /// Routes the game's own pause event into PauseFun, so those pauses are counted the same way as
    /// application pauses; OnDestroy removes this subscription.
    /// </summary>
    void Awake()
    {
        SingleTon<UIListenerData>.ShareSingleTon.GameisPause.AddEvent(this, (bool isPause) =>
        {
            PauseFun(isPause);
        }, true);
    }

    /// <summary>
    /// Registers for the show and close-all notifications, caches the container, starts creating
    /// the basic panel and hides the time-up window.
    /// </summary>
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_EVENT_DETAIL_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.EVENT_PAGE_CLOSE_ALL);

        // The page root must be the first child, because every show and hide of the page goes
        // through container.
        container = transform.GetChild(0).gameObject;
        IniteEventPanelInbasicInfoObj();
        ClickCloseView();

    }

    private AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }

    /// <summary>
    /// Adds a child built from "UI/EventPanel" under basicInfoObj and keeps the object handed to
    /// the callback; until that callback runs, basicInfoEventPanel is null.
    /// </summary>
    void IniteEventPanelInbasicInfoObj()
    {
        basicInfoObj.transform.AddChildEx("UI/EventPanel", (obj) =>
        {
            basicInfoEventPanel = obj;
        });
    }

    /// <summary>
    /// 处理application暂停时的部分逻辑（OnApplicationPause）
    /// </summary>
    /// <param name="_isPause"></param>
    void OnApplicationPause(bool _isPause)
    {
        // Unity passes true when the application is paused and false when it resumes; both values
        // go through PauseFun.
        PauseFun(_isPause);
    }
    
    

    /// <summary>
    /// 处理application暂停时的部分逻辑
    /// </summary>
    /// <param name="isPuase"></param>
    private void PauseFun(bool isPuase)
    {
        // A pause stamps the pause start; a resume stamps the pause end and adds the gap to the
        // paused total.
        if (isPuase)
        {
            SetStartEventDetailUIPauseTiming();
        }
        else
        {
            SetEndEventDetailUIPauseTiming();
        }
    }


    /// <summary>
    /// Restores every timing field to the MinValue marker that the end-of-pause and time-on-page
    /// calculations check.
    /// </summary>
    void ResetEventDetailUItimeData()
    {
        startEventDetailUIPauseTiming = DateTime.MinValue;
        endEventDetailUIPauseTiming = DateTime.MinValue;
        startEventDetailUITiming = DateTime.MinValue;
        endEventDetailUITiming = DateTime.MinValue;
        eventDetailUIPauseTime = 0;
    }
    #region 统计用

    /// <summary>
    /// 赛季详情界面开始计时
    /// </summary>
    void SetStartEventDetailUITiming()
    {
        // The reset runs first, so a paused total left over from an earlier visit is not
        // subtracted from this visit.
        ResetEventDetailUItimeData();
        startEventDetailUITiming = UnbiasedTime.Instance.Now();
    }

    /// <summary>
    /// 赛季详情界面截止计时
    /// </summary>
    void SetEndEventDetailUITiming()
    {
        endEventDetailUITiming = UnbiasedTime.Instance.Now();
    }

    /// <summary>
    /// 赛季详情界面开始暂停计时
    /// </summary>
    void SetStartEventDetailUIPauseTiming()
    {
        startEventDetailUIPauseTiming = UnbiasedTime.Instance.Now();
    }

    /// <summary>
    /// 赛季详情界面截止暂停计时
    /// </summary>
    void SetEndEventDetailUIPauseTiming()
    {
        endEventDetailUIPauseTiming = UnbiasedTime.Instance.Now();
        // The start check skips a resume that has no recorded pause start. Both stamps are cleared
        // after use, so one pause is never added twice. Example: a pause at 10:00:00 followed by a
        // resume at 10:00:25 adds 25 seconds.
        if (endEventDetailUIPauseTiming != DateTime.MinValue && startEventDetailUIPauseTiming != DateTime.MinValue)
        {
            var TempPauseTime = (endEventDetailUIPauseTiming - startEventDetailUIPauseTiming);
            eventDetailUIPauseTime += TempPauseTime.TotalSeconds;

            startEventDetailUIPauseTiming = DateTime.MinValue;
            endEventDetailUIPauseTiming = DateTime.MinValue;
        }
    }

    /// <summary>
    /// 获取赛季详情界面时长
    /// </summary>
    /// <returns></returns>
    string StayInEventDetailUITime()
    {
        // Stamps the end time, then returns the whole seconds the page was open minus the paused
        // seconds, as a string. Example: open for 120 s with 30 s paused returns "90".
        // Convert.ToInt32 rounds to the nearest integer, and if the start was never set the result
        // is "0". The fields are cleared afterwards, so a second call without a new start also
        // returns "0".
        SetEndEventDetailUITiming();
        int timeinterval = 0;
        if (startEventDetailUITiming != DateTime.MinValue && endEventDetailUITiming != DateTime.MinValue)
        {
            timeinterval = Convert.ToInt32((endEventDetailUITiming - startEventDetailUITiming).TotalSeconds - eventDetailUIPauseTime);
        }
       
        //数据重置
        startEventDetailUITiming = DateTime.MinValue;
        endEventDetailUITiming = DateTime.MinValue;
        eventDetailUIPauseTime = 0;
        return timeinterval.ToString();
    }
    #endregion

    /// <summary>
    /// Returns the pooled rows of the three sections before hiding the page; CloseEventDetailPage
    /// also goes through here.
    /// </summary>
    void EventPageCloseAll()
    {
        CleanObjectFromPool();
        container.SetActive(false);
    }

    /// <summary>
    /// Sets the free daily joins back to the maximum and posts a notification so views redraw the
    /// join count.
    /// </summary>
    void RestEventJoinCount()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetEventCanJoinCount(JinxUserInfoServiceImpl.MaxEventJoinCountOneDay);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_EVENT_JOINCOUNT);
    }

    /// <summary>
    /// Handles the show notification. The data must hold the event id key and an "IsYestoday" entry
    /// whose text parses as a boolean; otherwise the parse throws. The button freeze set here is
    /// cleared when the refresh completes or when the offline branch runs.
    /// </summary>
    void ShowEventDetailPage(Notification notif)
    {
        SetBackBtnToClosePage();
        SetStartEventDetailUITiming();
       
        
        int _eventId = int.Parse(notif.data[EVENT_DETAIL_PAGE_EVENT_ID_KEY].ToString());
        IsYestoday = bool.Parse(notif.data["IsYestoday"].ToString());

        currecteventid = _eventId;
        MyButton.isFreeze = true;
        container.SetActive(true);
      
        // Once the stored time for the join-count key has passed, that time is set again and both
        // the watch-ad count and the free join count are refilled; ReallyStartEventMactch repeats
        // the same check before a match.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetTimeService().IsAfterLastTime(JinxEventListPageController.KEY_EVENT_JOIN_COUNT_JUGDE))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetTimeService().SetLastDateTime
                (JinxEventListPageController.KEY_EVENT_JOIN_COUNT_JUGDE, true);
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                .SetEventWatchADCount(JinxUserInfoServiceImpl.eventWatchADMaxTimesAday);          
            RestEventJoinCount();
        }

        // When any local events exist, the requested id is looked up; when none exist, the page
        // falls back to GetNewStartEventInfo.
        if (_jinxEventService.LoadLocalAllEvents().Count > 0)
        {
            RefreshEventDetailPage(_jinxEventService.GetJinxEventInfoById(_eventId));
        }
        else
        {
            RefreshEventDetailPage(_jinxEventService.GetNewStartEventInfo());
        }

        ChangeColor();
    }

    //设置手机返回键直接关闭事件详情界面
    void SetBackBtnToClosePage()
    {
        // Points the back-button handler at CloseEventDetailPage. SetRuleWindowShow and the
        // limit-tips close handler also set it back to this.
        AlneNorADManager.SetonClickAndBackBth(CloseEventDetailPage);
    }

    /// <summary>
    /// Hides the page and posts the notification that returns the player to the event list.
    /// </summary>
    void CloseEventDetailPage()
    {
        EventPageCloseAll();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.HOME_TO_EVENT_LIST_PAGE);
    }

    //离开界面前清理对象池
    void CleanObjectFromPool()
    {
        // Each section returns its rows to its pool; this runs before the page hides and before
        // the game launches.
        DetPage_JinxEventDetailProcess.CleanObjectFromPool();
        DetPage_JinxEventDetailRankRewards.CleanObjectFromPool();
        DetPage_JinxEventDetailAddition.CleanObjectFromPool();
    }

    //设置排行榜，附加条件，操作进度的位置
    void SetEventDetailPos(JinxEventInfo _curjinxEventInfo)
    {


        // Stacks the sections from the top: rank rewards at startY, then additions, then progress,
        // then the rule block. Each section's height is the absolute distance from the top edge of
        // its title (the title's y plus half its label height) to the end of its last row, found
        // by summing local y values up the parent chain. Example: with a rank height of 300 and an
        // addition height of 200, the additions go to 244 - 300 - 60 = -116 and the progress
        // section to 244 - 300 - 200 - 120 = -376.
        DetPage_JinxEventDetailRankRewards.gameObject.transform.localPosition = new Vector3(0, startY, 0);

        // GetChild(Count - 1) picks the last row, so each list must already hold at least as many
        // children as the event has entries; an empty entry list makes the index -1, which
        // GetChild rejects.
        UISprite Temp1 = RankList.transform.GetChild(_curjinxEventInfo.eventFinalRankRewardList.Count - 1)
            .GetComponent<JinxEventDetailRanKRewardItem>().ItemBG;
        float hightY1 = RankList.transform.localPosition.y + Temp1.transform.localPosition.y + Temp1.transform.parent.localPosition.y;
        float hightRankTitleY = System.Math.Abs(RankTitle.localPosition.y
            + RankTitle.GetComponent<UILabel>().height / 2 + RankTitle.parent.localPosition.y - hightY1);

        
        DetPage_JinxEventDetailAddition.gameObject.transform.localPosition = new Vector3(0, startY - hightRankTitleY - intervalY, 0);
        UILabel Temp2 = addItemsList.transform.GetChild(_curjinxEventInfo.eventAdditonInfoList.Count - 1)
            .GetComponent<JinxEventAddtionItemController>().LabButton;
        // For the additions, the end is the button's y minus half its height, raised through two
        // parent levels and the list's own y.
        float hightY2 = Temp2.transform.localPosition.y - Temp2.height / 2 
                                        + Temp2.transform.parent.localPosition.y + Temp2.transform.parent.parent.localPosition.y 
                                        + addItemsList.transform.localPosition.y;
        
        float hightAdditionTitleY = System.Math.Abs(AddtionTitle.localPosition.y
                                                    + AddtionTitle.GetComponent<UILabel>().height / 2 - hightY2);

        
        DetPage_JinxEventDetailProcess.gameObject.transform.localPosition = new Vector3(0,
            startY - hightRankTitleY - hightAdditionTitleY - intervalY * 2,
            0);

             
        UISprite Temp3 = ProcessRewardList.transform.GetChild(_curjinxEventInfo.eventLandRankRewardList.Count - 1)
            .GetComponent<JinxEventProcessRewardItem>().ItemBG;
        float hightY3 = Temp3.transform.localPosition.y + Temp3.transform.parent.localPosition.y -
                        Temp3.height / 2 
                        + ProcessRewardList.transform.localPosition.y + Temp3.transform.parent.parent.localPosition.y;
        
        float hightProcessTitleY = System.Math.Abs(ProcessTitle.localPosition.y + ProcessTitle.GetComponent<UILabel>().height / 2-hightY3);
        
        // The rule block goes below all three sections, with three gaps between them.
        ruleObj.transform.localPosition  = new Vector3(0, startY - hightProcessTitleY - hightRankTitleY  - hightAdditionTitleY -intervalY *3, 0);

        // Resets the scroll view after the content has moved, so scrolling starts from the new
        // layout.
        ZhuaYiXiaFangfa();
    }
    /// <summary>
    /// Fills the basic panel and the countdown at once and hides the detail area. When online, it
    /// first requests the rank list and only then fills the sections and shows the detail area.
    /// When offline, it unfreezes the buttons, shows the network tip and still fills the sections
    /// from local data, but without a completion action, so the detail area stays hidden.
    /// </summary>
    void RefreshEventDetailPage(JinxEventInfo _jinxEventInfo)
    {
        
        CheckEventGuide();
        RfreshUIPanel(_jinxEventInfo);
        StartRefreshEventPanelTimeInfo(_jinxEventInfo);
        if(detailObj!=null)
            detailObj.SetActive(false);
       
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // RefreshEventRank runs this callback at once if the event is not open; otherwise the
            // callback goes to the event service together with the request.
            RefreshEventRankLabEntryDetailPage(() =>
            {
                RefershProGressDetail(_jinxEventInfo);
            });
        }
        else 
        {
            MyButton.isFreeze = false;
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            StartCoroutine(RefreshEventDetailPageUIinfo(_jinxEventInfo));
           
        }
               
     
    }

    /// <summary>
    /// Shows the detail area and fills the sections; once they complete, it hides the loading
    /// indicator, unfreezes the buttons and loads the player's own rank.
    /// </summary>
    public void RefershProGressDetail(JinxEventInfo _jinxEventInfo)
    {
            if (detailObj != null)
            {
                detailObj.SetActive(true);
            }

            StartCoroutine(RefreshEventDetailPageUIinfo(_jinxEventInfo, () =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
                MyButton.isFreeze = false;
                ShowEventDetailPageSelfRank();
            }));
    }

    /// <summary>
    /// Starts all three section refreshes together and sets one flag from each callback. The wait
    /// ends only when all three flags are set, so a section whose callback never fires leaves the
    /// page without a layout pass. The single-frame yield moves SetEventDetailPos to the frame
    /// after the last callback fires.
    /// </summary>
    IEnumerator RefreshEventDetailPageUIinfo(JinxEventInfo _jinxEventInfo,System.Action onComplete = null)
    {
        var completeDetailProcess = false;
        var completeDetailRankRewards = false;
        var completeDetailAddition = false;

        DetPage_JinxEventDetailProcess.RefreshProcessTask(_jinxEventInfo,IsYestoday,()=>
        {
            completeDetailProcess = true;
            Debug.Log("completeDetailProcess==="+completeDetailProcess);
        }); // show progress rewards
        //部分屏幕低端机首个赛季打开详细界面 名次列表没刷新出来导致显示自己的时候赛季ID没拿到报错为null
        DetPage_JinxEventDetailRankRewards.RefreshRankRewards(_jinxEventInfo,IsYestoday,()=>
        {
            DetPage_JinxEventDetailRankRewards.RestMingci();
            completeDetailRankRewards = true;
            Debug.Log("completeDetailRankRewards==="+completeDetailRankRewards);
        });    // show rank rewards
        DetPage_JinxEventDetailAddition.RfreshAddition(_jinxEventInfo, IsYestoday,() =>
        {
            // The addition section receives CloseEventDetailPage as its close callback.
            DetPage_JinxEventDetailAddition.SetCloseShowBuyCoinAndroidHomeCallBack(CloseEventDetailPage);
            completeDetailAddition = true;
            Debug.Log("completeDetailAddition==="+completeDetailAddition);
        });    // show season additional
        yield return new WaitWhile(()=>
        {
            return (!completeDetailProcess) || (!completeDetailRankRewards) || (!completeDetailAddition);
        });

        yield return null;
        
        SetEventDetailPos(_jinxEventInfo);
        if (onComplete != null)
        {
            onComplete();
        }

    }

    // refresh basic info union
    void RfreshUIPanel(JinxEventInfo _curjinxevent)
    {
        // The id is stored as the object's name, and later actions read it back with int.Parse, so
        // this name carries the shown id to them.
        basicInfoObj.name = _curjinxevent.id + "";

        // basicInfoEventPanel must already have been set by the creation callback; if it is still
        // null, this GetComponent call throws.
        JinxEventPanelController _eventPanelController = basicInfoEventPanel.GetComponent<JinxEventPanelController>();
        _eventPanelController.SetTiaoJianInfo(_curjinxevent);
        _eventPanelController.SetEventPanelNameInfo(_curjinxevent);
        _eventPanelController.SetEventPanelbaseBoard(_curjinxevent);
        _eventPanelController.SetRewardAtkInfo(_curjinxevent);
        _eventPanelController.SetEventPanelNew(false);
        // Turns off the first child's collider, so the embedded panel does not take taps on this
        // page.
        _eventPanelController.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// When NeedUpdateScroe is true, it uploads the local result with the loading indicator shown
    /// and buttons frozen, and shows a failure tip if the upload fails. The self-rank refresh at
    /// the end runs right after the upload starts, not after it finishes.
    /// </summary>
    void ShowEventDetailPageSelfRank()
            {
                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
                MyButton.isFreeze = false;

        int _id = int.Parse(basicInfoObj.name);
                var _eventinstance = _jinxEventService.GetJinxEventInfoById(_id);
                int _tmpEventResult = _jinxEventService.GetEventResultHistoryAmount(_eventinstance.id);

                if (NeedUpdateScroe)
                {
                    MyButton.isFreeze = true;
                    JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
                    UpDataEventResult(_tmpEventResult, _eventinstance, success =>
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
                        MyButton.isFreeze = false;
                        if (!success)
						{
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory()
                                 .GetQuaviRiaDataService()
                                 .GetLanguage("Event_EventDetailPage_UpScoreFail_Tips"));
                        }            
                    });
                }

                int _eventid = int.Parse(basicInfoObj.name);
                DetPage_JinxEventDetailRankRewards.RefreshEventDetailPageSelfRank(_jinxEventService.GetJinxEventInfoById(_eventid));
            }

    /// <summary>
    /// True when there is no rank entry and the local history result is above zero, or when an
    /// entry exists and its result is lower than the local one. Examples: entry 80 with local 120
    /// gives true, entry 120 with local 80 gives false, and no entry with local 0 gives false.
    /// </summary>
    bool NeedUpdateScroe
    {
        get
        {
            var _eventinstance = _jinxEventService.GetJinxEventInfoById(int.Parse(basicInfoObj.name));
            int _tmpEventResult = _jinxEventService.GetEventResultHistoryAmount(_eventinstance.id);
            if (_jinxEventService.GetPlayerEventUserRankInfoById(_eventinstance.id) == null && _tmpEventResult>0)
            {
                return true;
            }   
            else if(_jinxEventService.GetPlayerEventUserRankInfoById(_eventinstance.id) != null && _jinxEventService.GetPlayerEventUserRankInfoById(_eventinstance.id).result < _tmpEventResult)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }


    /// <summary>
    /// 进入赛季排行榜
    /// </summary>
    private void EnterEventRankPage()
    {
        // Opens the rank page only after the event has started; before that it shows a no-event
        // tip.
        JinxEventInfo _eventinstance = _jinxEventService.GetJinxEventInfoById(int.Parse(basicInfoObj.name));
        // The value returned by FaLaoHuHang.JieFaLaoChang is passed to the DateTime constructor,
        // which treats it as ticks.
        nowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        startTime = DateTime.Parse(_eventinstance.start_time, JinxServerTimeServiceImpl.cultureInfo);
        if (nowTime <= startTime)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("Event_EventListPage_NoEvent_Tips"));
            return;
        }

        int _tmpEventResult = _jinxEventService.GetEventResultHistoryAmount(_eventinstance.id);
        if (_jinxEventService.GetPlayerEventUserRankInfoById(_eventinstance.id) == null && _tmpEventResult < 0)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(
                JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                    .GetLanguage("Event_EventDetailPage_NeedPlayEvent_Tips"));
            return;
        }
        else
        {
            // When the entry is behind the local result and the event is open, the result is
            // uploaded first. On success the method runs again from the top, so every check
            // repeats against the updated data; on failure the network tip is shown.
            if (NeedUpdateScroe && _jinxEventService.GetEventStatus(_eventinstance) == JinxEventStatus.OPEN)
            {
                UpDataEventResult(_tmpEventResult, _eventinstance, success =>
                    {
                        if (success)
                        {
                            EnterEventRankPage();
                        }
                        else 
                        {
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                        }
                    }
                    );
                return;
            }
        }

        // Hides this page and passes the id and IsYestoday to the rank page through the
        // notification data.
        container.SetActive(false);
        Hashtable notiData = new Hashtable();
        notiData.Add(JinxEventListRaceRankController.EVENT_RANK_PAGE_EVENT_ID_KEY, int.Parse(basicInfoObj.name));
        notiData.Add("IsYestoday", IsYestoday);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.SHOW_EVENT_RANK_PAGE, notiData);
        FlurryStatisticsGame.Eventdeatil_ClickRank_times(int.Parse(basicInfoObj.name));
    }

    /// <summary>
    /// Let r be the seconds until endTime minus 180, the same close point the countdown uses. If r
    /// is 60 or less, a tip is shown and nothing starts; if r is between 60 and 600, the
    /// confirmation window opens; if r is 600 or more, the match starts. Example: 400 s until the
    /// end gives r = 220, so the window opens. User data is saved on every path, including offline.
    /// </summary>
    void StartEventMactch()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }
        else
        {
            if 
                ((int)(endTime - nowTime).TotalSeconds - 180 <= 60)
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(
                    JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetLanguage("Event_EventDetailPage_Confirgwindows_Tips"), true, false);
            }
            else
            {
                if ((int) (endTime - nowTime).TotalSeconds - 180 > 60 &&
                    (int) (endTime - nowTime).TotalSeconds - 180 < 600)
                {
                    TimeUpComfirmWindows.gameObject.SetActive(true);
                }
                else
                {
                    ReallyStartEventMactch();
                }
                
            }
        }

        JinxHttpClien.SharedJinxHttpClien().SaveUserData();
    }

    /// <summary>
    /// Reached directly or from the confirmation window; closes that window if it is open. For a
    /// closed or deleted event, it shows a tip and restarts the page timing.
    /// </summary>
    void ReallyStartEventMactch()
    {
        if (TimeUpComfirmWindows.gameObject.activeSelf)
        {
            ClickCloseView();
        }

        JinxEventInfo _theeventInfo = _jinxEventService.GetJinxEventInfoById(int.Parse(basicInfoObj.name));
        JinxEventStatus _eventstatus = _jinxEventService.GetEventStatus(_theeventInfo);
        if (_eventstatus == JinxEventStatus.CLOSED || _eventstatus == JinxEventStatus.DELETE)
        {
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory()
                 .GetQuaviRiaDataService()
                .GetLanguage("Event_EventDetailPage_EVENTFinish__Tips"));

            SetStartEventDetailUITiming();
            return;
        }

        if (JinxServiceFactory.SharedJinxServiceFactory().GetTimeService()
             .IsAfterLastTime(JinxEventListPageController.KEY_EVENT_JOIN_COUNT_JUGDE))            
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetTimeService().SetLastDateTime
                (JinxEventListPageController.KEY_EVENT_JOIN_COUNT_JUGDE, true);
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                .SetEventWatchADCount(JinxUserInfoServiceImpl.eventWatchADMaxTimesAday);

            RestEventJoinCount();  
        }
        
        // Shows the limit tips when the default ZuoLuo's MeiLi, after FaLaoHuHang.JieFaLaoZheng,
        // exceeds limit_atk, or when the score multiplier times 100 exceeds limit_addscroe.
        // Example: a multiplier of 1.5 gives 150, which is over a limit of 120.
        if (FaLaoHuHang.JieFaLaoZheng(
            JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().MeiLi) >
            _theeventInfo.limit_atk || JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                                            .GetScoreMultiplierWithGameStart() * 100 > _theeventInfo.limit_addscroe)
        {
            ShowLimitATKandAddtionTips(_theeventInfo);
        }
        else
        {
            RefreshEventRankBeforStartEvent();
        }
    }

    /// <summary>
    /// Used on page entry: asks for the rank list without requiring new info, and runs Temp
    /// afterwards.
    /// </summary>
    void RefreshEventRankLabEntryDetailPage(Action Temp)
    {
        RefreshEventRank(Temp, false);
    }

    /// <summary>
    /// 进入赛季界面前刷新排行榜
    /// </summary>
    public void RefreshEventRankBeforStartEvent(int _eventid=0)
    {
        // Reads the free join count, the bought ticket count and the watch-ad count from the user
        // info service; the _eventid parameter is not read, and currecteventid is used instead.
        int _mEventTicksNeedCount = m_mgrUserInfo.GetEventCanJoinCount();
        int _mEventTicksHasBuyCount = m_mgrUserInfo.GetEventGoldTicksCount();
        int _mEventTicksHasWatchAdCount = m_mgrUserInfo.GetEventWatchADCount();
        bool isAutumnEvents = false;

        if (_jinxEventService.GetJinxEventInfoById(currecteventid) != null)
        {
            // Events whose id text starts with "9" are flagged; for these, bought tickets alone do
            // not skip the buy window.
            isAutumnEvents = _jinxEventService.GetJinxEventInfoById(currecteventid).id.ToString().StartsWith("9");
        }
        
        //首先判断有没有免费门票可用，有的话省略该界面
        if (_mEventTicksNeedCount > 0 ||(_mEventTicksHasBuyCount>0 && _mEventTicksHasWatchAdCount <= 0 && !isAutumnEvents))
        {
            RefreshEventRank(GetDownRankListInDetailPage, true);
        }
        else
        {
            //门票不够用，则弹出购买门票界面
            if (CanPay)
                JinxCommonPopup.jinxCommonPopupInstance.ShowBuyTicksWindows(currecteventid, StartEventGame, SetBackBtnToClosePage);
            else
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_NeedMoreeEVENTTICKS_Tips"));
        }
    }
    
    /// <summary>
    /// Given to the buy window as the action to run after a purchase; it continues the same path as
    /// the direct branch.
    /// </summary>
    void StartEventGame()
    {
        RefreshEventRank(GetDownRankListInDetailPage, true);
    }

    /// <summary>
    /// For an open event, shows the loading indicator, freezes the buttons and sends an EventResult
    /// as JSON that carries only the event id and user id; the service also receives _callback and
    /// the new-info flag. For any other status, the callback runs at once with no indicator.
    /// </summary>
    void RefreshEventRank(Action _callback,bool iSNeedNewInfo)
    {

        var _eventinstance = _jinxEventService.GetJinxEventInfoById(currecteventid);
        if (_jinxEventService.GetEventStatus(_eventinstance) ==
            JinxEventStatus.OPEN)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
            MyButton.isFreeze = true;
            
            EventResult _tmpEventResult = new EventResult();
            _tmpEventResult.event_id = currecteventid;
            _tmpEventResult.user_id = m_mgrUserInfo.GetJinxUserId();
            
            string _joinInfoJstr = JsonConvert.SerializeObject(_tmpEventResult);
            
            _jinxEventService.GetUserEventRankList(_joinInfoJstr,_callback,iSNeedNewInfo);
            
        }
        else
        {
            if (_callback != null)
            {
                _callback();
            }
        }
    }


    /// <summary>
    /// Spends one free join if any remain, otherwise one bought ticket; if neither is left, it
    /// shows a tip. It then posts the join-count refresh, records the task KPI and statistics,
    /// hides the page and starts the launch coroutine.
    /// </summary>
    void EntryEventGame()
    {
        JinxEventInfo _theeventInfo = _jinxEventService.GetJinxEventInfoById(int.Parse(basicInfoObj.name));

        int _mEventTicksNeedCount = m_mgrUserInfo.GetEventCanJoinCount();
        if (_mEventTicksNeedCount > 0)
        {
            _mEventTicksNeedCount--;
            m_mgrUserInfo.SetEventCanJoinCount(_mEventTicksNeedCount);
        }
        else
        {
            int _mEventTicksHasBuyCount = m_mgrUserInfo.GetEventGoldTicksCount();
            if (_mEventTicksHasBuyCount > 0)
            {
                _mEventTicksHasBuyCount--;
                m_mgrUserInfo.SetEventGoldTicksCount(_mEventTicksHasBuyCount);
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_NeedMoreeEVENTTICKS_Tips");
            }

        }
        
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_EVENT_JOINCOUNT);
        
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_JOIN_DIFFENT_EVENT, 1);
        container.SetActive(false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetFreeCoinGuidePlayTime();
        FlurryStatisticsGame.Sum(GMKeys.K_F_EVT_DETAILS, 1);
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
            .AddJoinEventNewTimes();
        
        StartCoroutine(ShowSwicthSceneLoadingCover(_theeventInfo));
    }


    /// <summary>
    /// Runs as the last step of the rank request. The game is entered only if the service reports
    /// that the event list downloaded successfully; on both paths the indicator is hidden and the
    /// buttons unfreeze.
    /// </summary>
    void GetDownRankListInDetailPage()
    {
        if (_jinxEventService.GetDownLoadingEventListSuccessStatus())
        {
            //数据已加载成功下载
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
            MyButton.isFreeze = false;
            EntryEventGame();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
            MyButton.isFreeze = false;
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }
    }


    /// <summary>
    /// After a 0.1 s wait, returns the pooled rows, replaces the milestone tasks with one task per
    /// progress reward entry, stores the addition mode and sum, records the started event and mode
    /// flags, and then launches the event game.
    /// </summary>
    IEnumerator ShowSwicthSceneLoadingCover(JinxEventInfo eventInstance)
    {
        yield return new WaitForSeconds(.1f);
        CleanObjectFromPool();

        TaskService.SharedTaskService.ReduceEventMilestoneTask();
        for (int i = 0; i < eventInstance.eventLandRankRewardList.Count; i++)
        {
            TaskService.SharedTaskService.AddEventMilestoneTask(_jinxEventService.GetAssignEventTask(
                _jinxEventService.GetEventTaskIdByEventId(eventInstance.id, i)));
        }

        // eventAdditonInfoList must have a first entry whose bonus_modol text parses as an
        // integer.
        _jinxEventService.SetAddtionMode(int.Parse(eventInstance.eventAdditonInfoList[0].bonus_modol));
        _jinxEventService.SetAddtionSum(DetPage_JinxEventDetailAddition.totalAdditionSUM);

        // In mode "1" the stored sum is shifted up by one: a total of 0 or less becomes 1, and a
        // total of 3 becomes 4.
        if (eventInstance.eventAdditonInfoList[0].bonus_modol=="1")
        {
            if (DetPage_JinxEventDetailAddition.totalAdditionSUM <= 0)
            {
                _jinxEventService.SetAddtionSum(1);
            }
            else
            {
                _jinxEventService.SetAddtionSum(DetPage_JinxEventDetailAddition.totalAdditionSUM+1);
            }
        }
        
        _jinxEventService.SetNewStartEventInfo(int.Parse(basicInfoObj.name));
        _jinxEventService.SetEventModeStatus(true);
        _jinxEventService.SetReturnFromResult(false);

        GameStarter.SharedGameStarter.StartJinxEventGame();   
       
    }

    #region 事件瞬间增益（门票系统迭代后该系统下线）


    /// <summary>
    /// Refreshes the addition list state and posts the notification that redraws the footer assets.
    /// </summary>
    private void Callback()
    {
        //更新buff列表状态
        DetPage_JinxEventDetailAddition.RefreshAddtionInfo();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_EVENT_FOOTER_PAGE_ASSET);
    }

   

    #endregion
   
    /// <summary>
    /// Hides the start button for closed or deleted events and parses the start and end times with
    /// the server culture. Stopping the coroutine by name before starting it again keeps only one
    /// countdown running, because it is always started by that same name.
    /// </summary>
    void StartRefreshEventPanelTimeInfo(JinxEventInfo jinxEventInstance)
    {
        
        JinxEventStatus _eventstatus = _jinxEventService.GetEventStatus(jinxEventInstance);
        GobjStartButton.SetActive(!(_eventstatus == JinxEventStatus.CLOSED || _eventstatus == JinxEventStatus.DELETE));
        
        string _corontineName = "RefreshEventPanelTimeInfo";
        StopCoroutine(_corontineName);
        startTime = DateTime.Parse(jinxEventInstance.start_time,JinxServerTimeServiceImpl.cultureInfo);
        endTime = DateTime.Parse(jinxEventInstance.end_time, JinxServerTimeServiceImpl.cultureInfo);
        StartCoroutine(_corontineName);
    }

    /// <summary>
    /// Runs once per second. Before the start it counts down to startTime and keeps the start
    /// button hidden; after the start it counts down to 180 seconds before endTime. When that count
    /// reaches zero, it marks the event closed, updates the labels one last time with the previous
    /// leftTime, and ends.
    /// </summary>
    IEnumerator RefreshEventPanelTimeInfo()
    {
        JinxEventTimeInfo eventtimeinfo= timeinfoObj.transform.GetComponent<JinxEventTimeInfo>();
        bool isClosed = false;
        bool isStart = true;
        string _title = "";
        int leftTime = 0; 
        while (!isClosed)
        {
            nowTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            if (nowTime < startTime)
            {
                _title = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                    .GetLanguage("Event_EventDetailPage_time_start");
                leftTime = (int)(startTime - nowTime).TotalSeconds;
                isStart = false;
            }
            else
            {
                
                isStart = true;
                if (nowTime >= startTime )
                {
                    if((int) (endTime - nowTime).TotalSeconds - 180 > 0)
                    {
						_title = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                            .GetLanguage("Event_EventDetailPage_TimeLEFT_Tips");
                        leftTime =  (int) (endTime - nowTime).TotalSeconds - 180;
                    }
                    else 
                    {
                        isClosed = true;
                    }
                    
                }                
                else 
                {
                    isClosed = true;                   
                }
            }
            // Below one hour, the confirmation window gets an MM:SS text; for example, 754 seconds
            // gives "12:34".
            if (leftTime / 3600 < 1)
            {
                String secondsString = string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}",
                                           (leftTime % 3600) / 60) + ":" + string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", leftTime % 60);
                TimeUpComfirmWindows.transform.GetComponent<JinxEventTimeUpWindowsController>().SetLefTimes(secondsString);
            }

            eventtimeinfo.SetNeedShowTime(isClosed);
            eventtimeinfo.SetLabTimeText(leftTime);
            eventtimeinfo.SetLabTimeTitleText(_title);
            // The start button is visible only after the start and before the close; the single &
            // acts as a plain boolean and here.
            GobjStartButton.SetActive(!(isClosed) & isStart);
            yield return new WaitForSeconds(1);
        }
        
    }
   

    /// <summary>
    /// Hides the time-up confirmation; Start and ReallyStartEventMactch also call this.
    /// </summary>
    void ClickCloseView()
    {
        TimeUpComfirmWindows.SetActive(false);
    }
    #region 赛季引导

    private void CheckEventGuide()
    {
        ClickGuideButton(JinxEventListRaceRankController.GuideEnterEventIndex);
        
    }

    /// <summary>
    /// Moves the guide forward one step per tap: each step sets the text, the highlight and the
    /// scroll target, and binds the next index to this same method. Steps run only until the
    /// rank-step guide is recorded as occurred, and that step bans all three guide indices. The
    /// first step shows every guide child at once, while later steps reveal the first two children
    /// after a delay; once the rank-step guide has occurred, the guide is hidden.
    /// </summary>
    void ClickGuideButton(int _GuideIndex)
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(JinxEventListRaceRankController.GuideEnterEventRankIndex))
        {
            SetEventGuide(_GuideIndex,guideObj.GetComponent<JinxEventGuideWindows>());

            if (_GuideIndex == JinxEventListRaceRankController.GuideEnterEventRankIndex)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(JinxEventListRaceRankController.GuideEnterEventIndex, true);
                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(JinxEventListRaceRankController.GuideEnterEventProcessIndex, true);
                JinxServiceFactory.SharedJinxServiceFactory()
                    .GetNewbieGuideService().BanGuideOccurrence(JinxEventListRaceRankController.GuideEnterEventRankIndex,true);
                FlurryStatisticsGame.Guide_CompleteEvent(FlurryStatisticsGame.Event_Detail_Guide_AddtionItem);
            }

            guideObj.SetActive(true);
            
            if (_GuideIndex != JinxEventListRaceRankController.GuideEnterEventIndex)
            {
                string _corontineName = "Delayshowguide";
                StopCoroutine(_corontineName);
                StartCoroutine(_corontineName,_GuideIndex); 
                
            }
            else
            {
                for (int i = 0; i < guideObj.transform.childCount; i++)
                {
                    guideObj.transform.GetChild(i).gameObject.SetActive(true);
                }
                FlurryStatisticsGame.Guide_CompleteEvent(FlurryStatisticsGame.Event_Detail_Guide_AddtionTitle);
            }
            
          
        }
        else
        {
           
            JinxEventGuideWindows Temptwindow = guideObj.GetComponent<JinxEventGuideWindows>();
            Temptwindow.SetGuangquanShow(0);
            guideObj.SetActive(false);
        }
    }
    
    void SetEventGuide(int _GuideIndex,JinxEventGuideWindows _GuideWindow)
    {
        _GuideWindow.SetGuideInfoText(_GuideIndex);
        _GuideWindow.SetGuideInfoIcon("Player_Icon_Gantanhao");
        _GuideWindow.SetGuangquanShow(_GuideIndex);
        _GuideWindow.SetGuideButtonFunc(_GuideIndex + 1, ClickGuideButton);

        // Adds a SpringPanel if none exists and targets it at the guide's offset, so the detail
        // panel springs toward the highlighted section.
        if (detailObj.GetComponent<SpringPanel>() == null)
        {
            detailObj.AddComponent<SpringPanel>();
        }
        detailObj.GetComponent<SpringPanel>().enabled = true;
        detailObj.GetComponent<SpringPanel>().target = GetGuideClickPos(_GuideIndex);
    }

   
    /// <summary>
    /// The first step uses no offset. The process step uses the addition section's absolute y, and
    /// the rank step uses the progress section's absolute y, each plus EventGuideintervalY; for
    /// example, an addition y of -116 gives 116 + 241 = 357. Any other index returns zero.
    /// </summary>
    Vector3 GetGuideClickPos(int _GuideIndex)
    {
        Vector3 _posAdjust = new Vector3(0, 0, 0);
        switch (_GuideIndex)
        {
                case JinxEventListRaceRankController.GuideEnterEventIndex: 
                    _posAdjust = new Vector3(0, 0, 0);
                break;
                case JinxEventListRaceRankController.GuideEnterEventProcessIndex:
                    _posAdjust = new Vector3(0,Math.Abs(DetPage_JinxEventDetailAddition.transform.localPosition.y)+ EventGuideintervalY, 0);
                    break;
                case JinxEventListRaceRankController.GuideEnterEventRankIndex: 
                    _posAdjust = new Vector3(0, Math.Abs(DetPage_JinxEventDetailProcess.transform.localPosition.y) + EventGuideintervalY, 0);
                    break;
        }
        return _posAdjust;
    }

    /// <summary>
    /// Freezes the buttons, records the guide index, hides the first two guide children for 0.3
    /// seconds, then shows them again and unfreezes.
    /// </summary>
    IEnumerator Delayshowguide(int guideIndex)
    {

        MyButton.isFreeze = true;
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().SetGuideIndex(guideIndex);
        for (int i = 0; i < guideObj.transform.childCount; i++)
        {
            guideObj.transform.GetChild(0).gameObject.SetActive(false);
            guideObj.transform.GetChild(1).gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(.3f);
        guideObj.transform.GetChild(0).gameObject.SetActive(true);
        guideObj.transform.GetChild(1).gameObject.SetActive(true);
        MyButton.isFreeze = false;
    }
    #endregion
    #region 赛季模块解析
    /// <summary>
    /// 弹出排行奖励规则
    /// </summary>
    void ShowRankRule()
    {
        // All three rule methods share one label and one window and differ only in the language
        // key they load.
        Lab_Ruletishi.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventDetailPage_RankRule_Tips");
        SetRuleWindowShow(true);
    }

    void ShowAddtionItemRule()
    {
        Lab_Ruletishi.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventDetailPage_AdditionItemsRule_Tips");
        SetRuleWindowShow(true);
    }
 
    /// <summary>
    /// 弹出关于进度的窗口
    /// </summary>
    void ShowProcessRule()
    {
        Lab_Ruletishi.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventDetailPage_ProcessRule_Tips");
        SetRuleWindowShow(true);
    }

    void CloseRuleWindows()
    {
        SetRuleWindowShow(false);
    }

    /// <summary>
    /// While the rule window is open, the back button closes only that window; closing it points
    /// the back button at closing the whole page again.
    /// </summary>
    void SetRuleWindowShow(bool NeedShow)
    {
        if (NeedShow)
        {
            AlneNorADManager.SetonClickAndBackBth(CloseRuleWindows);       
        }
        else 
        {
            AlneNorADManager.SetonClickAndBackBth(CloseEventDetailPage);        
        }
        RuleWindows.SetActive(NeedShow);
 
    }
    #endregion
    #region 攻击力太高和属性加成过多的提示
    void ShowLimitATKandAddtionTips(JinxEventInfo _cureventInfo)
    {

        // Continuing from the tips runs RefreshEventRankBeforStartEvent; closing them resets the
        // back button.
        JinxCommonPopup.jinxCommonPopupInstance.showtEventLimitTips(_cureventInfo, RefreshEventRankBeforStartEvent, OnCloseLimitATKandAddtionTipsWindow);

    }

    void OnCloseLimitATKandAddtionTipsWindow()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseEventDetailPage);        

    }
    #endregion

    #region 上传用户分数成绩
    /// <summary>
    /// For an open event, builds an EventResult and sends it with the loading indicator shown; the
    /// service receives callBack. Progress and progress_rwded come from the existing rank entry
    /// when there is one; otherwise progress is the current count of the first unfinished milestone
    /// task and progress_rwded stays 0. The nickname defaults to the user id and the icon to the
    /// default icon; each is replaced by nickName or picString from the stored user JSON when
    /// present. For any other status, it shows a tip and reports false.
    /// </summary>
    private void UpDataEventResult(int Score,JinxEventInfo info,System.Action<bool> callBack = null)
    {
        if (_jinxEventService.GetEventStatus(info) ==
            JinxEventStatus.OPEN)
        {
            EventResult _tmpEventResult = new EventResult();
            _tmpEventResult.event_id = info.id;
            _tmpEventResult.user_id = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                .GetJinxUserId();
            EventResult _curUserEventResult = _jinxEventService.GetPlayerEventUserRankInfoById(info.id);
            if (_curUserEventResult != null)
            {
                _tmpEventResult.progress = _curUserEventResult.progress;
            }
            else
            {
                _tmpEventResult.progress = TaskService.SharedTaskService.GetTaskProgressCurrentCount(
                    CheckEventProcessRewardComplete_ID(info));
            }

            _tmpEventResult.result = Score;
            _tmpEventResult.nick_name = _tmpEventResult.user_id;
            _tmpEventResult.pic_string = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService()
                .GetMoRenICON();
            _tmpEventResult.progress_rwded = 0;

            string _mUersInfoJostr = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo();
            if (!string.IsNullOrEmpty(_mUersInfoJostr))
            {
                // Only non-empty text reaches JObject.Parse, which throws on malformed JSON.
                var USerInfoJson = Newtonsoft.Json.Linq.JObject.Parse(_mUersInfoJostr);
                if (USerInfoJson["picString"] != null)
                {
                    _tmpEventResult.pic_string = USerInfoJson["picString"].ToObject<String>();
                }

                if (USerInfoJson["nickName"] != null)
                {
                    _tmpEventResult.nick_name = USerInfoJson["nickName"].ToObject<String>();
                }
            }
            if (_curUserEventResult != null)
            {
                _tmpEventResult.progress_rwded = _curUserEventResult.progress_rwded;
            }

            _tmpEventResult.exts = _jinxEventService.GetPlayerInfo(info.id);
            string _joinInfoJstr = JsonConvert.SerializeObject(_tmpEventResult);
      
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
            _jinxEventService.SaveUserRankScore(_joinInfoJstr,callBack);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory()
                                              .GetQuaviRiaDataService()
                                              .GetLanguage("Event_EventDetailPage_UpScoreFail_Tips"));
            if (callBack != null)
            {
                callBack(false);
            }
        }
    }

    #endregion

    #region 处理需要连续完成的积分奖励
    /// <summary>
    /// Returns the task id of the first progress reward whose task is not complete; if every task
    /// is complete, it returns the id for the last index. Example: with three rewards and only the
    /// first complete, the id for index 1 is returned. With an empty list, the fallback asks for
    /// index -1.
    /// </summary>
    private int CheckEventProcessRewardComplete_ID(JinxEventInfo _jinxEventInfo)
    {
        for (int i = 0; i < _jinxEventInfo.eventLandRankRewardList.Count; i++)
        {
            int _eventtaskId = _jinxEventService.GetEventTaskIdByEventId(_jinxEventInfo.id, i);
            JinxTask _task = _jinxEventService.GetAssignEventTask(_eventtaskId);
            if (TaskService.SharedTaskService.GetTaskIsComplete(_task.id) == false)
            {
                return _eventtaskId;
            }
        }
        return _jinxEventService.GetEventTaskIdByEventId(_jinxEventInfo.id, _jinxEventInfo.eventLandRankRewardList.Count-1);

        
    }
    #endregion
    
    /// <summary>
    /// Applies the yesterday or today colour set to the lines, the thumb and the title lines.
    /// </summary>
    void ChangeColor()
    {
        if (IsYestoday)
        {
            Line.color = LineColorYesay;
            Tumb.color = TumbColorYesay;
            TittleLine01.color = TittleLineColorYestoday;
            TittleLine02.color = TittleLineColorYestoday;
            TittleLine03.color = TittleLineColorYestoday;
            Line_thin01.color = LineThineYestoday;
            Line_thin02.color = LineThineYestoday;
        }
        else
        {
            Line.color = LineColorToday;
            Tumb.color = TumbColorToday;
            TittleLine01.color = TittleLineColorToday;
            TittleLine02.color = TittleLineColorToday;
            TittleLine03.color = TittleLineColorToday;
            Line_thin01.color = LineThineToday;
            Line_thin02.color = LineThineToday;
        }
    }
    
    public void ZhuaYiXiaFangfa()
    {
        ZhuaYiXia.ResetPosition();
    }

    /// <summary>
    /// Removes the pause subscription added in Awake, so the pause event does not reach this
    /// destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        SingleTon<UIListenerData>.ShareSingleTon.GameisPause.RemoveEvent(this);    
    }
}
