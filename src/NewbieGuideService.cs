/*
 * Tracks the newbie tutorial's position and keeps it in player prefs. The tutorial is a table of
 * guides, each a list of steps. A stored guide index (-1 means no guide is active) and a stored
 * step point into that table. A per-id "occurred" flag and a comma-separated recycle list decide
 * whether a guide may start again. InitializeGuide must supply the table before any step lookup.
 * After that, ActivateGuide chooses and starts a guide, and InputEvent compares each player input
 * with the current step, advancing through conversation lines, steps and then the next guide, and
 * asks the static UI manager to redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PreviewLabs;
//* Be Careful Input Event Order!! Wrong Use Can Cause Conflict.
//* FingerMove and FingerMoveByInertia can not be prioritize. So FingerMove and FingerMoveByInertia only can use on different running step. 
public class NewbieGuideService : INewbieGuideService
{

	/// <summary>
	/// These key properties are read from GMKeys on every access. A guide id is appended to the
	/// occurrence key, so each id gets its own flag.
	/// </summary>
	private string IS_OCCUR_GUIDE_KEY { get { return GMKeys.KG_I_; } }
	private string IS_OCCUR_GUIDEWEAPON_KEY { get { return GMKeys.K_G_C_W; } }
	private string RECYCLE_LIST_KEY { get { return GMKeys.K_RC_LIST; } }
	private static string GUIDE_INDEX_KEY { get { return GMKeys.KG_INDEX; } }
	private static string GUIDE_STEP_KEY { get { return GMKeys.KG_STEP; } }
	public static INewbieGuideUIManager newbieGuideUIManager;
	private IList<IList<NewbieGuideStepData>> guideDatas;
	/// <summary>
	/// Stored by InitializeGuide and not read anywhere in this class.
	/// </summary>
	private IList<string> ignoredInputList; //Ignore input if there are not releated.

	/// <summary>
	/// Position inside the current step's conversation array. It is -1 when the step has no
	/// conversation, and SetGuideStep resets it.
	/// </summary>
	private int conversationIndex;


	//0** Wait For Adding Guide Index
	//Start -1 Every Running - 2 LimitedInput false is to forced player input right button, and can't go to home
	public const int UNLOCK_GAME_TOTAL_GUIDE = 0; //true 
	public const int COMPELET_GAME_TOTAL_GUIDE = 1;
	public const int UNLOCK_GAME_LEVELTASK_GUIDE = 7;	//Unlock clear guide Multilevel + true
	public const int UNLOCK_GAME_FEVER_END_GUIDE = 8;

	public const int GUIDE_EVENT_START = 10;//true
	public const int GUIDE_EVENT_MIDDLE = 11;
	public const int GUIDE_EVENT_END = 12;
	public const int GUIDE_HOME_BUY_WEAPON_START = 13;


	public const int GUIDE_GAME_TOTAL_INTRO_ATK = 14;
	public const int GUIDE_GAME_TOTAL_INTRO_MONSTERBLOOD_END = 15;



	public const int GUIDE_AOE_STEP_START = 16;
	public const int GUIDE_AOE_STEP_MIDDLE_1 = 17;
	public const int GUIDE_AOE_STEP_END = 18;


	public const int GUIDE_FYZB_STEP_START = 19;
	public const int GUIDE_FYZB_STEP_MIDDLE_1 = 20;
	public const int GUIDE_FYZB_STEP_END = 21;


	public const int GUIDE_HUGEMONSTER_STEP_START = 22;
	public const int GUIDE_HUGEMONSTER_STEP_MIDDLE_1 = 23;
	public const int GUIDE_HUGEMONSTER_STEP_END = 24;

	public const int GUIDE_FLYMONSTER_AND_FYZB_STEP_START = 25;
	public const int GUIDE_FLYMONSTER_AND_FYZB_STEP_MIDDLE_1 = 26;
	public const int GUIDE_FLYMONSTER_AND_FYZB_STEP_END = 27;


	public const int GUIDE_AOEMONSTER_STEP_START_1 = 28;
	public const int GUIDE_AOEMONSTER_STEP_MIDDLE_1 = 29;
	public const int GUIDE_AOEMONSTER_STEP_END_1 = 30;

	public const int GUIDE_AOEMONSTER_STEP_START_2 = 31;
	public const int GUIDE_AOEMONSTER_STEP_MIDDLE_2 = 32;
	public const int GUIDE_AOEMONSTER_STEP_END_2 = 33;

	public const int GUIDE_AOEMONSTER_STEP_START_3 = 34;
	public const int GUIDE_AOEMONSTER_STEP_MIDDLE_3 = 35; //Can put more guides.
	public const int GUIDE_AOEMONSTER_STEP_END_3 = 36;

	public const int UNLOCK_WEAPON_AND_SUIT_BUTTON_SHOW = 10000;//任务完成，邮箱、任务按钮出现
	public const int UNLOCK_WEAPON_BUTTON_TIP = 10001;//邮箱按钮left突出显示
	public const int UNLOCK_WEAPON_BOOST_TIP_SHOW = 10003;//点击邮箱按钮，出现提示造出来的就是最强武器
	public const int UNLOCK_WEAPON_BOOST_SEND_MAX_WEAPON = 10004;	//点击快速生成按钮，RightButtonManage
	public const int FIRST_CLICK_BOOST_WEAPON_BUTTON = 10005;	//点击快速生成之后，返回OneKeyBox，出现提示OneKeyBoxManage
	public const int SHOW_CHANGE_TO_BOOST_WEAPON_BUTTON = 10006;//点击爆裂武器尝试按钮，点击对比界面ChangeCompareManager
	public const int UNLOCK_EQUIP_BUTTON_TIP = 10008;	//提示往装备界面跳，在对比界面点cancel出装备引导HomeManager/12月25号已更新，新版屏蔽
	public const int UNLOCK_TASK_SYSTEM_SHOW = 10010;	//出现任务系统引导TextBuild/12月25号已更新，新版屏蔽
	public const int UNLOCK_TASK_SYSTEM_TIP = 10011;	//任务突出显示，出现手指TaskButtonManage
	public const int REACH_FIRST_ROAD = 10012;	//抵达难度1，出现邮箱、任务按钮HomeManager
	public const int UNLOCK_MATCH_SYSTEM_TIP = 10013;	//匹配界面引导MatchingManager

	public const int UNLOCK_LV_GIFT = 10101;	//升级奖励打开
	public const int UNLOCK_HOME_TIPS = 10102;	//主界面提示界面，1.Follow引导，预告模式开放

	public const int UNLOCK_WEAPON_BUY = 10201;//出现在武器升级界面，去购买更强的武器
	public const int UNLOCK_FREECOIN_GET = 10200;	//打开金币引导预告
	public const int UNLOCK_WEAPON_UPGRADE = 10202;	//武器强化引导
	public const int UNLOCK_WEAPON_BUY_PLAY = 10204;	//初始武器购买，开始游戏引导点击

	public const int FINISH_GUIDE_SETDEFALT_WEAPON = 11000;//第一次引导打完boss直接返回第三把枪

	public const int UNLOCK_EVENT_TAPTOPLAY_EVENTMODE = 10300;	//入口界面，步骤0
	public const int UNLOCK_EVENT_CLICK_EVENTLIST = 10301;	//	打开金币引导预告2
	public const int WUJINMODE_SHOW_GUIDE = 10230;	//打开无尽模式提示引导
	public const int UNLOCK_EVENT_SHOW_GUIDE = 10302;	//活动界面提示步骤1 活动_打开新界面



	public const int NEED_ENCHANCE_WEAPONLEVEL_CLICK_WEAPON = 10205;	//强化界面点亮，
	public const int NEED_ENCHANCE_WEAPONLEVEL_ENTRY_WEAPON = 10206;	//选择曜石零件引导

	public const int FIRST_GET_FREECHEST = 10400;	//获得绿色火枪
	public const int FIRST_GET_GREENWEAPONCHEST = 10401;	//获得蓝色火枪
	public const int FIRST_GET_BLUEWEAPONCHEST = 10402;	//获得紫色火枪
	public const int FIRST_GET_PURPLEWEAPONCHEST = 10403;	//获得金色火枪
	public const int FIRST_GET_GOLDWEAPONCHEST = 10404;	//打开金币引导预告

	public const int LEVELMODE_DARK_START_GUIDE = 10500;
	public const int LEVELMODE_DARK_END_GUIDE = 10501;	//38天炼狱跳转
	public const int LEVELMODE_DARK_SHOW_GUIDE = 10502;	//38天预告

	public const int LEVELMODE_GOLDCITY_START_GUIDE = 10510;
	public const int LEVELMODE_GOLDCITY_END_GUIDE = 10511;
	public const int LEVELMODE_GOLDCITY_SHOW_GUIDE = 10512;
	public const int LEVELMODE_GOLDCITY_RETRY_GUIDE = 10513;
	public const int LEVELMODE_GOLDCITY_GETREWARD_GUIDE = 10514;
	public const int LEVELMODE_GOLDCITY_RESTART_GUIDE = 10515;

	public const int TRAVEL_EASY_START_GUIDE = 10601;
	public const int TRAVEL_EASY_END_GUIDE = 10602;	//关卡界面普通模式引导跳转（完成第一个任务）
	public const int TRAVEL_EASY_SHOW_GUIDE = 10603;

	public const int TRAVEL_NORMAL_START_GUIDE = 10611;
	public const int TRAVEL_NORMAL_END_GUIDE = 10612;
	public const int TRAVEL_NORMAL_SHOW_GUIDE = 10613;

	public const int TRAVEL_HELL_START_GUIDE = 10621;
	public const int TRAVEL_HELL_END_GUIDE = 10622;
	public const int TRAVEL_HELL_SHOW_GUIDE = 10623;

	public const int FIRST_TRIGGER_SECOND_TUTORIAL = 10100;	//解锁第，金币介绍及进入炼狱预告

	public const int GUIDE_GAME_TOTAL_INTRO_MONSTERBLOOD_START = 20000;//step提示
	public const int GUIDE_HOME_SHOW_SALE = 20002;	//step提示

	public const int GUIDE_STORY_WATCH = 30000;//剧情跳转，7关完成任务播放
	public const int GUIDE_EVENT_HOME_START = 40000;//活动入口返回主界面引导




	/// <summary>
	/// These flags live only in memory, so they are false again for every new instance and are
	/// never written to prefs.
	/// </summary>
	bool _NoQiangzhiHugeGuide = false;
	bool _NoQiangzhiFMFYZBGuide = false;
	bool _NoQiangzhiAoeGuide = false;
	int[] guideCompleteConvertor;
	/// <summary>
	/// Set when the stored guide index is found or set to 0, meaning the player began at guide 0.
	/// </summary>
	bool isStartFormGuide = false;
	public NewbieGuideService ()
	{
	}

	#region INewbieGuideService implementation

	public void InitializeGuide (IList<IList<NewbieGuideStepData>> _guideDatas, IList<string> _ignoredInputList)
	{
		guideDatas = _guideDatas;
		ignoredInputList = _ignoredInputList;
	}

	/// <summary>
	/// Returns whether the guide has already been shown. The first query for an id writes a default
	/// without flushing: false for every id except guide 0. For guide 0 it writes false only when
	/// the factory's isGuideIntroduction is set, so other players have guide 0 counted as already
	/// shown.
	/// </summary>
	public bool IsGuideOccured (int guideIndex)
	{
		// If never checked, try to check if you are the introduced players.!!Can Only Init when Non introduced user.
		if (!SunnyPlayerPrefs.HasKey(IS_OCCUR_GUIDE_KEY + guideIndex.ToString())){
			if(guideIndex == 0){
				if(JinxServiceFactory.SharedJinxServiceFactory().isGuideIntroduction){
					SunnyPlayerPrefs.SetBool(IS_OCCUR_GUIDE_KEY + guideIndex.ToString(), false, false);
				}else{
					SunnyPlayerPrefs.SetBool(IS_OCCUR_GUIDE_KEY + guideIndex.ToString(), true, false);
				}
			}else{
				SunnyPlayerPrefs.SetBool (IS_OCCUR_GUIDE_KEY + guideIndex.ToString (), false, false);
			}

			
		}
		return SunnyPlayerPrefs.GetBool (IS_OCCUR_GUIDE_KEY + guideIndex.ToString ());
	}

	/// <summary>
	/// Marks the guide as shown so that ActivateGuide will no longer start it, unless it is a
	/// recycle guide that is still in the recycle list.
	/// </summary>
	public void BanGuideOccurrence (int guideIndex, bool flush = true)
	{
		SunnyPlayerPrefs.SetBool (IS_OCCUR_GUIDE_KEY + guideIndex.ToString (), true, flush);
	}

	/// <summary>
	/// Clears the shown flag, so the guide can be activated again.
	/// </summary>
	public void activateGuideOccurrence(int guideIndex, bool flush = true)
	{
		SunnyPlayerPrefs.SetBool(IS_OCCUR_GUIDE_KEY + guideIndex.ToString(), false, flush);
	}

	/// <summary>
	/// An empty stored string splits into a single "" entry, which is why AddAsRecycleCandidate
	/// removes "" before appending.
	/// </summary>
	public List<string> GetRecycleList ()
	{
		if (SunnyPlayerPrefs.HasKey (RECYCLE_LIST_KEY)) {
			return new List<string> (SunnyPlayerPrefs.GetString (RECYCLE_LIST_KEY).Split (','));
		}
		return new List<string> ();
	}

	/// <summary>
	/// Adds the guide id to the stored list once and flushes. For example, with "3,7" stored,
	/// adding 9 gives "3,7,9", and adding 7 changes nothing. After RemoveRecycleList has emptied
	/// the list, the "" entry is dropped, so the result is "9" and not ",9".
	/// </summary>
	public void AddAsRecycleCandidate (int index)
	{
		if (!SunnyPlayerPrefs.HasKey (RECYCLE_LIST_KEY)) {
			string recycleListString = index.ToString ();
			SunnyPlayerPrefs.SetString (RECYCLE_LIST_KEY, recycleListString, true);
		} else {
			List<string> recycleList = GetRecycleList ();
			if (!recycleList.Contains (index.ToString ())) {
				if (recycleList.Contains ("")) {
					recycleList.Remove ("");
				}
				recycleList.Add (index.ToString ());
				string recycleListString = String.Join (",", recycleList.ToArray ());
				SunnyPlayerPrefs.SetString (RECYCLE_LIST_KEY, recycleListString, true);
			}
		}
	}

	/// <summary>
	/// Removes the id if it is present and writes the list back. Removing the last id leaves an
	/// empty string under the key, not a deleted key.
	/// </summary>
	public void RemoveRecycleList (int index)
	{
		if (SunnyPlayerPrefs.HasKey (RECYCLE_LIST_KEY)) {
			List<string> recycleList = new List<string> (SunnyPlayerPrefs.GetString (RECYCLE_LIST_KEY).Split (','));
			if (recycleList.Contains (index.ToString ())) {
				recycleList.Remove (index.ToString ());
				string recycleListString = String.Join (",", recycleList.ToArray ());
				SunnyPlayerPrefs.SetString (RECYCLE_LIST_KEY, recycleListString, true);
			}

		}
	}

	/// <summary>
	/// Parses each id with int.Parse, so any non-numeric entry throws. It then keeps the guide
	/// whose first step has the highest priority. The comparison is strict, so on a tie the earlier
	/// entry wins. For example, ids "16","22" with priorities 2 and 5 give 22. An empty array
	/// returns -1.
	/// </summary>
	private int GetMostPriorityGuide (string[] idx)
	{
		int[] idxs = Array.ConvertAll (idx, (string s) => {
			return int.Parse (s);
		});

		int mostPriorityGuideIndex = -1;
		int mostPriorityNum = -1;
		foreach (int i in idxs) {
			if (guideDatas [i] [0].priority > mostPriorityNum) {
				mostPriorityNum = guideDatas [i] [0].priority;
				mostPriorityGuideIndex = i;
			}
		}
		return mostPriorityGuideIndex;
	}

	private bool CheckIsRecycleGuide (int idx)
	{
		return GetGuideStepData ().isRecycleGuide;
	}

	public int GetStepCountOfGuideIndex (int idx)
	{
		return guideDatas [GetGuideIndex ()].Count;
	}

	/// <summary>
	/// On first use, seeds the stored index to 0 for introduction players or to -1 otherwise.
	/// SetGuideIndex calls SetGuideStep, which calls back into this method. This works because the
	/// key has already been written by the time that nested call happens.
	/// </summary>
	public int GetGuideIndex ()
	{
		if (!SunnyPlayerPrefs.HasKey (GUIDE_INDEX_KEY)) {
			if (JinxServiceFactory.SharedJinxServiceFactory ().isGuideIntroduction) {
				SetGuideIndex (0);
				isStartFormGuide = true;
			} else {
				SetGuideIndex (-1);
			}
			return SunnyPlayerPrefs.GetInt (GUIDE_INDEX_KEY);
		}
		int result = SunnyPlayerPrefs.GetInt (GUIDE_INDEX_KEY);
		if (result == 0) {
			isStartFormGuide = true;
		}

		return result;
	}

	/// <summary>
	/// The index is written before the step is reset. This order lets SetGuideStep read the new
	/// index when it decides on conversationIndex.
	/// </summary>
	public void SetGuideIndex (int index)
	{
		SunnyPlayerPrefs.SetInt (GUIDE_INDEX_KEY, index, false);
		//set first index
		if(index == 0){
			isStartFormGuide = true;
		}
		SetGuideStep (0);
	}

	public int GetGuideStep ()
	{
		return SunnyPlayerPrefs.GetInt (GUIDE_STEP_KEY);
	}

	public void SetGuideStep (int step)
	{
		SunnyPlayerPrefs.SetInt (GUIDE_STEP_KEY, step, false);
		if (GetGuideIndex () != -1 && GetGuideStepData ().HasConversation) {
			conversationIndex = 0;
		} else {
			conversationIndex = -1;
		}
	}

	public int GetConversationIndex ()
	{
		return conversationIndex;
	}

	/// <summary>
	/// Returns null when no guide is active. Otherwise it indexes the table directly with the
	/// stored index and step, so those values must lie inside guideDatas.
	/// </summary>
	public NewbieGuideStepData GetGuideStepData ()
	{
		if (GetGuideIndex () == -1) {
			return null;
		} else {
			return guideDatas [GetGuideIndex ()] [GetGuideStep ()];
		}
	}

	/// <summary>
	/// Returns whether the input may go through. With no active guide, every input passes. For
	/// recycle guides the input is never blocked: a matching input advances the guide, and
	/// finishing the guide also removes it from the recycle list, while any other input cancels it
	/// by setting the index to -1. For other guides, only the expected name and type pass, and the
	/// guide advances; every other input is refused.
	/// </summary>
	public bool InputEvent (string _inputName, InputType _inputType)
	{
		int levelIndex = GetGuideIndex ();
		int stepIndex = GetGuideStep ();
		if (levelIndex == -1)
			return true;
		NewbieGuideStepData stepData = GetGuideStepData ();
		if (stepData.isRecycleGuide) {
			if (stepData.inputName == _inputName && stepData.inputType == _inputType) {
				if (PushGuideToNext (levelIndex, stepIndex, stepData)) {
					RemoveRecycleList (levelIndex);
				}
			} else {
				SetGuideIndex (-1);
			}
			return true;
		}
		if (stepData.inputName == _inputName && stepData.inputType == _inputType) {
			PushGuideToNext (levelIndex, stepIndex, stepData);
			return true;
		}
		return false;

	}

	private bool PushGuideToNext (int index, int step, NewbieGuideStepData stepData)
	{
		bool isJumpLevel = false;
		if (stepData.HasConversation && GetConversationIndex () < (stepData.conversation.Length - 1)) {
			conversationIndex++;
		} else if (step < (guideDatas [index].Count - 1)) {
			step++;
			SetGuideStep (step);
		} else {
			SetGuideIndex (stepData.nextGuideIdx);
			SetGuideStep (0);
			conversationIndex = -1;
			isJumpLevel = true;
		}
		newbieGuideUIManager.TryShowGuide ();
		return isJumpLevel;
	}

	/// <summary>
	/// Starts the highest-priority guide among the candidates. A recycle guide that has been shown
	/// and is still in the recycle list is restarted, and its conversation is dropped unless
	/// isKeepTalking is set. A recycle guide that has never been shown is listed as a candidate and
	/// started. Other guides start only if they have never been shown. This method does not mark a
	/// guide as shown.
	/// </summary>
	public void ActivateGuide (string[] idxs)
	{
		int newGuideIndex = GetMostPriorityGuide (idxs);
		NewbieGuideStepData newStepData = guideDatas [newGuideIndex] [0];

		if (newStepData.isRecycleGuide) {
			if (IsGuideOccured (newGuideIndex) && GetRecycleList ().Contains (newGuideIndex.ToString ())) {
				SetGuideIndex (newGuideIndex);
				if (!newStepData.isKeepTalking) {
					conversationIndex = -1;
				}
			} else if (!IsGuideOccured (newGuideIndex)) {
				AddAsRecycleCandidate (newGuideIndex);
				SetGuideIndex (newGuideIndex);
			}
		} else {
			if (!IsGuideOccured (newGuideIndex)) {
				SetGuideIndex (newGuideIndex);
			}
		}
	}

	public bool GetIsFormGuide(){
		return isStartFormGuide;
	}
	public void SetFreeCoinGuidePlayTime ()
	{
		// When the free-coin guide has not been shown and weapon-buy has, this marks the buy-play
		// guide as shown so that it is skipped.
		if (!IsGuideOccured (UNLOCK_FREECOIN_GET) && IsGuideOccured (UNLOCK_WEAPON_BUY) && !IsGuideOccured (UNLOCK_WEAPON_BUY_PLAY)) {
			BanGuideOccurrence (UNLOCK_WEAPON_BUY_PLAY);
		}
	}

	/// <summary>
	/// Deletes the flag and flushes. The next IsGuideOccured call then writes its default again.
	/// </summary>
	public void DeletGuidePrefsKey(int guideIndex){
		SunnyPlayerPrefs.DeleteKey (IS_OCCUR_GUIDE_KEY + guideIndex.ToString (), true);
	}

	public bool GetNoQiangzhiHugeGuide(){
		return _NoQiangzhiHugeGuide;
	}

	public void SetNoQiangzhiHugeGuide(bool NeedGuide){
		_NoQiangzhiHugeGuide = NeedGuide;

	}

	public bool GetNoQiangzhiFMFYZBGuide(){
		return _NoQiangzhiFMFYZBGuide;
	}
	public void SetNoQiangzhiFMFYZBGuide(bool NeedGuide){
		_NoQiangzhiFMFYZBGuide = NeedGuide;
	}

	public bool GetNoQiangzhiAoeGuide(){
		return _NoQiangzhiAoeGuide;
	}
	public void SetNoQiangzhiAoeGuide(bool NeedGuide){
		_NoQiangzhiAoeGuide = NeedGuide;
	}

	



	public void SetZhishiGojState(bool isShow, bool isNeedDarkColor = false)
	{
		newbieGuideUIManager.SetZhishiGojState(isShow, isNeedDarkColor);
	}

    public bool GobjZhiYinIsShowing()
    {
		return newbieGuideUIManager.GobjZhiYinIsShowing;
    }

    public void ShowGobjZhiYin(bool isShow)
    {
		newbieGuideUIManager.ShowGobjZhiYin(isShow);
	}
    #endregion
}





/// <summary>
/// One tutorial step as stored in guideDatas. InputEvent reads priority and isRecycleGuide only
/// from a guide's first step when choosing and filtering.
/// </summary>
public class NewbieGuideStepData
{
    public bool HasConversation;
    public bool isKeepTalking;
	
    public int[] coachConversationIndex;
    public string guideDesc
    {
        get
        {
            // Looks up the localized text for _guideDesc on every read.
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_guideDesc);
        }
    }
    public string[] conversation;
    public string[] conversationIconName;
    /// <summary>
    /// InputEvent advances the step only when both inputName and inputType match the incoming event
    /// exactly.
    /// </summary>
    public string inputName = "anyKey";
    public InputType inputType;
    public Vector3 guideIconPositon = Vector3.zero;
    public int guideIconIndex;
    public string _guideDesc = "";
    public Vector3 guideDescPosition = Vector3.zero;
    /// <summary>
    /// -1 means that leaving the last step sets no active guide.
    /// </summary>
    public int nextGuideIdx = -1;
    public string effectName = "None";
    public Vector3 effectPosition = Vector3.zero;
    public float delayTime = 0;
    public bool isRecycleGuide = false;
	public int priority = 0;
	public bool isAir = false;
}
