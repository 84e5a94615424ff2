/*
 * Keeps the client-side state of timed score events and their leaderboards, and talks to the game
 * server to fill it. A lazily built singleton on a GameObject that survives scene loads holds the
 * event list, sorted by start time, the per-event leaderboards and the player's own entries.
 * PlayerPrefs-style storage keeps local bests, cached ranks, seen flags and milestone tasks.
 * Fetching the list starts a one-at-a-time chain over closed events that checks for a server
 * record and downloads the rank list; for open events without a record, a zero-score entry is
 * saved first. Score uploads refresh the player's own results afterwards, and most requests first
 * wait for a real user id and server info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Core.Kernel;
using Introspective;

/// <summary>
/// Implemented as a MonoBehaviour so that the HTTP helper components can be attached to child
/// objects of its root; SharedJinxEventService builds and hands out the single instance.
/// </summary>
public class JinxEventServiceImpl : MonoBehaviour, JinxEventService
{
    /// <summary>
    /// Caps how many leaderboard rows GetUserEventRankListCallBack keeps per event. Rows from index
    /// 100 on are left out of the list, but the player's own rank is still found and cached from
    /// them.
    /// </summary>
    private const int Event_Group_LimitNum = 100;//活动榜单上限人数

    /// <summary>
    /// Tested with Unity's overloaded bool conversion, so a destroyed component counts as missing
    /// and is rebuilt on the next access.
    /// </summary>
    static JinxEventServiceImpl _sharedInstance;
   /// <summary>
   /// Root of the service hierarchy; ClearsharedInstance destroys it together with the three HTTP
   /// holder children parented under it.
   /// </summary>
   private static GameObject JinxEventServiceObject;//JinxEventService  MonoBehaviour

    /// <summary>
    /// Reset to false when the singleton is built and otherwise changed only through
    /// SetEventModeStatus.
    /// </summary>
    private bool _isEventMode = false;
    //开局活动模式

    //---------------------
    private static GameObject httpGetAllEventListObj;
    /// <summary>
    /// Score saves and the record check in CheckEventResult both attach their JinxHttpPost
    /// components here, and each request adds a new component rather than reusing one.
    /// </summary>
    private static GameObject httpSaveUserRankScoreObj;
    /// <summary>
    /// Only _GetEventRankList posts through this holder.
    /// </summary>
    private static GameObject httpGetUserEventRankListObj;
    //------------http通讯

    private LinkedList<int> allJinxEventsLinkedList = new LinkedList<int>();// 所有活动LinkedList

    /// <summary>
    /// Null until the first list download finishes. SetJinxEventInfoList replaces it wholesale, so
    /// readers such as GetJinxEventInfoById must handle null.
    /// </summary>
    private List<JinxEventInfo> allJinxEvents;// 所有活动详细信息
    /// <summary>
    /// Keyed by event id. Each download replaces the stored list for that event rather than merging
    /// into it.
    /// </summary>
    private Dictionary<int, List<EventResult>> allEventUserRankInfo;// 所有活动用户得分排名详细
    /// <summary>
    /// The player's own entry per event id, written by rank downloads and by
    /// GetUserJoinedEvtResults. A null value is stored when the player is absent from a downloaded
    /// leaderboard.
    /// </summary>
    private Dictionary<int, EventResult> playerEventUserRankInfo;// 玩家自己的活动得分dic分活动

    /// <summary>
    /// Set by SetNewStartEventInfo through an id lookup, so an unknown id leaves it null.
    /// </summary>
    private JinxEventInfo currentUnderJinxEvent = null;//当前正在进行的活动
    /// <summary>
    /// Reset to false when the singleton is built and otherwise changed only through
    /// SetReturnFromResult.
    /// </summary>
    private bool isReturnFromResult = false;//是否从活动结算界面返回

    private YueKaDataManager yueKaManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();
        }
    }

    /// <summary>
    /// On first access it builds the root object and its three HTTP holder children, then marks the
    /// root DontDestroyOnLoad so the whole hierarchy survives scene loads. It adds the component
    /// and resets the status flags, the started event and the rank dictionaries before returning.
    /// Later accesses return the same component until it is destroyed or cleared.
    /// </summary>
    public static JinxEventService SharedJinxEventService
    {
        get
        {
            if (!_sharedInstance)
            {
                JinxEventServiceObject = new GameObject("Default JinxEventService");
                httpGetAllEventListObj = new GameObject( "Default httpGetAllEventListObj");
                httpSaveUserRankScoreObj = new GameObject("Default httpSaveUserRankScoreObj");
                httpGetUserEventRankListObj = new GameObject("Default httpGetUserEventRankListObj");
                httpGetAllEventListObj.transform.parent = JinxEventServiceObject.transform;
                httpSaveUserRankScoreObj.transform.parent = JinxEventServiceObject.transform;
                httpGetUserEventRankListObj.transform.parent = JinxEventServiceObject.transform;


                // Applied to the root only; Unity keeps the parented children alive along with it.
                DontDestroyOnLoad(JinxEventServiceObject);
                _sharedInstance = JinxEventServiceObject.AddComponent(typeof(JinxEventServiceImpl)) as JinxEventServiceImpl;
                _sharedInstance.SetDownLoadingEventListStatus(false);
                _sharedInstance.SetDownLoadingEventRankListStatus(false);
                _sharedInstance.SetDownLoadingEventListSuccessStatus(false);
                _sharedInstance.SetEventModeStatus(false);
                _sharedInstance.SetReturnFromResult(false);
                _sharedInstance.ResetNewStartEventInfo();
                // The rank dictionaries must exist before any rank setter or getter runs, and this
                // is the only place they are created.
                _sharedInstance.InitEventUserRankInfoDic();
                SunnyPlayerPrefs.Flush();
            }

            return _sharedInstance;
        }
    }

    /// <summary>
    /// Drops the singleton and destroys the root, which also destroys the HTTP holders and the
    /// JinxHttpPost components attached to them. The next SharedJinxEventService access builds a
    /// fresh instance with empty caches and a null event list.
    /// </summary>
    public static void ClearsharedInstance()
    {
        _sharedInstance = null;
        Destroy(JinxEventServiceObject);
    }

    /// <summary>
    /// Called from SaveUserRankScore; _GetSelfRankALLEventsSuccess calls GameGate directly instead.
    /// </summary>
    private void ShowCheatPopup(System.String Reason)
    {
        GameGate.sharedInstance.ShowYouCHEATme(Reason);
    }

    // 获取玩家信息
    public string GetPlayerInfo(int EventID = -1,bool _isGetReward = false)
    {
        // SaveGotEventRankPrize passes _isGetReward as true, while the zero-score entry built in
        // CheckEventResultCallBack uses the default of false.
        EventPlayerInfoDetail info = EventPlayerInfoDetail.BuildSelfEventPlayerInfoDetail(EventID, _isGetReward);
        return info.ToExtraDataString();
    }

    /**
     *functionDescription:为内存属性赋值方法，按照活动开始时间，从最新开始排列活动
     */
    private void SetJinxEventInfoList(List<JinxEventInfo> events)
    {
        // The caller's list is sorted in place and then becomes allJinxEvents itself. Milestone
        // tasks are rebuilt on every list change, including the empty list stored after a failed
        // download.
        events.Sort(new JinxEventInfoTimeComparer());
        allJinxEvents = events;

        //生成活动任务
        BuildJinxEventProcessTask(events);
    }
    /**
     *functionDescription:获取当前存储JinxEventInfo对象集合
     *return:当前存储JinxEventInfo对象集合
     */
    public List<JinxEventInfo> LoadLocalAllEvents()
    {
        return allJinxEvents;
    }
    /// <summary>
    /// The loop never stops early, so if two events share an id the later one in the current list
    /// order wins. Returns null before the first download or when the id is absent.
    /// </summary>
    public JinxEventInfo GetJinxEventInfoById(int eventId)  //按照ID获取活动详细资料
    {
        JinxEventInfo resultInstance = null;
        if (allJinxEvents != null)
        {
            for (int i = 0; i < allJinxEvents.Count; i++)
            {
                if (allJinxEvents[i].id == eventId)
                {
                    resultInstance = allJinxEvents[i];
                }
            }
        }
        return resultInstance;
    }
    /// <summary>
    /// Creates both rank dictionaries empty and clears the started event. It is called once, from
    /// SharedJinxEventService.
    /// </summary>
    private void InitEventUserRankInfoDic()
    {
        allEventUserRankInfo = new Dictionary<int, List<EventResult>>();
        playerEventUserRankInfo = new Dictionary<int, EventResult>();
        ResetNewStartEventInfo();
    }
    /// <summary>
    /// A leaderboard is filed under the event id of its first row. An empty list changes nothing,
    /// so the player's own entry from the same download is dropped in that case too.
    /// </summary>
    private void SetEventUserRankInfo(List<EventResult> eventUserRankInfo, EventResult _playerEventUserRankInfo)
    {
        if (eventUserRankInfo.Count > 0)
        {
            if (!allEventUserRankInfo.ContainsKey(eventUserRankInfo[0].event_id))
            {
                allEventUserRankInfo.Add(eventUserRankInfo[0].event_id, eventUserRankInfo);
            }
            else
            {
                allEventUserRankInfo[eventUserRankInfo[0].event_id] = eventUserRankInfo;
            }

            if (!playerEventUserRankInfo.ContainsKey(eventUserRankInfo[0].event_id))
            {
                playerEventUserRankInfo.Add(eventUserRankInfo[0].event_id, _playerEventUserRankInfo);
            }
            else
            {
                playerEventUserRankInfo[eventUserRankInfo[0].event_id] = _playerEventUserRankInfo;
            }
        }
    }
    /// <summary>
    /// Stores or replaces one own-result entry by its event_id; the leaderboard dictionary is not
    /// touched.
    /// </summary>
    private void SetUserSelfRankInfo(EventResult _playerEventUserRankInfo)
    {
        if (!playerEventUserRankInfo.ContainsKey(_playerEventUserRankInfo.event_id))
        {
            playerEventUserRankInfo.Add(_playerEventUserRankInfo.event_id, _playerEventUserRankInfo);
        }
        else
        {
            playerEventUserRankInfo[_playerEventUserRankInfo.event_id] = _playerEventUserRankInfo;
        }
    }
    // 获取某活动用户排名详细集合
    public List<EventResult> GetEventUserRankInfoById(int eventId)
    {
        List<EventResult> tempList = null;
        if (allEventUserRankInfo.TryGetValue(eventId, out tempList))
        {
            return tempList;
        }
        return null;
    }
    /// <summary>
    /// A null result means either no entry or a null stored from a download that did not contain
    /// the player. Callers such as CheckisHaveReward treat both as not having taken part.
    /// </summary>
    public EventResult GetPlayerEventUserRankInfoById(int eventId)
    {
        EventResult tempEventResult = null;
        if (playerEventUserRankInfo.TryGetValue(eventId, out tempEventResult))
        {
            return tempEventResult;

        }
        return null;
    }
    // 根据当前用户时间获取某活动的状态
    public JinxEventStatus GetEventStatus(JinxEventInfo jinxEventInstance)
    {

        // The current time comes from the server time service, passed through
        // FaLaoHuHang.JieFaLaoChang and used as ticks for the DateTime. The four event times are
        // parsed with the shared cultureInfo, and a malformed string throws FormatException.
        DateTime currentDate = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        DateTime showDate = DateTime.Parse(jinxEventInstance.show_time, JinxServerTimeServiceImpl.cultureInfo);
        DateTime openDate = DateTime.Parse(jinxEventInstance.start_time, JinxServerTimeServiceImpl.cultureInfo);
        DateTime closeDate = DateTime.Parse(jinxEventInstance.end_time, JinxServerTimeServiceImpl.cultureInfo);
        DateTime eraseDate = DateTime.Parse(jinxEventInstance.delet_time, JinxServerTimeServiceImpl.cultureInfo);

        // The checks follow the window order show, start, end, delete. For example, a current time
        // after end but before delete yields CLOSED, and any time past delete yields DELETE.
        if (currentDate < showDate)
        {
            return JinxEventStatus.NOT_IN_WINDOW;
        }
        else if (currentDate < openDate && currentDate > showDate)
        {
            return JinxEventStatus.PRE_OPEN;
        }
        else if (currentDate > openDate && currentDate < closeDate)
        {
            return JinxEventStatus.OPEN;
        }
        else if (currentDate > closeDate && currentDate < eraseDate)
        {
            return JinxEventStatus.CLOSED;
        }
        return JinxEventStatus.DELETE;
    }
    //-- 单机API（本地计算绑定局内成绩) 


    /// <summary>
    /// 本机活动结果缓存，用户参加了活动，并取得开局限定局内成绩，并通关后，存储该活动的累计取得的最高成绩
    /// 无联网计算参加活动排名，联网状况下获取服务器排名数据
    /// </summary>
    private static string JINX_EVENT_LOCAL_RESULT_KEY
    {
        // Prefix only; each event's local best is stored under this prefix followed by the event
        // id's digits.
        get { return GMKeys.K_EVT_RESULT; }
    }
    //存储活动取得最高分最好成绩
    public void SetEventResultHistoryAmount(int resultAmount,int eventId)
    {
        // Zero or negative amounts are ignored and leave any stored value as it is. A positive
        // amount overwrites the stored value without comparing against it.
        if (resultAmount > 0)
        {
            SunnyPlayerPrefs.SetInt(JINX_EVENT_LOCAL_RESULT_KEY + eventId.ToString(), resultAmount,true);
        }
    }
    //玩家参加活动取得的历史最高分  
    public int GetEventResultHistoryAmount(int eventId)
    {
        // Returns -1 when nothing is stored. Callers can tell this apart from a real score because
        // SetEventResultHistoryAmount writes only positive values.
        if (!SunnyPlayerPrefs.HasKey(JINX_EVENT_LOCAL_RESULT_KEY + eventId.ToString()))
        {
            return -1;
        }

        return SunnyPlayerPrefs.GetInt(JINX_EVENT_LOCAL_RESULT_KEY + eventId.ToString());
    }
    //删除已经绑定了服务器的记录
    public void CleanEventResultHistoryAmountKEY(int eventId)
    {
        // Called after a successful upload, for each closed event after a list download, and when
        // the server already holds a better result. Afterwards GetEventResultHistoryAmount returns
        // -1.
        SunnyPlayerPrefs.DeleteKey((JINX_EVENT_LOCAL_RESULT_KEY + eventId.ToString()),true);
    }

    //========================================================
    private static string JINX_EVENT_SELF_RANK_KEY
    {
        get { return GMKeys.KET_T_; }
    }
    //缓存玩家自己的排名 
    private void SetEventRank(int selfRank, int eventId,bool canflush = false)
    {
        // GetUserEventRankListCallBack writes a 1-based rank here, taken from the row position
        // plus one, with canflush false.
        SunnyPlayerPrefs.SetInt(JINX_EVENT_SELF_RANK_KEY + eventId.ToString(), selfRank, canflush);
    }
    //获取本机缓存的玩家排名
    public int GeEventRank(int eventId)
    {
        // Returns -1 when no rank is cached; CheckisHaveReward treats any rank of zero or below as
        // not eligible.
        if (!SunnyPlayerPrefs.HasKey(JINX_EVENT_SELF_RANK_KEY + eventId.ToString()))
        {
            return -1;
        }

        return SunnyPlayerPrefs.GetInt(JINX_EVENT_SELF_RANK_KEY + eventId.ToString());
    }
    //删除缓存的玩家排名 
    private void DeletLocalEventRank(int eventId)
    {
        // CheckisHaveReward uses this to drop a cached rank when the player has no own entry for a
        // closed event.
        SunnyPlayerPrefs.DeleteKey((JINX_EVENT_SELF_RANK_KEY + eventId.ToString()),true);
    }
    /// <summary>
    /// 是否有新活动
    /// </summary>
    /// <returns></returns>
    public bool CheckHaveNewEvent()
    {
        // Stops at the first event that CheckEventNewFromEventInfo flags, and returns false before
        // the event list has been downloaded.
        bool isNew = false;
        List<JinxEventInfo> all = this.LoadLocalAllEvents();
        if (all != null)
        {
            for (int i = 0; i < all.Count; i++)
            {
                if (CheckEventNewFromEventInfo(all[i]))
                {
                    isNew = true;
                    break;
                }
            }
        }
        return isNew;
    }

    //通过活动ID判断是否有新活动
    public bool CheckEventNewFromEventInfo(JinxEventInfo CurEvent)
    {
        bool _EventIsNew = false;
        // Several conditions must hold. The player's figure for the event type must reach
        // event_type_count, and the player must have no own entry for the event. Either the daily
        // new flag must be unset or the unlock effect must be unseen, and the event must be OPEN.
        // Example: a TOTALCOMBO event needing 50, with the player at 80, no entry and an unseen
        // unlock effect, is new while OPEN.
        JinxEventType CurrentEventType = GetEventTypeName(CurEvent.event_type);
        //玩家当前状态
        int CurEventTypePlayer = GetCurrectPlayerTiaojianInSpecialEventType(CurrentEventType);
        //判定条件
        int NeedShowNewNum = CurEvent.event_type_count;
        if (CurEventTypePlayer >= NeedShowNewNum && GetPlayerEventUserRankInfoById(CurEvent.id) == null)
        {
           
            // GetIsSawEventNewToday can clear its stored flag as a side effect, so evaluating this
            // check may write to storage.
            if (!GetIsSawEventNewToday() || !GetIsSawUnlockTeXiao(CurEvent.id))
            {
              
                // The status check runs last, so the date parsing in GetEventStatus only happens
                // once the other conditions pass.
                if (GetEventStatus(CurEvent) == JinxEventStatus.OPEN)
                {
                    _EventIsNew = true;
                }
            }
        }
        return _EventIsNew;
    }
    public bool CheckIsNewUnlockEvent(JinxEventInfo CurEvent)
    {
        
        // Unlike CheckEventNewFromEventInfo, this ignores event status, the daily flag and any
        // existing own entry. For types whose figure lookup returns -1, only events with
        // event_type_count of -1 or less count as unlocked.
        JinxEventType CurrentEventType = GetEventTypeName(CurEvent.event_type);
        
        //判定条件
        int NeedShowNewNum = CurEvent.event_type_count;
        
        return (!GetIsSawUnlockTeXiao(CurEvent.id) && (GetCurrectPlayerTiaojianInSpecialEventType(CurrentEventType) >= NeedShowNewNum)) ;
    }
    /// <summary>
    /// 检测是否轮到玩家领取活动奖励
    /// </summary>
    /// <returns></returns>
    public bool CheckisHaveReward(bool _isLandReward = true)
    {
        // Requires function s011 to be open and an event list to be loaded. It then looks for a
        // CLOSED event whose leaderboard was downloaded after closing and whose reward is not yet
        // marked as taken.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s011") && LoadLocalAllEvents() != null)
        {
            List<JinxEventInfo> all = LoadLocalAllEvents();
            for (int i = 0; i < all.Count; i++)
            {
                if (GetEventStatus(all[i]) == JinxEventStatus.CLOSED)
                {
                    // Both guards read stored data: the finished-download flag written by
                    // GetUserEventRankListCallBack, and the first exts field of the player's own
                    // entry.
                    if (GetDownLoadEventRankStatusAfterEventFinished(all[i].id) && !GetJinxEventRankPrizeIsGetReward(all[i].id))
                    {
                        
                        // With no own entry the player did not take part, so the cached rank is
                        // deleted and the event is skipped.
                        if (GetPlayerEventUserRankInfoById(all[i].id) == null)
                        {
                            DeletLocalEventRank(all[i].id);
                            continue;
                        }
                        int rank = GeEventRank(all[i].id);
                        List<EventFinalRankReward> eventFinalRankRewardList = all[i].eventFinalRankRewardList;
                        int length = eventFinalRankRewardList.Count;
                        // The last reward tier's end_num is the lowest eligible rank. With a last
                        // end_num of 50, a cached rank of 37 returns true, while 51 or the
                        // missing-rank value -1 does not.
                        if (rank <= eventFinalRankRewardList[length - 1].end_num && rank > 0)
                        {
                            
                             return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    private static string JINX_DOWNLOAD_EVENT_RANK_STATUS_AFTER_FINISHED_KEY
    {
        get { return GMKeys.KET_IDT_; }
    }
    //设置活动是否结束后下载过排名
    private void SetDownLoadEventRankStatusAfterEventFinished(int eventId, bool _bool)
    {
        // Set to true when a rank list arrives for an event that is already CLOSED.
        // CheckisHaveReward requires it, so rewards are judged only on a leaderboard fetched after
        // the close.
        SunnyPlayerPrefs.SetBool(JINX_DOWNLOAD_EVENT_RANK_STATUS_AFTER_FINISHED_KEY + eventId.ToString(), _bool,false);
    }
    //判断活动是否结束后下载过排名
    public bool GetDownLoadEventRankStatusAfterEventFinished(int eventId)
    {
        if (!SunnyPlayerPrefs.HasKey(JINX_DOWNLOAD_EVENT_RANK_STATUS_AFTER_FINISHED_KEY + eventId.ToString()))
        {
            return false;
        }
        return SunnyPlayerPrefs.GetBool(JINX_DOWNLOAD_EVENT_RANK_STATUS_AFTER_FINISHED_KEY + eventId.ToString());
    }

    public void SetEventModeStatus(bool _bool)
    {
        _isEventMode = _bool;
    }
    public bool GetEventModeStatus()
    {
        return _isEventMode;
    }

    //set
    public void SetNewStartEventInfo(int eventId)
    {
        currentUnderJinxEvent = this.GetJinxEventInfoById(eventId);
    }
    //get
    public JinxEventInfo GetNewStartEventInfo()
    {
        return currentUnderJinxEvent;
    }
    //reset
    public void ResetNewStartEventInfo()
    {
        currentUnderJinxEvent = null;
    }
    //从结算界面回到MainMenu
    public void SetReturnFromResult(bool _bool)
    {
        isReturnFromResult = _bool;
    }
    public bool GetReturnFromResult()
    {
        return isReturnFromResult;
    }

    //是否在下载活动列表
    private bool isDownloadingEventListStatus;
    /// <summary>
    /// Set true only when the list POST is sent. It is cleared on every outcome of
    /// GetAllEventListCallBack, including through SetAllEventList.
    /// </summary>
    private void SetDownLoadingEventListStatus(bool isDownloading)
    {
        isDownloadingEventListStatus = isDownloading;
    }
    public bool GetDownLoadingEventListStatus()
    {
        return isDownloadingEventListStatus;
    }
    //下载活动列表是否成功，因为下载是异步，所以需要设置这标记给外部获取
    private bool isSuccessDownEvetList;
    /// <summary>
    /// Reset to false when a list request starts and set true only in SetAllEventList. Polling
    /// callers can therefore tell an error reply or a failed request, which leave it false, from a
    /// parsed list.
    /// </summary>
    public void SetDownLoadingEventListSuccessStatus(bool isSuccess)
    {
        isSuccessDownEvetList = isSuccess;
    }
    public bool GetDownLoadingEventListSuccessStatus()
    {
        return isSuccessDownEvetList;
    }
    //是否在下载活动排名
    private bool isDownEventRankList;
    /// <summary>
    /// Raised by _GetEventRankList before each rank POST and cleared by
    /// GetUserEventRankListCallBack on both success and failure. With several chained requests it
    /// reflects only the latest one.
    /// </summary>
    private void SetDownLoadingEventRankListStatus(bool isDownloading)
    {
        isDownEventRankList = isDownloading;
    }
    public bool GetDownLoadingEventRankListStatus()
    {
        return isDownEventRankList;
    }




    /**
     *functionDescription:请求活动基本信息;
     */
    public void GetAllEventList()
    {
        // If the user id is empty or "-1", the real id is fetched first and the call retried. If
        // the server URL still contains the loopback host, server info is fetched and the call
        // retried. Only when both checks pass is the list request posted. A failed fetch runs the
        // wrapper's failure delegate, which shows the network popup.
        String userIdNow = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if(String.IsNullOrEmpty(userIdNow) || userIdNow == "-1")
        {
            GetTheRealUserID(delegate{
                GetAllEventList();
            });
        }else{
            if(!EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                // Downloading is set to true and success to false before posting, so polling
                // during the request sees an unfinished download that has not succeeded.
                SetDownLoadingEventListStatus(true);
                SetDownLoadingEventListSuccessStatus(false);
                WWWForm formData = new WWWForm();
                formData.AddField("eventListJsonform", "");
                // A new JinxHttpPost component is added to the holder for each request; its
                // callback receives the response text and a success flag.
                httpGetAllEventListObj.AddComponent<JinxHttpPost>().StartPostData("/Jinx/EventServlet/GetAllEventInfoServlet", formData, GetAllEventListCallBack);
            }else{
                GetSvInfo(()=>{
                    GetAllEventList();
                });
            }
        }
    }

    public void SetAllEventList(JObject jdata)
    {
        List<JinxEventInfo> events = new List<JinxEventInfo>();
        // The reply is a flat object: index gives the count, and entries are named event0, event1
        // and so on. An entry whose text is empty is skipped, so index 3 with event1 empty yields
        // events from event0 and event2. A key missing below index gives a null token, and calling
        // ToString on it throws.
        int localIndex = (int)jdata["index"];
        JToken jsonStr = null;
        for (int i = 0; i < localIndex; i++)
        {
            jsonStr = jdata["event" + i];
            if (jsonStr.ToString() != "")
            {
                JinxEventInfo jinxEventInfo = (JinxEventInfo)jsonStr.ToObject(typeof(JinxEventInfo));
                events.Add(jinxEventInfo);
            }
        }
        // After the list is stored and sorted, the flags switch to success and not downloading.
        // CheckFinishedEventIsGetRank then starts the closed-event rank chain and posts the
        // completion notification.
        this.SetJinxEventInfoList(events);
        SetDownLoadingEventListSuccessStatus(true);
        SetDownLoadingEventListStatus(false);
        CheckFinishedEventIsGetRank();
    }
    private void GetAllEventListCallBack(string result, bool status)
    {
        // A parsed reply that has any code field is treated as a server error. The previous list
        // is kept, the success flag stays false and the completion notification is still posted.
        if (status && result != "")
        {
            JObject retJsonObject = JObject.Parse(result);
            if (retJsonObject["code"] != null)
            {
                SetDownLoadingEventListStatus(false);
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.DOWNLOAD_EVENT_INFO_LIST_COMPLETE_KEY);
                return;
            }
            this.SetAllEventList(retJsonObject);
        }
        else
        {
            // A failed or empty response replaces the list with an empty one, which also rebuilds
            // the milestone tasks with no events.
            this.SetJinxEventInfoList(new List<JinxEventInfo>());
            SetDownLoadingEventListStatus(false);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.DOWNLOAD_EVENT_INFO_LIST_COMPLETE_KEY);
        }
    }

    //下次打开游戏等级菜单查看历史档案的活动排名
    private void CheckFinishedEventIsGetRank()
    {
        // Rebuilds the queue of CLOSED event ids in current list order and clears each one's local
        // best. Events in other states are left alone.
        allJinxEventsLinkedList = new LinkedList<int>();
        if (allJinxEvents != null)
        {
            for (int x = 0; x < allJinxEvents.Count; x++)
            {
                if ((GetEventStatus(allJinxEvents[x]) == JinxEventStatus.CLOSED))
                {
                    allJinxEventsLinkedList.AddLast(allJinxEvents[x].id);
                    //当单机记录等于0，设置为-1
                    this.CleanEventResultHistoryAmountKEY((allJinxEvents[x].id));
                 }
            }

        }
        // The chain is asynchronous, so the notification below is posted once the first request
        // has started. It does not wait for the queued rank downloads to finish.
        GetFinishedEventRank();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.DOWNLOAD_EVENT_INFO_LIST_COMPLETE_KEY);
    }

    /**
     * 开局前文件时间获取已经结束的活动排名
     * gm_gameevent_result 表   玩家成绩
     * gm_gameevent_info  表    活动详细资料
     * 
     **/
    private void GetFinishedEventRank()
    {
        if (allJinxEventsLinkedList != null)
        {
            if (allJinxEventsLinkedList.Count > 0)
            {
                // Takes one id from the front of the queue per call and recurses from the request
                // callback, so closed events are fetched strictly one after another; an empty
                // queue ends the chain. Downstream, only event_id is read from this serialised
                // EventResult.
                string eventResultString = JsonConvert.SerializeObject(new EventResult
                {
                    event_id = allJinxEventsLinkedList.First.Value,
                    user_id = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId()
                });
                
                // Removing the id before the request means the recursive call from the callback
                // picks the next id rather than the same one.
                allJinxEventsLinkedList.RemoveFirst();

                // isNeedNew is true, but the queued events were CLOSED when queued, so the
                // zero-score entry path, which requires OPEN, is not taken for them.
                GetUserEventRankList(eventResultString, delegate ()
                {
                    GetFinishedEventRank();
                },true);
            }
        }

    }

    /// <summary>
    /// 开局时查询玩家开局类型
    /// </summary>
    /// <returns></returns>
    private String PlayerTRAVAL()
    {
        // Maps the start score multiplier times 100, converted to an int, onto bands 1 to 23,
        // which are sent as the checkpoint field of score uploads. Example: a multiplier of 12.3
        // gives 1230, which is below 2000 and returns "2". A multiplier of 225.0 gives 22500,
        // which fails the 22500 test and returns "12". Values of 80000 or more return "23".
        int point = System.Convert.ToInt32(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetScoreMultiplierWithGameStart() * 100f);
       
        if (point < 1000)
        {
            return "1";
        }
        else if (point < 2000)
        {
            return "2";
        }
        else if (point < 5000)
        {
            return "3";
        }
        else if (point < 7000)
        {
            return "4";
        }
        else if (point < 9000)
        {
            return "5";
        }
        else if (point < 11000)
        {
            return "6";
        }
        else if (point < 13000)
        {
            return "7";
        }
        else if (point < 15000)
        {
            return "8";
        }
        else if (point < 19000)
        {
            return "9";
        }else if (point < 22000)
        {
            return "10";
        }
        else if (point < 22500)
        {
            return "11";
        }
        else if (point < 23000)
        {
            return "12";
        }
        else if (point < 23500)
        {
            return "13";
        }
        else if (point < 24000)
        {
            return "14";
        }
        else if (point < 24500)
        {
            return "15";
        }
        else if (point < 25000)
        {
            return "16";
        }
        else if (point < 30000)
        {
            return "17";
        }
        else if (point < 35000)
        {
            return "18";
        }
        else if (point < 40000)
        {
            return "19";
        }
        else if (point < 50000)
        {
            return "20";
        }else if (point < 60000)
        {
            return "21";
        }
        else if (point < 80000)
        {
            return "22";
        }
        return "23";
    }
       /// <summary>
    /// 活动排名打榜表
    /// </summary>
    /// <param name="EventResultString">活动ID+汉化后的昵称+累计历史最高分</param>
    /// <param name="callBack"></param>
    public void SaveUserRankScore(string EventResultString, Action<bool> callBack = null)
    {

        // If GetisTuFei or isShaBi returns true, ShowCheatPopup is called with a reason and the
        // method returns without calling callBack.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetisTuFei())
        {
            ShowCheatPopup("Weapon9999");
            return;
        }
        if (JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().isShaBi())
        {
            ShowCheatPopup("Equip9999");
            return;
        }
        String userIdNow = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        
        if (String.IsNullOrEmpty(userIdNow) || userIdNow == "-1")
        {
            GetTheRealUserID(delegate () {
                SaveUserRankScore(EventResultString, callBack);
            });
        }
        else
        {
            if (!EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                String deserializedShijianFun = PlayerTRAVAL();
                WWWForm formData = new WWWForm();
                // The whole SunnyPlayerPrefs serialised state is passed through
                // SecretKeyFactory.DESEnCode and sent as userData, along with the event result
                // JSON and the PlayerTRAVAL band.
                string savingStateJSON = SunnyPlayerPrefs.GetSerializedOutput();
                formData.AddField("userData", SecretKeyFactory.DESEnCode(savingStateJSON));
                formData.AddField("EventResult", EventResultString); //上传的json数据参数
                formData.AddField("checkpoint", deserializedShijianFun);
                httpSaveUserRankScoreObj.AddComponent<JinxHttpPost>().StartPostData("/Jinx/EventServlet/SaveEventResultServlet", formData,
                    (string result, bool status) =>
                    {
                        // Success needs both a transport success and an isSucesse field that
                        // parses as true. A missing or empty field counts as failure, and a
                        // non-boolean value throws into the outer catch, which reports false.
                        try
                        {
                            bool statusNow = false;
                            if (status)
                            {
                                JObject retJsonObject = JObject.Parse(result);

                                if (retJsonObject["isSucesse"] != null)
                                {
                                    if (retJsonObject["isSucesse"].ToObject<string>() != "")
                                    {
                                        statusNow = bool.Parse(retJsonObject["isSucesse"].ToObject<string>());
                                    }
                                }
                            }
                            // On success, the local best for the uploaded event is cleared and the
                            // player's joined results are fetched again. callBack is passed along
                            // and runs only when that fetch finishes, through
                            // m_cs_GetUserselefCallBack.
                            if (statusNow)
                            {
                                
                                String userIdNow1 = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                                    //清掉本地缓存
                                if (!string.IsNullOrEmpty(EventResultString))
                                {

                                    JObject jobjD = null;
                                    try
                                    {
                                        jobjD = JObject.Parse(EventResultString);
                                    }
                                    catch (Exception ex)
                                    {
                                        Debug.Log("ex===" + ex);
                                    }
                                    if (jobjD!=null && jobjD["event_id"] != null)
                                    {
                                        // event_id is read as text and parsed, so both numeric and
                                        // quoted ids work. A JSON parse failure just above is
                                        // logged and this cleanup skipped, but the refresh below
                                        // still runs.
                                        CleanEventResultHistoryAmountKEY(int.Parse(jobjD["event_id"].ToObject<string>()));
                                    }
                                }
                                // Refreshes the own entries for every event, not just the uploaded
                                // one, using the user id read after the upload.
                                GetUserJoinedEvtResults(userIdNow1, callBack);
                            }
                            else
                            {
                                // On failure, callBack runs at once with false. Then, if the
                                // server-side own entry already beats the local best, the local
                                // best is cleared. Example: a stored own result of 120 against a
                                // local best of 90 clears the key, while 80 against 90 keeps it
                                // for a later upload.
                                if (callBack != null)
                                {
                                    callBack(statusNow);
                                }
                                if (!string.IsNullOrEmpty(EventResultString))
                                {
                                    //这样可以保证至少最差结果的时候，排名可以准确。
                                    //结算时必须存  result放击破数最高值，不要用为0了。
                                    JObject jobjD = JObject.Parse(EventResultString);
                                    if (jobjD != null && jobjD["event_id"] != null)
                                    {
                                        int tempEventId = int.Parse(jobjD["event_id"].ToObject<string>());
                                        if (GetPlayerEventUserRankInfoById(tempEventId) != null)
                                        {
                                            if (GetPlayerEventUserRankInfoById(tempEventId).result > GetEventResultHistoryAmount(tempEventId))
                                            {
                                                CleanEventResultHistoryAmountKEY(tempEventId);
                                            }
                                        }
                                    }
                                }

                            }

                        }
                        catch (Exception ex)
                        {
                            Debug.Log("ex===" + ex);
                            if (callBack != null)
                            {
                                callBack(false);
                            }
                        }
                    });
            }else{
                GetSvInfo(()=>{
                    SaveUserRankScore(EventResultString, callBack);
                });
            }
        }
    }

    //请求当前活动排名情况
    public void GetUserEventRankList(string EventResultString, Action callback = null, bool isNeedNew = true)
    {
        // With no usable user id, or an empty result string, it just runs callback. Otherwise only
        // event_id is taken from the JSON, and the record check starts with callback and isNeedNew
        // passed through to CheckEventResultCallBack.
        String userIdNow = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        
        if (!String.IsNullOrEmpty(userIdNow) && !"-1".Equals(userIdNow) )
        {
            if (EventResultString != "")
            {
                JObject jobjD = JObject.Parse(EventResultString);
                CheckEventResult(int.Parse(jobjD["event_id"].ToObject<string>()), userIdNow, CheckEventResultCallBack,callback,isNeedNew);
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }
        else
        {
            if (callback != null)
            {
                callback();
            }
        }
    }



    /// <summary>
    /// Asks the server whether the user already has a record for the event. The isSucesse flag,
    /// which is false when missing or empty, goes to callFunc along with the event id, callBack and
    /// isNeedNew. A failed request skips callFunc and runs callBack directly, so chained work
    /// continues.
    /// </summary>
    private void CheckEventResult(int event_id, string user_id, Action<bool, int, Action, bool> callFunc, Action callBack = null, bool isNeedNew = true)
    {
        String userIdNow = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        
        if (String.IsNullOrEmpty(userIdNow) || userIdNow == "-1")
        {
            GetTheRealUserID(delegate () {
                CheckEventResult(event_id, user_id, callFunc, callBack);
            });
        }
        else
        {
            if (!EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                WWWForm formData = new WWWForm();
                formData.AddField("event_id", event_id);
                formData.AddField("user_id", user_id);
                httpSaveUserRankScoreObj.AddComponent<JinxHttpPost>().StartPostData("/Jinx/EventServlet/GetEventResult",
                    formData, (string result, bool status) =>
                    {
                        if (status)
                        {
                            bool statusNow = false;
                            JObject retJsonObject = JObject.Parse(result);
                            if (retJsonObject["isSucesse"] != null)
                            {
                                if (retJsonObject["isSucesse"].ToObject<string>() != "")
                                {
                                    statusNow = bool.Parse(retJsonObject["isSucesse"].ToObject<string>());
                                }
                            }
                            if (callFunc != null)
                            {
                                callFunc(statusNow, event_id, callBack, isNeedNew);
                            }
                        }
                        else
                        {
                            if (callBack != null)
                            {
                                callBack();
                            }
                        }
                    });

            }else{
                GetSvInfo(()=>{
                    CheckEventResult(event_id, user_id, callFunc, callBack);
                });
            }
        }
    }
    /// <summary>
    /// 判断打榜表记录是否为0,如果为0说明这个玩家第一次参加这个活动，并未存入过排行榜，此时调用保存排行榜方法。
    /// </summary>
    private void CheckEventResultCallBack(bool _blState, int event_id, Action callBack = null, bool isNeedNew = true)
    {
        String savedUserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
       

        // An existing record goes straight to the leaderboard download.
        if (_blState)
        {
            _GetEventRankList(event_id, savedUserId, callBack);
        }
        else
        {
            JinxEventInfo CurrentJieciEvent = GetJinxEventInfoById(event_id);
            // A missing record on an OPEN event with isNeedNew set leads to saving a zero-result
            // entry first; in every other case callBack runs at once.
            if (GetEventStatus(CurrentJieciEvent) == JinxEventStatus.OPEN  & isNeedNew)
            {
                // The entry starts with result, progress and saved reward progress all at 0. Its
                // exts come from GetPlayerInfo with the reward flag left false.
                EventResult _eventResult = new EventResult();
                _eventResult.event_id = event_id;
                _eventResult.user_id = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                _eventResult.result = 0;
                _eventResult.progress = 0;
                _eventResult.SaveRwdedProgress(0);
                _eventResult.exts = GetPlayerInfo(event_id);

                string jsonData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo();
                
                if (!string.IsNullOrEmpty(jsonData))
                {
                    JObject jobjD = JObject.Parse(jsonData);

                    // The nickname falls back to "Guest" when the field is missing or empty.
                    if (jobjD["nickName"] != null )
                    {
                        if(jobjD["nickName"].ToObject<string>() != ""){
                            _eventResult.nick_name = jobjD["nickName"].ToObject<string>();
                        }else{
                            _eventResult.nick_name = "Guest";
                        }
                    }
                    else
                    {
                        _eventResult.nick_name = "Guest";

                    }
                    if (jobjD["picString"] != null )
                    {
                        if(jobjD["picString"].ToObject<string>() != ""){
                            _eventResult.pic_string = jobjD["picString"].ToObject<string>();
                        }
                    }
                    // The stored picString is kept only when it starts with the letter a.
                    // Otherwise, including when it is absent, the icon from GetMoRenICON(0) is
                    // used.
                    if (_eventResult.pic_string == null || !_eventResult.pic_string.StartsWith("a"))
                    {
                        _eventResult.pic_string = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON(0);
                        
                    }
                    // The save callback ignores its success flag, so the leaderboard is fetched
                    // even after a failed save. After a successful save it runs only once the
                    // joined-results refresh completes.
                    string jsonData2 = JsonConvert.SerializeObject(_eventResult);
                    this.SaveUserRankScore(jsonData2, (bool bl)=>{
                        _GetEventRankList(event_id, savedUserId, callBack);
                    });
                }
            }
            else
            {
                if (callBack != null)
                {
                    callBack();
                }
            }

        }
    }

    /// <summary>
    /// Uses the same user id and server-info gating as the other requests. It then raises the
    /// rank-download flag and posts for the event's leaderboard, passing the event id and callback
    /// through to GetUserEventRankListCallBack.
    /// </summary>
    private void _GetEventRankList(int event_id, string _userid, Action _callbacck)
    {
        String userIdNow = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        
        if (String.IsNullOrEmpty(userIdNow) || userIdNow == "-1")
        {
            GetTheRealUserID(delegate () {
                _GetEventRankList(event_id, _userid, _callbacck);
            });
        }
        else
        {
            if (!EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                SetDownLoadingEventRankListStatus(true);
                WWWForm formData = new WWWForm();
                formData.AddField("event_id", event_id);
                formData.AddField("user_id", _userid);
                httpGetUserEventRankListObj.AddComponent<JinxHttpPost>().StartPostData("/Jinx/EventServlet/GetUserEventRankServlet",
                    formData, (string result, bool status) =>
                    {
                        GetUserEventRankListCallBack(result, status, event_id, _callbacck);
                    });
            }else{
                GetSvInfo(()=>{
                    _GetEventRankList(event_id, _userid, _callbacck);
                });
            }
        }
    }

        private string _RndHeadRob()
        {
        return JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconList().GetRandomItem().IconName;
        }

    

#region cs更新
    /// <summary>
    /// Holds a single pending callback for GetUserJoinedEvtResults. A request started before the
    /// previous one answers replaces it, and _GetUserselefCallBack clears it after calling, so each
    /// stored callback runs at most once.
    /// </summary>
    Action<bool> m_cs_GetUserselefCallBack = null;
#endregion
private void GetUserEventRankListCallBack(string result, bool status, int event_id, Action _callbacck)
    {
        if (status)
        {
            JObject retJsonObject = JObject.Parse(result);
            // Rows arrive as eventResult0 up to index minus one in leaderboard order, and reading
            // stops at the first missing row. The row at position i gives rank i + 1, so the
            // player's row at position 149 caches rank 150 even though only the first 100 rows are
            // kept.
            int cmdIndex = retJsonObject["index"].ToObject<int>();
            List<EventResult> tempEventResultLists = new List<EventResult>();
            EventResult playerEventInfo = null;
            for (int i = 0; i < cmdIndex; i++)
                {
                if (retJsonObject["eventResult" + i] == null)
                {
                    break;
                }
                EventResult tempEventResult = retJsonObject["eventResult" + i].ToObject<EventResult>();
                    // The player's row is found by matching the current user id against each row's
                    // user_id, on every row, including those past the 100-row cap.
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId().Equals(tempEventResult.user_id))
                    {
                        SetEventRank(i + 1, tempEventResult.event_id,false);//本地存储玩家自己的排名
                        playerEventInfo = tempEventResult;
                    }
                    if (i < Event_Group_LimitNum)//只存储100名玩家记录
                    {
                        tempEventResultLists.Add(tempEventResult);
                    }
                }
                // A rank list fetched after an event has closed marks that event as final, which
                // CheckisHaveReward later requires.
                JinxEventInfo eventInfo = GetJinxEventInfoById(event_id);
                if (eventInfo != null)
                {
                    if (GetEventStatus(eventInfo) == JinxEventStatus.CLOSED)
                    {
                        SetDownLoadEventRankStatusAfterEventFinished(event_id, true);
                    }

                }

                // An empty row list leaves both dictionaries untouched. Otherwise the player's
                // entry, or null if the player was not among the rows, replaces the cached one.
                this.SetEventUserRankInfo(tempEventResultLists, playerEventInfo);

                // JuhuaHide and the button unfreeze run only on a successful reply. The flag reset
                // and the callback below run on both paths.
                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                MyButton.isFreeze = false;
        }
        // Runs on failure as well, so a chained caller such as GetFinishedEventRank moves on after
        // either kind of reply.
        SetDownLoadingEventRankListStatus(false);
        if (_callbacck != null)
        {
            _callbacck();
        }
    }

    /// <summary>
    /// Calls and then clears the pending callback, so a later second response finds nothing to
    /// call.
    /// </summary>
    private void _GetUserselefCallBack(bool _isSuccess)
    {

        if (m_cs_GetUserselefCallBack != null)
        {
            m_cs_GetUserselefCallBack(_isSuccess);
        }
        m_cs_GetUserselefCallBack = null;
    }

    // 请求服务器拿到当前玩家储存当前身份ID的参加的所有活动中的最高得分
    public void SetUserJoinedEvtResults(JObject jdata)
    {
        // index gives the count of eventResultN entries. Each is converted through EventResult's
        // EventResultJoined constructor and stored as the player's own entry for its event,
        // replacing any earlier one. An entry missing below index gives a null token and throws.
        int amountPlayer = (int)jdata["index"];

        for (int i = 0; i < amountPlayer; i++)
        {
            EventResultJoined eventResultJoined = jdata["eventResult" + i].ToObject<EventResultJoined>();
            EventResult eventResult = new EventResult(eventResultJoined);

            this.SetUserSelfRankInfo(eventResult);
        }
    }

    /// <summary>
    /// 每个服务器同一个玩家ID可以查出这个玩家'[参加活动后所记录的最高打击数]'
    /// </summary>
    public void GetUserJoinedEvtResults(string user_id, Action<bool> _callBack)
    {
        String userIdNow = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        
        if (String.IsNullOrEmpty(userIdNow) || userIdNow == "-1")
        {
            GetTheRealUserID(delegate () {
                GetUserJoinedEvtResults(user_id, _callBack);
            });
        }
        else
        {
            if (!EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
            {
                // The callback is stored in the single slot before the request, so the success,
                // failure and exception paths all report through _GetUserselefCallBack.
                m_cs_GetUserselefCallBack = _callBack;

                // Unlike the other requests, this one posts to urlQuaviRia through WWWMgr instead
                // of JinxHttpPost, and carries a cmd code and a signature.
                string _z_root_url_var = EncryptServiceImpl.sharedInstance.urlQuaviRia;
                string _time_ms = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvTimebyms().ToString();

                WWWForm cp3040Wwwform = new WWWForm();

                // cp3040ListA mirrors the form fields, so that sign is computed over cmd, user_id,
                // time_ms and nonceStr; sign itself is not in the list. A new signed field has to
                // go into both the form and the list before the sign step.
                List<CanShuData> cp3040ListA = new List<CanShuData>();

                {  //添加cmd 参数
                    cp3040Wwwform.AddField("cmd", "30001");
                    cp3040ListA.Add(new CanShuData("cmd", "30001"));
                }
                {  //添加user_id 参数
                    cp3040Wwwform.AddField("user_id", user_id);
                    cp3040ListA.Add(new CanShuData("user_id", user_id));
                }
                {  //添加time_ms 参数---既刻时间（与服务器同步时间）
                    cp3040Wwwform.AddField("time_ms", _time_ms);
                    cp3040ListA.Add(new CanShuData("time_ms", _time_ms));
                }
                {//添加 nonceStr 参数(32位随机字符穿)
                    String chaptorrandonString32Str = SVJiaMiTool.GetRandon32string();
                    cp3040Wwwform.AddField("nonceStr", chaptorrandonString32Str);
                    cp3040ListA.Add(new CanShuData("nonceStr", chaptorrandonString32Str));
                }
                {//添加 sign 参数
                    String signChapterString = SVJiaMiTool.GetMiYao20Mi(cp3040ListA);
                    cp3040Wwwform.AddField("sign", signChapterString);
                }

                Core.Kernel.WWWMgr.instance.StartUWRPost(_z_root_url_var, cp3040Wwwform,
                    (UnityEngine.Networking.UnityWebRequest www, System.Object pars) =>
                    {
                        _GetSelfRankALLEventsSuccess(www, pars);
                        return;
                    },
                    (UnityEngine.Networking.UnityWebRequest www, System.Object pars) =>
                    {
                        _GetSelfRankALLEventsFails(www, pars);
                        return;
                    }, null, 30);
            }else{
                GetSvInfo(()=>{
                   GetUserJoinedEvtResults(user_id, _callBack);
                });     
            }
        }
    }

    private void _GetSelfRankALLEventsSuccess(UnityEngine.Networking.UnityWebRequest www, object pars)
    {
        try
        {
            String str = www.downloadHandler.text;
            // A response flagged by CheckISZuoBiBao shows the cheat popup instead of being parsed,
            // and the pending callback is not called on this path.
            if (GameGate.sharedInstance.CheckISZuoBiBao(str))
            {
                GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");
            }
            else
            {
                JObject retJsonObject = JObject.Parse(str);
                // A code field equal to "false" reports failure without storing anything. Any
                // other reply is stored as the player's own results and reported as success, and
                // parse errors are caught and reported as false.
                if (str.IndexOf("code") != -1)
                {
                        string code = retJsonObject["code"].ToObject<string>();
                    if ("false".Equals(code))
                    {
                        this._GetUserselefCallBack(false);
                        return;
                    }
                }
                SetUserJoinedEvtResults(retJsonObject);
                this._GetUserselefCallBack(true);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ex===" + ex);
            this._GetUserselefCallBack(false);
        }
    }

    private void _GetSelfRankALLEventsFails(UnityEngine.Networking.UnityWebRequest www, object pars)
    {
        this._GetUserselefCallBack(false);
    }

    public string GetEventName(JinxEventInfo _curjinxeventinfo)
    {
        // event_name is used as the key for GoodsConfigService.GetGoodsInfo, and the resulting
        // localizedName goes through GetLanguage to give the display text.
        string eventName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(GoodsConfigService.ShareSingleTon.GetGoodsInfo(_curjinxeventinfo.event_name).localizedName);
        return eventName;
    }

    //活动任务
    private static string JINX_EVENT_PROCESS_TASK_KEY
    {
        get { return GMKeys.K_EVT_TASKP; }
    }

    //活动开始前构造活动任务Key，以后使用
    public void BuildJinxEventProcessTask(List<JinxEventInfo> events)
    {
        // Makes sure a task list exists under the key. It then keeps the stored tasks whose event
        // id matches a listed event and builds tasks for listed events that have none, so tasks of
        // events no longer listed are dropped. The result is saved and reloaded into
        // processTaskSave.
        SunnyPlayerPrefs.DeleteKey(JINX_EVENT_PROCESS_TASK_KEY, true);

        if (!PlayerPrefs.HasKey(JINX_EVENT_PROCESS_TASK_KEY))
        {
            List<EventTask> processTaskList = new List<EventTask>();
            for (int i = 0; i < events.Count; i++)
            {
                ActualBuildJinxEventProcessTask(events[i], processTaskList);
            }

            string sToJson = JsonConvert.SerializeObject(processTaskList);
            PlayerPrefs.SetString(JINX_EVENT_PROCESS_TASK_KEY, sToJson);

        }
        List<EventTask> exitTasks = ReadEventMilestoneEventTask();

        List<EventTask> processTaskList_1 = new List<EventTask>();
        for (int i = 0; i < events.Count; i++)
        {
            bool isExisted = false;
            for (int j = 0; j < exitTasks.Count; j++)
            {
                if (events[i].id == GetEventTaskIdByEventId(exitTasks[j].id))
                {
                    isExisted = true;
                    processTaskList_1.Add(exitTasks[j]);
                }
            }
            if (!isExisted)
            {
                ActualBuildJinxEventProcessTask(events[i], processTaskList_1);
            }
        }
        string sToJson_1 = JsonConvert.SerializeObject(processTaskList_1);
        PlayerPrefs.SetString(JINX_EVENT_PROCESS_TASK_KEY, sToJson_1);

        this.processTaskSave = ReadEventMilestoneTask();
    }
    //活动任务   eventTask
    private void ActualBuildJinxEventProcessTask(JinxEventInfo eventInstance, List<EventTask> processTaskList)
    {
        // Builds one task per land-rank reward tier. Each task targets that tier's mark_count and
        // has the tier's trophy as its single reward, so tier i of event 305 gets id 3050000 + i.
        for (int i = 0; i < eventInstance.eventLandRankRewardList.Count; i++)
        {
            EventTask eventTask = new EventTask();
            eventTask.id = GetEventTaskIdByEventId(eventInstance.id, i);//每个活动的子活动ID独自计算。
            eventTask.JinxTaskType = JinxTaskType.EVENT_PROCESS_TASK;
            eventTask.targetMode = 2;//击杀目标类型是目标数，不是角色
            eventTask.targetType = eventInstance.target_id;
            eventTask.targetCount = eventInstance.eventLandRankRewardList[i].mark_count;//次数
            eventTask.rewards = new List<EventReward>();
            EventReward eventReward = new EventReward();
            eventReward.rewardType = eventInstance.eventLandRankRewardList[i].trophy_id;
            eventReward.rewardCount = eventInstance.eventLandRankRewardList[i].trophy_count;
            eventTask.rewards.Add(eventReward);
            eventTask.desc = eventInstance.land_rank_des;
            processTaskList.Add(eventTask);
        }
    }

    //除以  活动排行榜任务编码 统一基数
    private const int JINX_EVENT_TASK_SCALE = 10000;

    // 活动任务改为统一格式
    private List<JinxTask> ReadEventMilestoneTask()
    {
        // Rebuilds the stored tasks as generic JinxTask objects. Fields the stored JSON does not
        // carry are set to -1 or "-1", and characters is left empty.
        List<JinxTask> tasksFormat = new List<JinxTask>();
        JArray data = JArray.Parse(PlayerPrefs.GetString(JINX_EVENT_PROCESS_TASK_KEY));

        for (int j = 0; j < data.Count; j++)
        {
            JinxTask task = new JinxTask();
            task.id = data[j]["id"].ToObject<int>();
            task.JinxTaskType = JinxTaskType.EVENT_PROCESS_TASK;
            task.targetMode = data[j]["targetMode"].ToObject<int>();
            task.characters = new HashSet<int>();
            task.isDisposable = false;
            task.targetType = data[j]["targetType"].ToObject<string>();
            task.targetCount = int.Parse(data[j]["targetCount"].ToObject<string>());
            task.disc = data[j]["desc"].ToObject<string>();
            task.rewards = new List<Reward>();

            task.levelType = -1;
            task.taskName = "-1";
            task.pushMapRewardExp = -1;
            task.taskTypeForDaliy = -1;
            task.isRewardType = -1;
            task.rewards = new List<Reward>();
            JArray dataReward = data[j]["rewards"] as JArray;
            // Rewards are read up to the first entry with a missing or blank rewardType, and later
            // entries are ignored.
            for (int k = 0; k < dataReward.Count; k++)
            {
                if ((dataReward[k]["rewardType"] == null) || (dataReward[k]["rewardType"].ToObject<string>().Trim().Length == 0))
                {
                    break;
                }
                Reward reward = new Reward();
                reward.rewardType = dataReward[k]["rewardType"].ToObject<string>();
                reward.rewardCount = dataReward[k]["rewardCount"].ToObject<int>();
                task.rewards.Add(reward);
            }
            tasksFormat.Add(task);

        }
        return tasksFormat;
    }
    private List<EventTask> ReadEventMilestoneEventTask()
    {
        // Parses the stored JSON the same way as ReadEventMilestoneTask but produces EventTask
        // objects, which BuildJinxEventProcessTask merges with the current event list.
        List<EventTask> processTaskList = new List<EventTask>();
        JArray data = JArray.Parse(PlayerPrefs.GetString(JINX_EVENT_PROCESS_TASK_KEY));

        for (int j = 0; j < data.Count; j++)
        {
            EventTask eventTask = new EventTask();
            eventTask.id = data[j]["id"].ToObject<int>();
            eventTask.JinxTaskType = JinxTaskType.EVENT_PROCESS_TASK;
            eventTask.targetMode = data[j]["targetMode"].ToObject<int>();
            eventTask.targetType = data[j]["targetType"].ToObject<string>();
            eventTask.targetCount = int.Parse(data[j]["targetCount"].ToObject<string>());
            eventTask.rewards = new List<EventReward>();
            JArray dataReward = data[j]["rewards"] as JArray;
            for (int k = 0; k < dataReward.Count; k++)
            {
                if ((dataReward[k]["rewardType"] == null) || (dataReward[k]["rewardType"].ToObject<string>().Trim().Length == 0))
                {
                    break;
                }
                EventReward eventReward = new EventReward();
                eventReward.rewardType = dataReward[k]["rewardType"].ToObject<string>();
                eventReward.rewardCount = dataReward[k]["rewardCount"].ToObject<int>();
                eventTask.rewards.Add(eventReward);

            }
            eventTask.desc = data[j]["desc"].ToObject<string>();

            processTaskList.Add(eventTask);
        }
        return processTaskList;
    }

    /// <summary>
    /// 计算活动任务ID
    /// </summary>
    /// <returns></returns>
    public int GetEventTaskIdByEventId(int eventId, int landIndex)
    {
        // Packs the event id and tier index together: event 305, tier 2 gives 3050002. The tier
        // index must stay below 10000 to decode correctly, and the event id below 214748 for the
        // product to fit in an int.
        return eventId * JINX_EVENT_TASK_SCALE + landIndex;
    }
    /// <summary>
    /// 反向计算活动任务ID
    /// </summary>
    /// <param name="eventTaskId"></param>
    /// <returns></returns>
    private int GetEventTaskIdByEventId(int eventTaskId)
    {
        // Integer division drops the tier index, so 3050002 gives 305.
        return eventTaskId / JINX_EVENT_TASK_SCALE;
    }

    //活动任务列表
    List<JinxTask> processTaskSave = null;
    /// <summary>
    /// Loaded lazily here and otherwise refreshed only by BuildJinxEventProcessTask.
    /// </summary>
    public List<JinxTask> GetAllProcessTask()
    {
        if (this.processTaskSave == null)
        {
            this.processTaskSave = ReadEventMilestoneTask();
        }
        return this.processTaskSave;
    }

    public JinxTask GetAssignEventTask(int id)
    {
        List<JinxTask> tasksFormat = this.GetAllProcessTask();
        // Linear scan of the cached list; returns null when no task has the id.
        for (int j = 0; j < tasksFormat.Count; j++)
        {
            if (tasksFormat[j].id == id)
            {
                return tasksFormat[j];
            }
        }
        return null;
    }

    //活动排名打榜奖励
    public bool GetJinxEventRankPrizeIsGetReward(int eventId)
    {
        // Reads the first semicolon-separated part of the player's exts as a boolean. A missing
        // own entry or a first part that does not parse returns false; for example, exts starting
        // "1;" gives false, because Convert.ToBoolean accepts only true or false text.
        if (GetPlayerEventUserRankInfoById(eventId) == null)
        {
            return false;
        }
        string[] exts = GetPlayerEventUserRankInfoById(eventId).exts.Split(';');
        try
        {
            return System.Convert.ToBoolean(exts[0]);
        }
        catch
        {
            return false;
        }
    }

    //服务器活动排名的奖励领取的业务接口
    public void SaveGotEventRankPrize(int eventId, Action<bool> callBack = null)
    {
        // Because EventResult is a reference type, exts is overwritten on the cached own entry
        // itself before it is uploaded through SaveUserRankScore.
        EventResult result = new EventResult();
        result = GetPlayerEventUserRankInfoById(eventId);
        result.exts = GetPlayerInfo(eventId, true);
        string EventResultString = JsonConvert.SerializeObject(result);

        this.SaveUserRankScore(EventResultString, callBack);//保存活动排名
    }

    public void UpLoadEventProcess(EventResult _jinxEventUserResultinfo, Action<bool> _Checkcallback = null)
    {
        // Serialises the given result as it is, and the callback follows SaveUserRankScore's
        // rules.
        string jiluzhonghuodejiyi = JsonConvert.SerializeObject(_jinxEventUserResultinfo);
        this.SaveUserRankScore(jiluzhonghuodejiyi, _Checkcallback);//保存活动排名
    }

    #region ObliqueEquip
    private static string JINX_EVENT_ADDTION_EQUIP_JIHUO_KEY
    {
        get { return GMKeys.K_EVT_ADEP_IJ; }
    }

    public void SetAddtionEquipJihuo(bool _isjihuo, string _EventEquip)
    {
        // One flag per equipment name, stored under the prefix followed by the name.
        SunnyPlayerPrefs.SetBool(JINX_EVENT_ADDTION_EQUIP_JIHUO_KEY + _EventEquip, _isjihuo, false);
    }
    public bool GetAddtionEquipIsJihuo(string _EventEquip)
    {
        return SunnyPlayerPrefs.GetBool(JINX_EVENT_ADDTION_EQUIP_JIHUO_KEY + _EventEquip);
    }


    /// <summary>
    /// -1 and 1 are the values before any setter call. The singleton build does not reset them, but
    /// a new instance created after ClearsharedInstance starts from them again.
    /// </summary>
    private int AdditonMode = -1;
    private int EVENTAddtionSum = 1;


    //---------------------------------------------------------------------------
    public void SetAddtionMode(int addtionMode)
    {
        AdditonMode = addtionMode;

    }
    public int GetAddtionMode()
    {
        return AdditonMode;
    }
    //--------------------------------------------------------------------------
    public void SetAddtionSum(int addtionSum)
    {
        EVENTAddtionSum = addtionSum;
    }
    public int GetAddtionSum()
    {
        return EVENTAddtionSum;
    }


    #endregion
    //--------------------------------------------------------------------------
    public JinxEventType GetEventTypeName(int sever_event_type)
    {
        // Maps the server's numeric types 0 to 11. Any other value, such as 12 or -1, falls back
        // to TRAVELED, the same as 0.
        JinxEventType m_JinxEventType = JinxEventType.TRAVELED;
        switch (sever_event_type)
        {
            case 0:
                m_JinxEventType = JinxEventType.TRAVELED;
                break;
            case 1:
                m_JinxEventType = JinxEventType.TOTALSCORE;
                break;
            case 2:
                m_JinxEventType = JinxEventType.MAXLEVEL;
                break;
            case 3:
                m_JinxEventType = JinxEventType.TOTALMULTIPLE;
                break;
            case 4:
                m_JinxEventType = JinxEventType.TOTALCOMBO;
                break;
            case 5:
                m_JinxEventType = JinxEventType.TOTALPERFECT;
                break;
            case 6:
                m_JinxEventType = JinxEventType.WEAPONCOUNT;
                break;
            case 7:
                m_JinxEventType = JinxEventType.EQUIPCOUNT;
                break;
            case 8:
                m_JinxEventType = JinxEventType.HAILCOUNT;
                break;
            case 9:
                m_JinxEventType = JinxEventType.HEADICONCOUNT;
                break;
            case 10:
                m_JinxEventType =JinxEventType.WEAPONMAXLEVEL;
                break;
            case 11:
                m_JinxEventType =JinxEventType.HIGHESTSCORE;
                break;
        }
        return m_JinxEventType;
    }
    //--------------
    public int GetCurrectPlayerTiaojianInSpecialEventType(JinxEventType m_JinxEventType)
    {
        // Returns the player's current figure for the type. HAILCOUNT, HEADICONCOUNT and any
        // unlisted type stay at -1. TOTALMULTIPLE uses the same multiplier-times-100 value as
        // PlayerTRAVAL.
        int zhifanhui = -1;
        switch (m_JinxEventType)
        {
            case JinxEventType.TRAVELED:
                zhifanhui = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("");
                break;
            case JinxEventType.TOTALSCORE:
                zhifanhui = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTotalScore();
                break;
            case JinxEventType.MAXLEVEL:
                zhifanhui = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level;
                break;
            case JinxEventType.TOTALMULTIPLE:
                zhifanhui = System.Convert.ToInt32(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetScoreMultiplierWithGameStart() * 100f);
                break;
            case JinxEventType.TOTALCOMBO:
                zhifanhui = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ReturnTotalComboCount();
                break;
            case JinxEventType.TOTALPERFECT:
                zhifanhui = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ReturnTotalPerfectCount();
                break;
            case JinxEventType.WEAPONCOUNT:
                zhifanhui = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnAllWeaponCount());
                break;
            case JinxEventType.EQUIPCOUNT:
                zhifanhui = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().OwnZBPartCount);
                break;
            case JinxEventType.WEAPONMAXLEVEL:
                zhifanhui = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi();
                break;
            case JinxEventType.HIGHESTSCORE:
                zhifanhui = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetHistoryMaxScore();
                break;
            default:
                break;
        }
        return zhifanhui;
    }

    //-----------------------------------------

    public JinxEventInfo GetSuitableTRAVELEDEventInfo()
    {
        // From the open TRAVELED events the player qualifies for, this picks the one with the
        // highest event_type_count; on a tie the later one in the list wins because of >=. For
        // example, counts 100, 300 and 300 with a travel of 350 pick the third. Returns null when
        // none qualifies.
        int JoinEventTravel = GetCurrectPlayerTiaojianInSpecialEventType(JinxEventType.TRAVELED);
        JinxEventInfo jinxeventinfoNow = null;
        List<JinxEventInfo> JinxEventInfoList = GetCanJoinSpecialEventTypeEventInfoList(JinxEventType.TRAVELED);
        if (JinxEventInfoList != null)
        {
            for (int i = 0; i < JinxEventInfoList.Count; i++)
            {
                if (JinxEventInfoList[i].event_type_count <= JoinEventTravel && (jinxeventinfoNow == null || JinxEventInfoList[i].event_type_count >= jinxeventinfoNow.event_type_count))
                {
                    if (i == 0)
                    {
                        jinxeventinfoNow = JinxEventInfoList[0];
                    }
                    else
                    {
                        jinxeventinfoNow = JinxEventInfoList[i];
                    }
                }
            }
        }

        return jinxeventinfoNow;

    }

    //过滤条件后可参加的活动
    public List<JinxEventInfo> GetCanJoinEventInfoList()
    {
        List<JinxEventInfo> all = this.LoadLocalAllEvents();
        List<JinxEventInfo> JinxEventWithLimit = new List<JinxEventInfo>();
        if (all != null)
        {
            // Sorts allJinxEvents itself in place, so after this call LoadLocalAllEvents and
            // everything that walks it see this order instead of the start-time order set on
            // download.
            all.Sort(new JinxEventInfoEventTypeAndEventTypeCountComparer()); //活动状态检查，根据活动开闭状态，参加活动要求达到的条件排序
            int MyCurEventTypePlayer;
            JinxEventType CurrentEventType;
            for (int i = 0; i < all.Count; i++)
            {
                CurrentEventType = GetEventTypeName(all[i].event_type);
                MyCurEventTypePlayer = GetCurrectPlayerTiaojianInSpecialEventType(CurrentEventType);
                // The event must be OPEN and the player's figure for its type must reach the
                // requirement. Types whose figure is -1 qualify only for an event_type_count of -1
                // or less.
                if ((GetEventStatus(all[i]) == JinxEventStatus.OPEN) && (MyCurEventTypePlayer >= all[i].event_type_count))
                {
                    JinxEventWithLimit.Add(all[i]);
                }
            }



          

            // Returns null rather than an empty list when nothing qualifies or no list is loaded.
            if (JinxEventWithLimit.Count > 0)
            {
                return JinxEventWithLimit;
            }
            else
            {
                JinxEventWithLimit = null;
                return null;
            }
        }
        else
        {
            JinxEventWithLimit = null;
            return null;
        }
    }

    //根据特定类型活动，是否有可参加的活动
    private List<JinxEventInfo> GetCanJoinSpecialEventTypeEventInfoList(JinxEventType _EventType)
    {
        // Returns an empty list rather than null when nothing qualifies, and it sorts the shared
        // list through GetCanJoinEventInfoList.
        List<JinxEventInfo> CanJoinAllList = GetCanJoinEventInfoList();
        List<JinxEventInfo> TempSpeciaList = new List<JinxEventInfo>();
        if (CanJoinAllList != null)
        {
            for (int i = 0; i < CanJoinAllList.Count; i++)
            {

                if (GetEventTypeName(CanJoinAllList[i].event_type) == _EventType)
                {
                    TempSpeciaList.Add(CanJoinAllList[i]);
                }
            }
        }
        return TempSpeciaList;

    }

    /// <summary>
    /// 特定活动状态活动列表
    /// </summary>
    /// <param name="CurrentEventStatus"></param>
    /// <returns></returns>
    public List<JinxEventInfo> GetSpecialEventStatusEventList(JinxEventStatus CurrentEventStatus)
    {
        List<JinxEventInfo> all = this.LoadLocalAllEvents();

        List<JinxEventInfo> JinxEventSpecialEventStatusList = new List<JinxEventInfo>();
        if (all != null && all.Count > 0)
        {
            // Groups matching events by the first digit of their id, in ascending digit order,
            // keeping list order within each digit; for example, OPEN ids 305, 201 and 310 come
            // out as 201, 305, 310. JinxEventType has at least the twelve names used in
            // GetEventTypeName, so digits 0 to 9 are all visited. A negative id, whose first
            // character is a minus sign, never matches.
            for (int i = 0; i < System.Enum.GetNames(typeof(JinxEventType)).Length; i++)
            {
                for (int j = 0; j < all.Count; j++)
                {
                    if (((all[j].id.ToString()).Substring(0, 1) == i.ToString()) && (GetEventStatus(all[j]) == CurrentEventStatus))
                    {
                        JinxEventSpecialEventStatusList.Add(all[j]);
                    }
                }
            }
        }

        return JinxEventSpecialEventStatusList;
    }

    public List<EventReward> GetEventFinRankRewardListFromRewardStr(string _FinRankReward)
    {
        List<EventReward> EventRankingFinalRewardList = new List<EventReward>();
        // Parses "type,count" pairs separated by semicolons, so "gold,100;gem,5" gives two
        // rewards, and comma parts beyond the second are ignored. Each part needs a count: an
        // empty part, such as one after a trailing semicolon, has no second field and throws.
        string[] EventRankingFinalRewardStr = _FinRankReward.Split(new Char[] { ';' });
        for (int i = 0; i < EventRankingFinalRewardStr.Length; i++)
        {
            int j = 0;
            EventReward TempEventReward = new EventReward();
            string[] EventRankingRewardPerPlayer = EventRankingFinalRewardStr[i].Split(new Char[] { ',' });
            TempEventReward.rewardType = EventRankingRewardPerPlayer[j++];
            TempEventReward.rewardCount = int.Parse(EventRankingRewardPerPlayer[j]);


            EventRankingFinalRewardList.Add(TempEventReward);
        }
        return EventRankingFinalRewardList;
    }
    public List<JinxReward> GetFinRankJinxRewardListFromRewardStr(string _FinRankReward)
    {
        List<JinxReward> EventRankingFinalRewardList = new List<JinxReward>();
        // Uses the same format, but a comma or a single space splits a pair, so "gold 100" also
        // parses. A comma followed by a space leaves an empty second field, which int.Parse
        // rejects.
        string[] EventRankingFinalRewardStr = _FinRankReward.Split(new Char[] { ';' });
        for (int i = 0; i < EventRankingFinalRewardStr.Length; i++)
        {
            int j = 0;
            JinxReward TempEventReward = new JinxReward();
            string[] EventRankingRewardPerPlayer = EventRankingFinalRewardStr[i].Split(new Char[] { ',', ' ' });
            TempEventReward.rewardType = EventRankingRewardPerPlayer[j++];
            TempEventReward.rewardCount = int.Parse(EventRankingRewardPerPlayer[j++]);
            EventRankingFinalRewardList.Add(TempEventReward);
        }
        return EventRankingFinalRewardList;
    }




    # region Dogs_FollowEvent
    public List<EventWatchDogs> GetEventDogs(JinxEventInfo _CurEvent)
    {
        List<EventWatchDogs> _WatchDogsList = new List<EventWatchDogs>();
        // dogs holds name,icon,score triples separated by semicolons, and parsing stops at the
        // first blank entry. A trailing semicolon is harmless, but anything after a blank entry is
        // ignored; for example, "n1,h1,300;n2,h2,250;" gives two watchers.
        string[] WatchDogsStr = _CurEvent.dogs.Split(';', StringSplitOptions.None);
        for (int i = 0; i < WatchDogsStr.Length; i++)
        {
            if (WatchDogsStr[i].Trim().Length == 0)
            {
                break;
            }
            string[] _WatchDogs = WatchDogsStr[i].Split(',', StringSplitOptions.None);
            _WatchDogs = DeleteStringBlank.DeleteBlank(_WatchDogs);//去空格
            EventWatchDogs _DogsWatcher = new EventWatchDogs();
            int j = 0;
            // Each entry needs at least three fields left after blank removal, and the third must
            // be an integer score.
            _DogsWatcher.DogsName = _WatchDogs[j++];
            _DogsWatcher.DogsHeadICON = _WatchDogs[j++];
            _DogsWatcher.DogsScroe = int.Parse(_WatchDogs[j++]);
            _WatchDogsList.Add(_DogsWatcher);
        }
        return _WatchDogsList;
    }
    #endregion

    /// <summary>
    /// 计算 报名难点散 ，选出报名最低条件活动
    /// </summary>
    /// <returns></returns>
    public int GetJoinEventLessMultiplier(JinxEventInfo _CurEvent)
    {
        // Chosen by the first digit of the event id: 2 gives 400, 3 gives 1000, 4 gives 2000 and
        // anything else gives 0. Event 305, for example, returns 1000.
        string JinxEventIDTypeString = _CurEvent.id.ToString();
        int _Multiplier;
        if (JinxEventIDTypeString.StartsWith("2"))
        {
            _Multiplier = 400;
        }
        else if (JinxEventIDTypeString.StartsWith("3"))
        {
            _Multiplier = 1000;
        }
        else if (JinxEventIDTypeString.StartsWith("4"))
        {
            _Multiplier = 2000;
        }
        else
        {
            _Multiplier = 0;
        }
        return _Multiplier;
    }


    //活动条件查看 
    #region 活动New
    public bool GetIsSawEventNewToday()
    {
        // When the flag is stored, the time service is first asked whether the time recorded by
        // SetSawEventNewTime has passed. If it has, the flag is cleared before being read, so this
        // getter may write. Without the key it returns false.
        if (SunnyPlayerPrefs.HasKey(IsSawEventNewToday))
        {
            if (GetCanShowEventNew())
            {
                SetIsSawEventNewToday(false);
            }
            return SunnyPlayerPrefs.GetBool(IsSawEventNewToday);
        }
        else
        {
            return false;
        }
    }
    public void SetIsSawEventNewToday(bool IsSaw)
    {
        // Setting true also records the time that GetCanShowEventNew checks later; setting false
        // leaves that time unchanged.
        SunnyPlayerPrefs.SetBool(IsSawEventNewToday, IsSaw,true);
        if (IsSaw)
        {
            SetSawEventNewTime();
        }
    }

    private string IsSawEventNewToday
    {
        get { return GMKeys.K_ENT_SAW; }
    }
    private string IsNextDayNeedShowEventNew
    {
        get { return GMKeys.K_ENND_S; }
    }

    private void SetSawEventNewTime()
    {
        gmTime.SetLastDateTime(IsNextDayNeedShowEventNew,true);
    }

    private bool GetCanShowEventNew()
    {
        return gmTime.IsAfterLastTime(IsNextDayNeedShowEventNew);
    }

    private ITimeService gmTime
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }
    #endregion

    #region 活动解锁特效
    private string IsSawUnlockTeXiao
    {
        get { return GMKeys.K_ULTX_S; }
    }
    public bool GetIsSawUnlockTeXiao(int EventId)
    {
        // The flag is keyed by GetEventTypeStr, so events sharing a leading digit share one flag.
        // The exception is ids starting with 9, which each get their own flag.
        string key = IsSawUnlockTeXiao + GetEventTypeStr(EventId);

        return (SunnyPlayerPrefs.HasKey(key) && SunnyPlayerPrefs.GetBool(key));
    }
    public void SetIsSawUnlockTeXiao(int EventId)
    {
        string key = IsSawUnlockTeXiao + GetEventTypeStr(EventId);
        // Marks the whole leading-digit group as seen, so one event's unlock effect counts for
        // every event in that group.
        SunnyPlayerPrefs.SetBool(key, true,true);
    }
    private string GetEventTypeStr(int EventId)
    {
        string EvenTypeStr = EventId.ToString().Substring(0, 1);

        // Example: 305 and 318 both give "3", while 9012 gives "9012".
        if (EventId.ToString().Substring(0, 1) == "9")
        {
            EvenTypeStr = EventId.ToString();
        }

        return EvenTypeStr;
    }



    #endregion

    //解锁积分为每日任务解锁后开放
    private bool _isUnlockEvent
    {
        get
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s011")
                &&
                !JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetDownLoadingEventListStatus())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    private void GetSvInfo(Action callback)
    {
        // Runs callback once server info has been fetched; the failure delegate shows the
        // network-check popup.
        JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, callback,
        delegate()
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        });
    }

    private void GetTheRealUserID(Action callback)
    {
        // Same pattern for fetching the real user id, which the request methods use before
        // retrying themselves.
        JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(true, callback,
        delegate()
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        });
    }
}
