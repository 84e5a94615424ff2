/*
 * Declares the contract for event data: loading the event list from a JObject, looking up events,
 * rank results and tasks by integer event id, and reading or setting per-event and global flags
 * through getter and setter pairs. Several operations are asynchronous in shape, taking an
 * optional callback that receives a bool or no argument. The interface carries no implementation,
 * so any required call order rests with the implementing class.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

public interface JinxEventService
{
	/// <summary>
	/// Returns nothing, so callers must read event data through other members such as
	/// LoadLocalAllEvents or GetJinxEventInfoById.
	/// </summary>
	void GetAllEventList();

	void SetAllEventList(JObject jdata);

	List<JinxEventInfo> LoadLocalAllEvents();

	JinxEventInfo GetJinxEventInfoById(int eventId);

	List<EventResult> GetEventUserRankInfoById(int eventId);

	EventResult GetPlayerEventUserRankInfoById(int eventId);

	JinxEventStatus GetEventStatus(JinxEventInfo jinxEventInstance);

	bool GetDownLoadingEventListStatus();

	bool GetDownLoadingEventListSuccessStatus();


	/// <summary>
	/// callBack defaults to null, so implementations must cope with callers that pass no callback.
	/// </summary>
	void SaveUserRankScore(string EventResultString, System.Action<bool> callBack = null);


	bool GetDownLoadingEventRankListStatus();


	/// <summary>
	/// Unlike SaveUserRankScore, the callback here takes no argument, so success is not passed to
	/// it; isNeedNew defaults to true.
	/// </summary>
	void GetUserEventRankList(string EventResultString, System.Action callback = null, bool isNeedNew = true);

	void SetEventResultHistoryAmount(int resultAmount, int eventId);

	int GetEventResultHistoryAmount(int eventId);

	int GeEventRank(int eventId);

	bool GetDownLoadEventRankStatusAfterEventFinished(int eventId);

	void SetEventModeStatus(bool _bool);

	bool GetEventModeStatus();

	/// <summary>
	/// Takes only an event id, while GetNewStartEventInfo returns a full JinxEventInfo.
	/// </summary>
	void SetNewStartEventInfo(int eventId);

	JinxEventInfo GetNewStartEventInfo();

	void SetReturnFromResult(bool _bool);

	bool GetReturnFromResult();

    List<JinxTask> GetAllProcessTask();

    JinxTask GetAssignEventTask(int id);

    //获取活动任务
    int GetEventTaskIdByEventId(int eventId, int landIndex);

    bool GetJinxEventRankPrizeIsGetReward(int eventId);

    void SaveGotEventRankPrize(int eventId, System.Action<bool> callBack = null);

    bool CheckisHaveReward(bool _isLandReward = true);


    void SetAddtionMode(int addtionMode);


    int GetAddtionMode();


    void SetAddtionSum(int addtionSum);


    int GetAddtionSum();

    JinxEventType GetEventTypeName(int sever_event_type);

    /// <summary>
    /// 【X21-排行榜系统】发送0值获取活动完成抽奖次数时取得的排名，（无论用户做到是贪玩蓝月几，取得成绩也不影响next排名点）本地如何获取存储的是达到了哪个排名点
    /// </summary>
    /// <param name="m_JinxEventType"></param>
    /// <returns></returns>
    int GetCurrectPlayerTiaojianInSpecialEventType(JinxEventType m_JinxEventType);

    /// <summary>
    /// 获取玩家可以参加的贪玩的行程活动
    /// </summary>
    JinxEventInfo GetSuitableTRAVELEDEventInfo();


    List<JinxEventInfo> GetCanJoinEventInfoList();


    List<JinxEventInfo> GetSpecialEventStatusEventList(JinxEventStatus CurrentEventStatus);


    string GetEventName(JinxEventInfo _curjinxeventinfo);


    void GetUserJoinedEvtResults(string user_id, System.Action<bool> _callBack);

    void SetUserJoinedEvtResults(JObject jdata);


    //【X24-排行榜】初期用手机上的进度上传服务器本地模拟排行榜中的数据
    void UpLoadEventProcess(EventResult _jinxEventUserResultinfo, System.Action<bool> _Checkcallback = null);


    /// <summary>
    /// With both arguments omitted, eventid is -1 and isGetReward is false.
    /// </summary>
    string GetPlayerInfo(int eventid = -1, bool isGetReward = false);

    /// <summary>
    /// Takes the same kind of reward string as GetFinRankJinxRewardListFromRewardStr but yields
    /// EventReward elements instead of JinxReward.
    /// </summary>
    List<EventReward> GetEventFinRankRewardListFromRewardStr(string _FinRankReward);

    List<JinxReward> GetFinRankJinxRewardListFromRewardStr(string _FinRankReward);


    void SetAddtionEquipJihuo(bool _isjihuo, string _EventEquip);


    bool GetAddtionEquipIsJihuo(string _EventEquip);


    void SetDownLoadingEventListSuccessStatus(bool isSuccess);


    void CleanEventResultHistoryAmountKEY(int eventId);


    int GetJoinEventLessMultiplier(JinxEventInfo _CurEvent);


    bool GetIsSawEventNewToday();


    void SetIsSawEventNewToday(bool IsSaw);


    bool GetIsSawUnlockTeXiao(int EventId);


    void SetIsSawUnlockTeXiao(int EventId);


    bool CheckHaveNewEvent();


    bool CheckEventNewFromEventInfo(JinxEventInfo CurEvent);


    bool CheckIsNewUnlockEvent(JinxEventInfo CurEvent);

}
