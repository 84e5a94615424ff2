/*
 * Central launcher for the game's popup UI, kept as a MonoBehaviour singleton in
 * jinxCommonPopupInstance. Most Show methods follow one path: the window prefab is loaded under
 * UIPopParent (or another parent) through PopParentLoadWindow, which raises the loading panel
 * juhuaPanel for the length of the load, and the result is then configured and shown. Many windows
 * are loaded once and kept in a field that later calls reuse, while others get a fresh instance on
 * every call. Localized text comes from the language service, and short messages go through the
 * shared simplePopupContiner toast. Awake registers screenshot-tool handlers that OnDestroy
 * removes again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class JinxCommonPopup : MonoBehaviour
{
	/// <summary>
	/// Set in both Awake and Start to the most recent instance; the static JuhuaShow/JuhuaHide
	/// reach the loading panel through it and do nothing while it is null.
	/// </summary>
	public static JinxCommonPopup jinxCommonPopupInstance;

	/// <summary>
	/// When true, DelayInvokeTapLinkActivated copies a tap-link code to the clipboard and shows a
	/// toast instead of opening the code-entry window.
	/// </summary>
	[SerializeField] private bool isInGame;

	JinxEventLimitTipsWindow EventTipsWindows;

	/// <summary>
	/// The shared toast container; its first child must carry a UILabel, which ShowSimplePopup
	/// writes the message into.
	/// </summary>
	[SerializeField] private GameObject simplePopupContiner;

	/// <summary>
	/// Cached multiplier detail page, assigned only inside the AddChildEx callback of
	/// ShowTotalMutiPleDetailPage, so it stays null until that first load has completed.
	/// </summary>
	GameObject GobjMutipleDetail;
	private ScoreMultiplierPanel scoreMultiplierPanel;
	[SerializeField] JinxEventRewardPageController jinxEventRewardPageController;

	/// <summary>
	/// Loading panel toggled by JuhuaShow/JuhuaHide. It is a plain on/off switch with no count, so
	/// when two loads overlap, the first to finish hides it while the other is still pending.
	/// </summary>
	[SerializeField] private GameObject juhuaPanel;

	public RewardPopDelegate rewardPopCallBack;

	JinxGuideTipsPopup GuideTipsPopup;

	JinxTempConfirmBuyWindows HuanHuaBuyWindows;

	[SerializeField] GameObject RichWindows;

	[SerializeField] GameObject GobjAdStop;

	[SerializeField] GameObject GobjFangChenmiParent;

	[SerializeField] GameObject GobjAndFanHuiNotUseTips;

	WindowManagerBase GobjNoWifi;

	JinxLevelGiftWindow m_jinxLevelGiftWindow;

	GameObject GobjShowIOSYsGoSetting;

	JinxWeaponFreeCoinWindowsController CurWeaponFreeCoin;
	

	//罐头窗;
	[SerializeField] GameObject DailyCoffeeWindow;

	[SerializeField] GameObject GobjOpenBoxListPage;

	[SerializeField] Transform UIPopParent;

	[SerializeField] Transform TraChooseRoleDetail;
	/// <summary>
	/// Resolved through the service factory on every access rather than stored in a field.
	/// </summary>
	AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

	RealNameWindow RealNameWindow;

	SignUpAndLogInWindow signUpAndLogInWindow;

	DaBaYiChuWindowManager mDaBaYiChuWindow;

	/// <summary>
	/// Local position saved by JuhuaShow(true) so that JuhuaHide(true) can put the panel back. It
	/// starts at Vector3.zero, so a JuhuaHide(true) with no earlier JuhuaShow(true) moves the panel
	/// to the origin.
	/// </summary>
	Vector3 juHuaOriginPosition = Vector3.zero;

	[SerializeField]
	private Transform mFlyPoint;
	PartyInvite TempPartyInvite;

	JinxGetUserICONByMissonTips UserICONByMissonTipsWindow;

	JinxRankShowPlayerInfo RankShowPlayerInfo;

	HuoBiSalePopupWindowManager huoBiSaleWindow;

	JinxWeaponDetailWindowModel jinxWeaponDetailWindow;

	JinxPayPopupWindow PayPopupWindow;

	YinPinSettingUIViewModel YinPinSetting;

	ScreenshotPermissionWindow screenshotPermissionWindow;

	GuangGaoJuanViewModel GuangGaoJuanWindows;

	LiBaoBannerTryWeaponWindow _liBaoBannerTryWeaponWindow;

	LeaderboardCardManager _leaderboardCardManager;

	[SerializeField] private GameObject rechargeWindow;

	/// <summary>
	/// The screenshot-tool events are static members, so handlers added here stay attached after
	/// this component is gone unless OnDestroy removes them; the two lines there must stay in step
	/// with these.
	/// </summary>
	private void Awake()
	{
		jinxCommonPopupInstance = this;
		ScreenshotTool.AutoPopupShareWindow += AutoPopupShareWindow;
		ScreenshotTool.ShowPermissionDeniedWindow += ShowScreenshotPermission;
	}

	private void OnDestroy()
	{
		ScreenshotTool.AutoPopupShareWindow -= AutoPopupShareWindow;
		ScreenshotTool.ShowPermissionDeniedWindow -= ShowScreenshotPermission;
	}

	string GetCurSvTicks => JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
	void Start()
	{
		jinxCommonPopupInstance = this;
	}

	public void JinxNoticeHide()
	{
		// Hides the third child by index, so this depends on the child order in the hierarchy.
		this.transform.GetChild(2).gameObject.SetActive(false);
	}

	public void ShowUnknowGetWayTips()
	{
		ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
			.GetLanguage("Equipement_UnlockTypeTips_UNKNOW"));
	}

	public void ShowSimplePopup(string simpleMessage)
	{
		// The two-argument call binds to the three-parameter overload below, which every toast
		// helper in this class ends up in.
		ShowSimplePopup(simpleMessage, false);
	}

	//警告框;
	public  void ShowSimplePopupByLocalKey(string msgLocalKey)
	{
		var msg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(msgLocalKey);
		ShowSimplePopup(msg);
	}
	/// <summary>
	/// The localized text is used as a format string: with text "Need {0} gems" and args {50}, the
	/// toast reads "Need 50 gems"; a placeholder index beyond the supplied args makes string.Format
	/// throw FormatException.
	/// </summary>
	public  void ShowSimplePopupByLocalKey(string msgLocalKey, params object[] args)
	{
		var msg = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(msgLocalKey);
		ShowSimplePopupFormat(msg, args);
	}

	public void ShowSimplePopupFormat(string simpleMessage, params object[] args)
	{
		ShowSimplePopup(string.Format(simpleMessage, args));
	}

	//轻提示;
	public void ShowSimplePopupCheckNetwork()
	{
		Debug.Log("Who Call");
		// Opens the no-network window rather than a toast.
		ShowNoWifi();
	}

	//广告次数不足;
	public void ShowSimplePopupADNotEnough()
	{
		ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_ad_NotRead"));
	}

	//广告未播放完;
	public void ShowSimplePopupShowADNotComplete()
	{
		// The coroutine is started and stopped by name, because StopCoroutine(string) only stops
		// coroutines that were started with the same string. Restarting it resets the 2-second
		// timer: called twice one second apart, the banner stays up for two seconds after the
		// second call.
		var functionName = "ShowADNotFinishWindowsDelayClose";
		StopCoroutine(functionName);
		StartCoroutine(functionName);
	}

	//缺少金币;
	public void ShowSimplePopupNeedMoreGold()
	{
		ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
			.GetLanguage("JinxCommonPopup_NeedMoreeGold_Tips"));
	}

	public void ShowSimplePopupNeedMoreGold(Vector3 position)
	{
		ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
			.GetLanguage("JinxCommonPopup_NeedMoreeGold_Tips"));
	}

	public void ShowSimplePopupTodayFinish()
	{
		ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
			.GetLanguage("JinxCommonPopup_SimplePopup_TodayFinsh"));
	}

	public void ShowSimplePopupPayFailed()
	{
		ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
			.GetLanguage("JinxCommonPopup_SimplePopup_PayFailed"));
	}

	public void ShowSimplePopupComingsoon()
	{
		ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
			.GetLanguage("JinxCommonPopup_SimplePopup_Comingsoon"));
	}

	//窗口显示在全局;
	public void ShowSimplePopup(string simpleMessage, bool usePosition = true, bool isArShow = false)
	{
		// Switching the container off before writing the text and on again forces
		// OnDisable/OnEnable on it even while a toast is already showing, so whatever it runs on
		// enable starts over with the new message.
		simplePopupContiner.SetActive(false);
		mAudioService.PlayYinXiao("SFX_Window");
		simplePopupContiner.transform.GetChild(0).GetComponent<UILabel>().text = simpleMessage;
		simplePopupContiner.SetActive(true);
	}

	public void SimplePanelActualHide()
	{
		simplePopupContiner.SetActive(false);
	}

	//需要钻石;
	public void ShowBuyDiamodPopup()
	{
		ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
			.GetLanguage("JinxCommonPopup_SimplePopup_NeedMoreGems"));
	}

	IEnumerator DelayPLay()
	{
		yield return new WaitForSeconds(0.4f);
		mAudioService.PlayYinXiao("VO_Weapon_Boosts");
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Keeps the loading panel up for the whole await and hides it once the window exists under
	/// UIPopParent; pos, when given, is passed on to AddChildEx. The parameterless
	/// JuhuaShow/JuhuaHide calls bind to the static versions, so they act on the singleton's panel.
	/// </summary>
	private async Task<T> PopParentLoadWindow<T>(string path, Vector3? pos = null) where T : Component
	{
		JuhuaShow();
		var window = await UIPopParent.AddChildEx<T>(path, pos);
		JuhuaHide();

		return window;
	}

	/// <summary>
	/// Untyped twin that returns the root GameObject, for prefabs whose components the caller
	/// fetches itself.
	/// </summary>
	private async Task<GameObject> PopParentLoadWindow(string path, Vector3? pos = null)
	{
		JuhuaShow();
		var window = await UIPopParent.AddChildEx(path, pos);
		JuhuaHide();
		return window;
	}

	public async Task<JinxTempConfirmBuyWindows> GetHuanHuaBuyWindows()
	{
		// Unity's bool conversion also treats a destroyed window as false, so a cached window that
		// was destroyed elsewhere is reloaded here instead of being reused.
		if (!HuanHuaBuyWindows)
		{
			HuanHuaBuyWindows = await PopParentLoadWindow<JinxTempConfirmBuyWindows>("UI/Home/Pop_HUANHUA");
		}

		return HuanHuaBuyWindows;
	}

	// 邀请函弹窗;
	public async void ShowPartyInvitePage(GuideType guideType)
	{
		if (!TempPartyInvite)
		{
			TempPartyInvite = await PopParentLoadWindow<PartyInvite>("UI/Home/Pop_PARTYyindao");
		}

		TempPartyInvite.ShowPartyInvitePage(guideType);
	}

	public async void ShowUserICONByMissonTipsWindow(GoodsInfo Goods,string UIsprName, string MissonTypeIntro, int CompleteMissonCount,int realTarget,
		Action ClickMissonGetBth, bool CanGetTheICON,Action SetBackBthForAnd)
	{
		if (!UserICONByMissonTipsWindow)
		{
			UserICONByMissonTipsWindow = await PopParentLoadWindow<JinxGetUserICONByMissonTips>("UI/Home/Pop_iConMisson");
		}
		// Goods must not be null. The window is refilled from the arguments on every call,
		// including when the cached instance is reused.
		UserICONByMissonTipsWindow.SetInfoSpr(Goods.spriteName,Goods.AtlasType);
		UserICONByMissonTipsWindow.SetTitle(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(
			"MISSION_ICON"));
		UserICONByMissonTipsWindow.SetMissoinTypeICON(UIsprName);
		UserICONByMissonTipsWindow.Setinfo(MissonTypeIntro);
		// The progress text and the slider take the same two counts: 3 and 10 give the texts "3"
		// and "10" and a slider set from 3 of 10.
		UserICONByMissonTipsWindow.SetJinduText(CompleteMissonCount.ToString(),realTarget.ToString());
		UserICONByMissonTipsWindow.SetJinduSlider(CompleteMissonCount,realTarget);
		UserICONByMissonTipsWindow.SetButtonFunc(ClickMissonGetBth);
		UserICONByMissonTipsWindow.SetBuyButtonBgColor(CanGetTheICON);
		UserICONByMissonTipsWindow.SetCloseWindowsCallBack(SetBackBthForAnd);
		UserICONByMissonTipsWindow.ShowWindows();
	}

	public void CloseUserICONByMissonTipsWindow()
	{
		if (UserICONByMissonTipsWindow)
		{
			UserICONByMissonTipsWindow.CloseWindows();
		}
	}

	public async void ShowPlayerInfoPage(bool _isSelf, LiaoTianPlayerInfoDetail data = null,
		Action onCloseWindow = null, Action<YueKaState> onBuyYueKaSuccess = null)
	{
		// Loads under this component's own transform rather than UIPopParent. The loading panel
		// stays up until the page's own async fill has finished, not just until the prefab exists.
		JuhuaShow();
		if (!RankShowPlayerInfo)
		{
			RankShowPlayerInfo = await transform.AddChildEx<JinxRankShowPlayerInfo>("UI/Home/Home_PlayerInfo");
			// A freshly loaded page is hidden at once, so it appears only after ShowPlayerInfoPage
			// has filled it with data.
			RankShowPlayerInfo.ShowUI(false);
		}
		await RankShowPlayerInfo.ShowPlayerInfoPage(_isSelf, data, onCloseWindow, onBuyYueKaSuccess);
		JuhuaHide();
	}

	/// <summary>
	/// Same load-and-fill flow as above, fed from a leaderboard entry.
	/// </summary>
	public async void ShowPlayerInfoPage(JINXRankItemInfo info, bool _isSelf, Action onCloseWindow,
		Action<YueKaState> onBuyYueKaSuccess)
	{
		JuhuaShow();
		if (!RankShowPlayerInfo)
		{
			RankShowPlayerInfo = await transform.AddChildEx<JinxRankShowPlayerInfo>("UI/Home/Home_PlayerInfo");
			RankShowPlayerInfo.ShowUI(false);
		}
		await RankShowPlayerInfo.ShowPlayerInfoPage(info, _isSelf, onCloseWindow, onBuyYueKaSuccess);
		JuhuaHide();
	}

	/// <summary>
	/// Same load-and-fill flow as above, fed from an event result.
	/// </summary>
	public async void ShowPlayerInfoPage(EventResult Player, bool _isSelf, Action onCloseWindow,
		Action<YueKaState> onBuyYueKaSuccess)
	{
		JuhuaShow();
		if (!RankShowPlayerInfo)
		{
			RankShowPlayerInfo = await transform.AddChildEx<JinxRankShowPlayerInfo>("UI/Home/Home_PlayerInfo");
			RankShowPlayerInfo.ShowUI(false);
		}
		await RankShowPlayerInfo.ShowPlayerInfoPage(Player, _isSelf, onCloseWindow, onBuyYueKaSuccess);
		JuhuaHide();
	}

	public async void ShowScoreMultiplierPanel(int upMultiplier, Action callBack, int _where)
	{
		if (!scoreMultiplierPanel)
		{
			scoreMultiplierPanel = await PopParentLoadWindow<ScoreMultiplierPanel>("UI/Home/Pop_ScoreMultiplier");
		}
		mAudioService.PlayYinXiao("SFX_Multiplier_Increase");
		mAudioService.PlayYinXiao("SFX_Weapon_MAX");
		scoreMultiplierPanel.ShowPopup(upMultiplier, callBack, _where);
		StartCoroutine("DelayPLay");
	}

	public void ShowEventRewardPageWithRankPrize(List<JinxReward> eventRewardList, int userRank, string context,
		RewardPopDelegate callBack)
	{
		// Forwards to the controller assigned in the inspector; it is not loaded on demand like
		// the windows above.
		jinxEventRewardPageController.ShowRankReward(eventRewardList, userRank, context, callBack);
	}

	//检查进度奖励;
	public void CheckEventProcessPrize(List<JinxEventInfo> _jinxEventInfoList)
	{
		jinxEventRewardPageController.CheckEventListProcessPrize(_jinxEventInfoList);
	}
	
	/// <summary>
	/// With isArShow the current position is saved and the panel moves to (0, 0, -1200); a matching
	/// JuhuaHide(true) must follow to restore it.
	/// </summary>
	public void JuhuaShow(bool isArShow = false)
	{
		if (isArShow)
		{
			juHuaOriginPosition = juhuaPanel.transform.localPosition;
			juhuaPanel.transform.localPosition = new Vector3(0, 0, -1200);
		}
		juhuaPanel.SetActiveEx(true);
	}

	public void JuhuaHide(bool isArShow = false)
	{
		if (isArShow)
		{
			juhuaPanel.transform.localPosition = juHuaOriginPosition;
		}
		juhuaPanel.SetActiveEx(false);
	}
	/// <summary>
	/// Parameterless calls inside this class resolve here, not to the optional-parameter instance
	/// method, so they always go through the singleton.
	/// </summary>
	public static void JuhuaShow()
	{
		if (jinxCommonPopupInstance != null)
		{
			jinxCommonPopupInstance.JuhuaShow(false);
		}
	}

	public static void JuhuaHide()
	{
		if (jinxCommonPopupInstance != null)
		{
			jinxCommonPopupInstance.JuhuaHide(false);
		}
	}

	public async void ShowBuyTicksWindows(int eventid, Action _SuccessCallBack, Action ClickBackBtnCallBack)
	{
		// Not cached: every call creates a new window at z -2000.
		var window = await PopParentLoadWindow<JinxEventBuyTicksWindowsViewModel>("UI/Home/Pop_EventTickNotEnough",
			new Vector3(0, 0, -2000));
		window.SetEventBuyTickWindow(eventid, _SuccessCallBack, ClickBackBtnCallBack);
		window.ShowView();
	}

	//活动限制提示;
	public async void showtEventLimitTips(JinxEventInfo _EVENTINFO, Action<int> _callFun, Action ClickBackBtnCallBack)
	{
		if (!EventTipsWindows)
		{
			EventTipsWindows = await PopParentLoadWindow<JinxEventLimitTipsWindow>("UI/Home/Pop_EventLimitTips");
		}

		// limit_addscroe is shown as the main text and limit_atk as the second line.
		var A = _EVENTINFO.limit_addscroe.ToString();
		EventTipsWindows.SetLabInfo2(_EVENTINFO.limit_atk.ToString());
		// rank_type is compared as a string: "0" gets the fixed bonus sprite with
		// SetBaifenHaoShow(true), and any other value takes its icon from TaskService for that
		// type with SetBaifenHaoShow(false).
		if (_EVENTINFO.rank_type == "0")
		{
			EventTipsWindows.SetInfoSpr("Player_Icon_Jiacheng_big");
			EventTipsWindows.SetBaifenHaoShow(true);
		}
		else
		{
			EventTipsWindows.SetInfoSpr(TaskService.SharedTaskService.GetTaskIconByType(_EVENTINFO.rank_type));
			EventTipsWindows.SetBaifenHaoShow(false);
		}

		EventTipsWindows.SetInfo2Icon("Player_wuqi_pinjie_Bai");
		EventTipsWindows.Setinfo(A);
		EventTipsWindows.SetCloseWindowCallBack(ClickBackBtnCallBack);
		EventTipsWindows.SetClickButtonFun(_EVENTINFO.id, _callFun);
		EventTipsWindows.SetActiveEx(true);
	}
	//积分商店ad;
	public async void ShowADCoinsTips(Action onCloseWindow = null)
	{
		// Not cached: a new window is created on every call.
		var window = await PopParentLoadWindow<AdCoinTipsWindow>("UI/Home/Pop_ADCoinTips");
		window.ShowWindow(onCloseWindow);
	}

	/// <summary>
	///     产外使用用户修改名字窗口
	/// </summary>
	public async void ShowGiveName(bool _NeedShowSign)
	{
		// The instance is renamed and moved to z -2000; SetIsChangeData gets false here, whereas
		// ShowNewGiveName passes true.
		var go = await PopParentLoadWindow<JinxGuideChangeName>("UI/ChangeNickNamePage");
		go.name = "ChangeNickNamePage";
		go.transform.localPosition = new Vector3(0, 0, -2000);
		go.SetIsChangeData(false);
		go.isNeedShoWSignin = _NeedShowSign;
	}

	public async void ShowChangeGender()
	{
		// Both branches end with the same Inite(true, false) call; the only difference is whether
		// the page must be loaded first.
		if (GenderObj != null)
		{
			GenderObj.SetActive(true);
			GenderObj.transform.GetComponent<SettingJinxGenderPage>().Inite(true, false);
		}
		else
		{
			GenderObj = await PopParentLoadWindow("UI/ChangeGender");
			GenderObj.transform.localPosition = new Vector3(0, 0, -2000);
			GenderObj.name = "ChangeGender";
			GenderObj.SetActive(true);
			GenderObj.transform.GetComponent<SettingJinxGenderPage>().Inite(true, false);
		}
	}
	/// <summary>
	/// Cache for the gender page root, declared after the method that fills it.
	/// </summary>
	GameObject GenderObj;
	
	public async void ShowNewGiveName(bool _NeedShowSign)
	{
		// A new instance every call. The prefab root must carry both SettingJinxGenderPage and
		// JinxGuideChangeName, or GetComponent returns null and the following calls throw.
		var go = await PopParentLoadWindow("UI/ChangeData");
		go.transform.localPosition = new Vector3(0, 0, -2000);
		go.gameObject.SetActive(true);
		go.name = "ChangeData";
		go.transform.GetComponent<SettingJinxGenderPage>().Inite(false, false);
		go.transform.GetComponent<JinxGuideChangeName>().SetIsChangeData(true);
		go.transform.GetComponent<JinxGuideChangeName>().isNeedShoWSignin = _NeedShowSign;
	}

	public void ShowMutipleTipsBuyWeapon()
	{
		ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
			.GetLanguage("ScoreMuti_Tips_BuyWeapon"));
	}

	public void ShowMutipleTipsUpgradeWeapon()
	{
		ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
			.GetLanguage("ScoreMuti_Tips_UpgradeWeapon"));
	}

	public void ShowMutipleTipsUpgradeRoleLevel()
	{
		ShowSimplePopup(
			JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ScoreMuti_Tips_Gril"));
	}

	public void ShowMutipleTipsCollcetEquip()
	{
		ShowSimplePopup(
			JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ScoreMuti_Tips_Suits"));
	}

	/// <summary>
	/// Reuse re-registers the close callback, so a reused page reports closing to the latest caller
	/// rather than the first.
	/// </summary>
	public void ShowTotalMutiPleDetailPage(Action _CloseWindowscallBack = null)
	{
		if (GobjMutipleDetail != null)
		{
			GobjMutipleDetail.SetActive(true);
			GobjMutipleDetail.transform.GetComponent<JinxMutipleDetailPageControl>()
				.SetCloseCallBack(_CloseWindowscallBack);
		}
		else
		{
			// Loaded under the parent of this object at z -4500, unlike most windows. The callback
			// form means the cache takes effect only after the first load has completed.
			transform.parent.AddChildEx("UI/MUTIPLE", coinObj =>
			{
				coinObj.transform.localPosition = new Vector3(0, 0, -4500);
				coinObj.gameObject.SetActive(true);
				coinObj.name = "MutiPleDetail";
				GobjMutipleDetail = coinObj;
				GobjMutipleDetail.transform.GetComponent<JinxMutipleDetailPageControl>()
					.SetCloseCallBack(_CloseWindowscallBack);
			});
		}
	}

	public void CloseTotalMutiPleDetailPage()
	{
		if (GobjMutipleDetail != null)
		{
			// Does nothing if the page has never been loaded.
			GobjMutipleDetail.transform.GetComponent<JinxMutipleDetailPageControl>().Call4Hide();
		}
	}

	public async void ShowGuideTipsPopup(Action OnCloseWindow)
	{
		if (!GuideTipsPopup)
		{
			// Loaded once and reused; every call passes its own close callback.
			GuideTipsPopup = await PopParentLoadWindow<JinxGuideTipsPopup>("UI/Home/Pop_JiaoChengWin");
		}

		GuideTipsPopup.ShowTheGuideTipsPopup(OnCloseWindow);
	}

	public async void ShowWeaponFreeCoinWindows(int Travel, Action onCloseWindow)
	{
		if (!CurWeaponFreeCoin)
		{
			CurWeaponFreeCoin = await PopParentLoadWindow<JinxWeaponFreeCoinWindowsController>(
				"UI/Home/Pop_WeaponFreeCoin");
		}

		// The coin target is set before showing, so a reused window displays the Travel value of
		// this call.
		CurWeaponFreeCoin.SetNeedGetFreeCoin(Travel);
		CurWeaponFreeCoin.ShowWeaponFreeCoinWindows(onCloseWindow);
	}

	public async void ShowSaleItemInfoWindow(string ItemIconSprName, AtlasTypes atlasTypes, string ItemName,
		string InfoLab)
	{
		var window = await PopParentLoadWindow<SaleItemInfoWindow>("UI/Home/Pop_ItemInfoWindow");
		window.ShowSaleItemInfoWindow(ItemIconSprName, atlasTypes, ItemName, InfoLab);
	}

	public async void ShowSaleItemInfoWindow(string ItemIconSprName, INGUIAtlas atlas, string ItemName, string InfoLab)
	{
		var window = await PopParentLoadWindow<SaleItemInfoWindow>("UI/Home/Pop_ItemInfoWindow");
		window.ShowSaleItemInfoWindow(ItemIconSprName, atlas, ItemName, InfoLab);
	}

	/// <summary>
	/// The config's Title and Contents are language keys and are translated here before display.
	/// </summary>
	public void ShowSaleItemInfoWindow(GoodsFindWayConfig config)
	{
		ShowSaleItemInfoWindow(config.IconSpriteName,
			config.AtlasType, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
				.GetLanguage(config.Title), JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
				.GetLanguage(config.Contents));
	}

	/// <summary>
	/// Returns true when a tip was shown. For example, LeiJiGetCoin opens the coin info window and
	/// returns true, while LeiJiReliveTimes, MaxReliveTimes and any value not listed show nothing
	/// and return false.
	/// </summary>
	public bool ShowLeiLiRenWuFinishJieSao(RenWuTargetType targetType)
	{
		var Fellow = false;
		switch (targetType)
		{
			case RenWuTargetType.LeiJiGetCoin:
				Fellow = true;
				ShowSaleItemInfoWindow("Player_Icon_Coins_Big", AtlasTypes.Other,
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("COIN"),
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("CoinGetWayTips"));
				break;
			case RenWuTargetType.LeiJiGetDiamond:
				Fellow = true;
				ShowSaleItemInfoWindow("Player_Icon_Gems_Big", AtlasTypes.Other,
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GEM"),
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GemGetWayTips"));
				break;
			case RenWuTargetType.LeiJiGetSaiQianGameTool:
				Fellow = true;
				// An empty sprite name is passed for this type.
				ShowSaleItemInfoWindow("", AtlasTypes.Other,
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GamePreTool"),
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
						.GetLanguage("GameToolGetWayTips"));
				break;
			case RenWuTargetType.ScoreMultiplier:
				Fellow = true;
				ShowSaleItemInfoWindow("Player_Icon_Jiacheng_SuperBig", AtlasTypes.Other,
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
						.GetLanguage("Event_UnlockTypeTips_TOTALMULTIPLE"), JinxServiceFactory.SharedJinxServiceFactory()
						.GetQuaviRiaDataService().GetLanguage("ScoreMultiplierGetWayTips"));
				break;
			case RenWuTargetType.LeiJiCostCoin:
				Fellow = true;
				ShowSaleItemInfoWindow("Player_Icon_Coins_Big", AtlasTypes.Other,
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("COIN"),
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("CoinCostWayTips"));
				break;
			case RenWuTargetType.LeiJiCostDiamond:
				Fellow = true;
				ShowSaleItemInfoWindow("Player_Icon_Gems_Big", AtlasTypes.Other,
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GEM"),
					JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GemCostWayTips"));
				break;
			case RenWuTargetType.Login:
				Fellow = true;
				ShowSimplePopupByLocalKey("RenWu_LoginTips");
				break;
			case RenWuTargetType.LeiJiReliveTimes:
				break;
			case RenWuTargetType.MaxReliveTimes:
				break;
		}

		return Fellow;
	}

	public void ShowRichIconBuyWindowsInfo(Action<bool> onCloseWindow, Action onPaySuccess)
	{
		// The rich-sale popup is built under RichWindows, which must be assigned in the inspector.
		RichSaleUIViewModel.ShowRichSalePopup(RichWindows.transform, onCloseWindow, onPaySuccess);
	}

	public void ShowSpecialLevelUnlockTips(int Trvael)
	{
		var A = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
			.GetLanguage("JinxCommonPopup_PopupTips_DarkUnlock_MaxATK");
		var B = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
		// The square-bracket segments are NGUI colour tags. With Trvael 30 the text becomes
		// "[00F4FFFF]A[FFE163FF]30[808080FF]  |  [FFFFFFFF]B", where A and B are the two localized
		// strings.
		var info = string.Format("[00F4FFFF]{0}[FFE163FF]{1}[808080FF]  |  [FFFFFFFF]{2}", A, Trvael.ToString(), B);
		ShowSimplePopup(info);
	}

	IEnumerator ShowADNotFinishWindowsDelayClose()
	{
		GobjAdStop.SetActive(true);
		// A realtime wait ignores Time.timeScale, so the banner still clears after 2 seconds while
		// the game is paused.
		yield return new WaitForSecondsRealtime(2);
		GobjAdStop.SetActive(false);
	}

	public async void ShowSaleSpecialeRwInfoWindow(string ItemIconSprName, string ItemName, string InfoLab,
		UIAtlas SprAtlas)
	{
		// Uses the same prefab path as ShowSaleItemInfoWindow but asks for the
		// SaleSpecialeRwInfoWindow component.
		var window = await PopParentLoadWindow<SaleSpecialeRwInfoWindow>("UI/Home/Pop_ItemInfoWindow");
		window.ShowSaleSpecialeRwInfoWindow(ItemIconSprName, ItemName, InfoLab, SprAtlas);
	}

	public void ShowAndroidFanHuiBthContUse()
	{
		// Same restart-by-name pattern as ShowSimplePopupShowADNotComplete, with a 2-second
		// realtime timer.
		var functionName = "AndroidFanHuiBthContUseDelayClose";
		StopCoroutine(functionName);
		StartCoroutine(functionName);
	}

	IEnumerator AndroidFanHuiBthContUseDelayClose()
	{
		GobjAndFanHuiNotUseTips.SetActive(true);
		yield return new WaitForSecondsRealtime(2);
		GobjAndFanHuiNotUseTips.SetActive(false);
	}

	public async void ShowDailyCoffee(Action AndroidReturnBtnCallBack, Action RefreshWeaponListCallBack = null,
		Action RefreshHomeBtnNewCallBack = null, int WeaponId = -1, bool IsInHome = true)
	{
		// A new page is created under DailyCoffeeWindow on every call and set inactive before
		// ShowDailyMissionPage fills and shows it.
		JuhuaShow();
		var window = await DailyCoffeeWindow.transform
			.AddChildEx<DailyMissionPageController>("UI/DailyMission");
		JuhuaHide();
		window.gameObject.SetActive(false);
		window.ShowDailyMissionPage(AndroidReturnBtnCallBack, RefreshWeaponListCallBack, RefreshHomeBtnNewCallBack,
			WeaponId, IsInHome);
		// Stopping the voice line before playing it makes it start from the beginning each time
		// the page opens.
		mAudioService.StopAudio("VO_coffe");
		mAudioService.PlaytAudio("VO_coffe", 1.0f, false);
	}

	public async void ShowLevelGiftWindow(Action GetRewardSuccCallBack)
	{
		if (!m_jinxLevelGiftWindow)
		{
			m_jinxLevelGiftWindow = await PopParentLoadWindow<JinxLevelGiftWindow>("UI/Home/Pop_LevelGift");
		}

		m_jinxLevelGiftWindow.ShowLvGiftWindow(GetRewardSuccCallBack);
	}

	public async void ShowNoWifi()
	{
		if (!GobjNoWifi)
		{
			// Loaded once at (0, 90, -1000); the empty CloseNoWifi is passed as the close
			// callback.
			GobjNoWifi = await PopParentLoadWindow<WindowManagerBase>("UI/Home/Pop_NoWifi", new Vector3(0, 90, -1000));
		}

		GobjNoWifi.ShowWindow(CloseNoWifi);
	}

	void CloseNoWifi()
	{
	}

	public void ShowHaoPingWindows(string openWay, Action _backBtnCallBack)
	{
		// Callback-style load under this transform at z -6000, with no caching, so each call
		// creates another window; the two methods below follow the same pattern.
		transform.AddChildEx("UI/EN_CN/EN/HAOPING", (GoogleHaoPingWindow obj) =>
		{
			obj.transform.localPosition = new Vector3(0, 0, -6000);
			obj.ShowWindow(openWay, _backBtnCallBack);
		});
	}

	public void ShowWuQiHaoPingWindows(string openWay, Action _backBtnCallBack)
	{
		transform.AddChildEx("UI/EN_CN/EN/FengKuangAnShi", (WuQiHaoPingWindow obj) =>
		{
			obj.transform.localPosition = new Vector3(0, 0, -6000);
			obj.ShowWindow(openWay, _backBtnCallBack);
		});
	}

	public void ShowTapGaoQianWindows(Action _backBtnCallBack, Action _onClickJumpCallback)
	{
		transform.AddChildEx("UI/EN_CN/EN/TaptapTiaoZhuan", (TapGaoQianPopupWindow obj) =>
		{
			obj.transform.localPosition = new Vector3(0, 0, -6000);
			obj.ShowTapGaoQianPopupWindow(_backBtnCallBack, _onClickJumpCallback);
		});
	}

	/// <summary>
	/// Cache for the YinSi window, shown again on later calls.
	/// </summary>
	CommonPopupWindow GobjYinSiWindow;

	public async void ShowGobjYinSiWindow()
	{
		if (GobjYinSiWindow == null)
		{
			GobjYinSiWindow = await PopParentLoadWindow<CommonPopupWindow>("UI/YinSiWindow");
			GobjYinSiWindow.transform.localPosition = new Vector3(0, 0, -1000);
			GobjYinSiWindow.ShowPopWindow();
		}
		else
		{
			GobjYinSiWindow.ShowPopWindow();
		}
	}

	//万圣节预设
	string GetSpecialMarketPreName(string saleID)
	{
		// Returns a prefab path only for "Charlie"; every other ID gives an empty string.
		var reString = "";
		if (saleID == "Charlie")
			reString = "PrimitiveObjects/BigEvent/HalloweenPre/CharlieMarket";

		return reString;
	}

	//特殊活动预设Parent
	public const string JinxBlaBlaBla_ResourcePath = "UI/JinxBlaBlaBla";

	[SerializeField] private Transform _jinxBlaBlaBla_Parent;

	/// <summary>
	/// Falls back to the child named "39_JinxBlaBlaBla" when the inspector field is empty, and
	/// stores the result for later calls.
	/// </summary>
	public Transform jinxBlaBlaBla_Parent
	{
		get
		{
			if (_jinxBlaBlaBla_Parent == null)
			{
				_jinxBlaBlaBla_Parent = transform.Find<Transform>("39_JinxBlaBlaBla");
			}

			return _jinxBlaBlaBla_Parent;
		}
	}

	public async void ShowTotalAmount(Action closeWindowCallBack = null, Action OnOpenWindow = null)
	{
		// When not unlocked, only a toast is shown and no window opens. The AR layout flips the
		// order: with an unlock value of 6, the non-AR text is "[00F4FFFF]B[FFE163FF]6[808080FF]
		// |  [FFFFFFFF]A" and the AR text puts A first and B last.
		if (ElmeTiaDSer.isUnlockLeiChong() == false)
		{
			var A = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
				.GetLanguage("UNLOCK");
			var B = ElmeTiaDSer.UnlockLeiChongTypeDEC();

			var info = GameLanguageIP.isAR
				? string.Format("{0}[808080FF]  |  [FFE163FF]{1} [00F4FFFF]{2}", A, ElmeTiaDSer.GetLeiChongUnlockValue(),
					B)
				: string.Format("[00F4FFFF]{0}[FFE163FF]{1}[808080FF]  |  [FFFFFFFF]{2}", B,
					ElmeTiaDSer.GetLeiChongUnlockValue(), A);
			ShowSimplePopup(info);
			return;
		}

		JuhuaShow();
		// The loading panel covers the whole awaited open; OnOpenWindow runs only once it has
		// finished.
		await RechargeWindowController.ShowTotalAmount(rechargeWindow.transform, closeWindowCallBack);
		JuhuaHide();
		OnOpenWindow?.Invoke();
	}

	public void ShowHolidaySignWindow(Action closeWindowCallBack = null, Action OnOpenWindow = null)
	{
		JuhuaShow();
		// The panel is hidden inside the load callback, and OnOpenWindow fires there before the
		// window is configured and shown.
		rechargeWindow.transform.AddChildEx(HolidaySignConfigService.GetPrefabPath(), (HolidaySignWindowUIViewModel model) =>
		{
			JuhuaHide();
			OnOpenWindow?.Invoke();
			model.SetCloseWindowCallBack(closeWindowCallBack);
			model.ShowView(true);
		});
	}

	RoleModelDisplayController mRoleModelDisplayController;

	/// <summary>
	/// Loaded once; onComplete receives the cached controller on every call, after the first load
	/// when there is one.
	/// </summary>
	public async void GetRoleModelDisplayController(Action<RoleModelDisplayController> onComplete)
	{
		if (!mRoleModelDisplayController)
		{
			mRoleModelDisplayController = await PopParentLoadWindow<RoleModelDisplayController>("UI/RoleModelDisplay");
		}

		onComplete?.Invoke(mRoleModelDisplayController);
	}

	EasyModeRewardRoleModelDisplayController mEasyModeRewardRoleModelDisplayController;

	public async void GetEasyModeRewardRoleModelDisplayController(Action<EasyModeRewardRoleModelDisplayController> onComplete)
	{
		// Loaded directly rather than through PopParentLoadWindow so that the loading panel also
		// covers InitDisplayWindow; onComplete runs only after initialisation.
		if (mEasyModeRewardRoleModelDisplayController == null)
		{
			JuhuaShow();
			mEasyModeRewardRoleModelDisplayController = await UIPopParent.AddChildEx<EasyModeRewardRoleModelDisplayController>("UI/EasyModeRewardDisplay");

			await mEasyModeRewardRoleModelDisplayController.InitDisplayWindow();
			JuhuaHide();
			onComplete?.Invoke(mEasyModeRewardRoleModelDisplayController);
		}
		else
		{
			onComplete?.Invoke(mEasyModeRewardRoleModelDisplayController);
		}

	}

	public async void ShowHuoWenJoinTimesAddWindow(Action watchADSuccessCallBack, Action<string> watchADFailCallBack,
		bool isLast)
	{
		var huoWenTiliWatchADPopupWindow =
			await PopParentLoadWindow<HuoWenTiliWatchADPopupWindow>("UI/HuoWenJoinTimesADWindow");
		huoWenTiliWatchADPopupWindow.transform.localPosition = new Vector3(0, 0, -2500);
		huoWenTiliWatchADPopupWindow.ShowWatchADWindow(watchADSuccessCallBack, watchADFailCallBack, isLast);
	}

	public async void ShowIOSYSGoSetting()
	{
		if (!GobjShowIOSYsGoSetting)
		{
			GobjShowIOSYsGoSetting =
				await PopParentLoadWindow("UI/Home/Pop_GobjIOSSeting", new Vector3(0, 0, -1000));
		}

		GobjShowIOSYsGoSetting.SetActive(true);
	}

	public void IOSYSGoSettingFun()
	{
		if (GobjShowIOSYsGoSetting)
		{
			GobjShowIOSYsGoSetting.SetActive(false);
		}
	}

	public async void ShowPayPopupWindow(string price, Action<int> OrderPay, Action<string> OnCloseWindow)
	{
		if (!PayPopupWindow)
		{
			var window = await PopParentLoadWindow<JinxPayPopupWindow>("UI/PayWayPopupWindow");
			PayPopupWindow = window;
		}

		PayPopupWindow.SetPrice(price);
		PayPopupWindow.SetClickPayWayCallBack(OrderPay);
		PayPopupWindow.SetOnCloseWindow(OnCloseWindow);
		PayPopupWindow.DoShow();
	}

	public async void ShowRealNameWindow(Action<int> CloseCallBack, bool CanCloseWindow = true)
	{
		if (!RealNameWindow)
		{
			var window = await PopParentLoadWindow<RealNameWindow>("UI/Home/Pop_ShiMing");
			RealNameWindow = window;
		}

		RealNameWindow.ShowWindow(CloseCallBack, CanCloseWindow);
	}

	

	public async void ShowGuangGaoJuanWindows(Action PWatchADFun, Action PUseGuangGaoJuanCallBack,
		Action<string> CloseWindowCallBack = null, bool needShowNoAdGift = false, System.Action buyNoAdSuccess = null)
	{
		// Without any ad coupons, no window is shown and the call goes straight to the ad
		// function.
		if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetOwnGuangGaoBiCount() > 0)
		{
			if (GuangGaoJuanWindows != null)
			{
				GuangGaoJuanWindows.SetIniteData(PWatchADFun, PUseGuangGaoJuanCallBack, CloseWindowCallBack);
				GuangGaoJuanWindows.ShowUseGuangGaoJuanView(needShowNoAdGift, buyNoAdSuccess);
			}
			else
			{
				GuangGaoJuanWindows = await PopParentLoadWindow<GuangGaoJuanViewModel>("UI/GuangGaoQuan");
				GuangGaoJuanWindows.transform.localPosition = new Vector3(0, 0, -5000);
				// After the first load, the method calls itself; the count is read again, and the
				// call now takes the cached branch. If the count has dropped to zero in the
				// meantime, PWatchADFun runs instead of the window.
				ShowGuangGaoJuanWindows(PWatchADFun, PUseGuangGaoJuanCallBack, CloseWindowCallBack, needShowNoAdGift, buyNoAdSuccess);
			}
		}
		else
		{
			PWatchADFun?.Invoke();
		}
	}

	ZuoBiWindows ZuoBiWindow;

	public async void ShowZuoBiWindows(string reason)
	{
		// Loaded once at z -6000; each call passes the new reason to the same window.
		if (ZuoBiWindow == null)
		{
			ZuoBiWindow = await PopParentLoadWindow<ZuoBiWindows>("UI/EN_CN/EN/ZuoBi_Win");
			ZuoBiWindow.transform.localPosition = new Vector3(0, 0, -6000);
			ZuoBiWindow.ShowZuobiWindows(reason);
		}
		else
		{
			ZuoBiWindow.ShowZuobiWindows(reason);
		}

	}

	TimeZuoBiWindows TimeZuoBiWindow;

	public async void ShowTimeZuoBiWindows(DateTime time, Action onCloseWindow)
	{
		if (TimeZuoBiWindow == null)
		{
			// Loaded once at z -3000; each later call reuses the window with the new time and
			// callback.
			TimeZuoBiWindow = await PopParentLoadWindow<TimeZuoBiWindows>("UI/EN_CN/EN/ZuoBi_WinTime");
			TimeZuoBiWindow.transform.localPosition = new Vector3(0, 0, -3000);
			TimeZuoBiWindow.ShowTimeZuoBiWindows(time, onCloseWindow);
		}
		else
		{
			TimeZuoBiWindow.ShowTimeZuoBiWindows(time, onCloseWindow);
		}

	}

	public async void ShowFutureBox(Action onCloseWindow,Action<JinxReward> onLingQuHuoBi,ICunQianGuanConfig config,Action refreshDianQuanCount=null)
	{
		// A new instance every call; all callbacks and the config are set before ShowView.
		var window = await PopParentLoadWindow<HuoWenCunQianGuanUIViewMode>("UI/EN_CN/EN/FutureBox");

		window.transform.localPosition = new Vector3(0, 0, -5000);
		window.SetOnCloseWindow(onCloseWindow);
		window.SetLingQuHuoBi(onLingQuHuoBi);
		window.SetRefreshDianQuanCount(refreshDianQuanCount);
		window.SetCunQianGuanConfig(config);
		window.ShowView();
	}


	public async void ShowDaBaYiChuWindow(bool isLastEvent, Action OnClickJiXu, Action OnClickQuXiao, bool isYiChuPopup)
	{
		// Loaded once; each call passes its own flags and button callbacks.
		if (!mDaBaYiChuWindow)
		{
			mDaBaYiChuWindow = await PopParentLoadWindow<DaBaYiChuWindowManager>("UI/Home/Pop_DaBaYiChuWindow");
		}

		mDaBaYiChuWindow.ShowWindow(isLastEvent, OnClickJiXu, OnClickQuXiao, isYiChuPopup);
	}
	
	public  async void ShowNoAdDaLiBaoWindow(Action onCloseWindow,Action onBuySuccess)
	{
		// A new window at z -3000 on every call, marked as a window through SetIsWindow(true).
		var window = await PopParentLoadWindow<JinxMarketNoAdGiftUIViewModel>("UI/Market/NoAdGift",
			new Vector3(0, 0, -3000));
		window.SetIsWindow(_isWindow: true);
		window.SetOnCloseWindowCallBack(onCloseWindow);
		window.SetOnBuySuccessCallBack(onBuySuccess);
		window.ShowView();
	}

	// 邮件窗口;
	public async void ShowEmailBox(Action onCloseWindow)
	{
		// Each call creates another EmailBox; AfterLoadingPostMessage below loads the same prefab
		// separately.
		var window = await PopParentLoadWindow<JinxMessageBoxUIManager>("UI/EmailBox");
		window.ShowMessageList(onCloseWindow);
	}
	
	public async void AfterLoadingPostMessage(Queue<MsgInfo> ZhuDongTuiMessage, RewardPopDelegate _rewardPopCallBack)
	{
		var window = await PopParentLoadWindow<JinxMessageBoxUIManager>("UI/EmailBox");
		window.AfterLoadingPostMessage(ZhuDongTuiMessage, _rewardPopCallBack);
	}

	// 弹框提示更新到新版本;
	public async void ShowNewVersionPage(Action onCloseWindow)
	{
		// A new window every call; the close callback is set before DoShow.
		var window = await PopParentLoadWindow<NewVesionWindow>("UI/GengxinWin");
		window.SetOnCloseWindowDo(onCloseWindow);
		window.DoShow();
	}

	public async void ShowShiPeiSettingWindow(Action onCloseWindow)
	{
		var window = await PopParentLoadWindow<ShiPeiControlWindow>("UI/ShiPeiKongZhiQi");
		window.ShowShiPeiWindow(onCloseWindow);
	}

	public void StartFly(Action callBack)
	{
		JuhuaShow();
		// The loading panel stays up until the controller is built under mFlyPoint; it is hidden
		// before the animation, and callBack is passed to PlayAnimation.
		ScoreMulController.BuildController(mFlyPoint, Vector3.zero, Vector3.one, new Vector3(0, 0, 0),
			(SMC) =>
			{
				JuhuaHide();
				SMC.PlayAnimation(callBack);
			});
	}

	public void ShowWeaponDetailWindow(int zuoLuoId, Action onCloswWindow = null)
	{
		// Looks up the weapon data by ID and opens the window through the overload below.
		ShowWeaponDetailWindow(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(zuoLuoId),
			onCloswWindow);
	}
    
	public async void ShowWeaponDetailWindow(ZuoLuoData zuoLuo, Action onCloswWindow)
	{
		if (!jinxWeaponDetailWindow)
		{
			jinxWeaponDetailWindow = await PopParentLoadWindow<JinxWeaponDetailWindowModel>("UI/Home/Pop_WeaponDetail");
		}
		// The weapon and close callback are set on every call, so a reused window shows the latest
		// weapon.
		jinxWeaponDetailWindow.SetWeapon(zuoLuo, onCloswWindow);
		jinxWeaponDetailWindow.ShowView(true);
	}

    public async void ShowJinBiSaleWindow(Action onCloseChestUiCallBack, Action closeWindowCallBack)
    {
	    // One sale window is shared by all three currency methods; the HuoBiType argument selects
	    // what it shows.
	    if (huoBiSaleWindow == null)
	    {
		    huoBiSaleWindow = await PopParentLoadWindow<HuoBiSalePopupWindowManager>("UI/HuoBiTanChuang");
	    }
	    huoBiSaleWindow.ShowHuoBiSalePopup(HuoBiType.JinBi, onCloseChestUiCallBack, closeWindowCallBack);
    }
    
    public async void ShowZuanShiSaleWindow(Action onCloseChestUiCallBack, Action closeWindowCallBack = null)
    {
        if (huoBiSaleWindow==null)
        {
	        huoBiSaleWindow = await PopParentLoadWindow<HuoBiSalePopupWindowManager>("UI/HuoBiTanChuang");
        }
        huoBiSaleWindow.ShowHuoBiSalePopup(HuoBiType.ZuanShi, onCloseChestUiCallBack,closeWindowCallBack);
    }

    public async void ShowDianQuanSaleWindow(Action onCloseChestUiCallBack,Action closeWindowCallBack, bool needShowBuZuTips = false)
    {
	    if (huoBiSaleWindow == null)
	    {
		    huoBiSaleWindow = await PopParentLoadWindow<HuoBiSalePopupWindowManager>("UI/HuoBiTanChuang");
	    }

	    huoBiSaleWindow.ShowHuoBiSalePopup(HuoBiType.DianQuan, onCloseChestUiCallBack, closeWindowCallBack, needShowBuZuTips);
    }

    public void CloseHuoBiSaleWindow()
    {
	    if (huoBiSaleWindow)
	    {
		    huoBiSaleWindow.CloseWindow();
		    // The window is destroyed after closing, so Unity's null check then treats the field
		    // as null and the next Show call loads a new one.
		    Destroy(huoBiSaleWindow.gameObject);
	    }
    }

    public async void ShowShouChongWindow(Action onClickGoShop, Action onGetRewardSuccess,Action onShowWindow, Action onCloseWindow, bool canShowBtn= true)
    {
	    JuhuaShow();
	    var window = await
		    UIPopParent.AddChildEx<ShouChongWindowManager>("UI/EN_CN/EN/ShouChong");
	    window.transform.localPosition = new Vector3(0, 0, -3000);

        // The window stays hidden while InitRoleModel loads the role model, with the loading panel
        // up; onShowWindow runs only after that.
        window.ShowGobjWindow(isShow: false);
        await window.InitRoleModel();
		JuhuaHide();
        onShowWindow?.Invoke();
        window.ShowWindow(onCloseWindow,onClickGoShop, onGetRewardSuccess);
        window.RefreshBtnShow(canShowBtn);
    }

    public async void ShowYueKaWindow(string yueKaId, Action<YueKaState> onBuySuccessCallback, Action onShowWindow, Action onCloseWindow, System.Action onLingQuMeiRiRewardSuccess)
    {
	    var window = await PopParentLoadWindow<YueKaWindowManager>("UI/EN_CN/EN/XmozuWin");
        // onShowWindow runs before the window is positioned at z -3000 and shown.
        onShowWindow?.Invoke();
        window.transform.localPosition = new Vector3(0, 0, -3000);
        window.ShowWindow(onCloseWindow,yueKaId, onBuySuccessCallback,onLingQuMeiRiRewardSuccess);
    }

    public void ShowShareWindow(Action onCloseWindow, Texture2D texture2D)
    {
	    // Opens the share window without the auto-popup flag, with no image path, and with the
	    // save button shown.
	    ShareWindowManagerController.ShowShareWindow(onCloseWindow, false, "", texture2D, true);
    }
    private void AutoPopupShareWindow(string imagePath, Texture2D texture2D, bool needShowSaveBtn,
	    Action onCloseShareWindow)
    {
	    // The wrapper restores the back-button handler saved in AlneNorADManager before running
	    // the caller's close callback.
	    ShareWindowManagerController.ShowShareWindow(() =>
	    {
		    AlneNorADManager.SetonClickAndBackBth(AlneNorADManager.beforeOnClickAndBackBthEvent);
		    onCloseShareWindow?.Invoke();
	    }, true, imagePath, texture2D, needShowSaveBtn);
    }

    public async void ShowNiebieNieLianWindow(Action onComfirmChoose)
    {
	    JuhuaShow();
	    var window = await TraChooseRoleDetail.AddChildEx<NewbieNieLianWindowManager>("UI/EN_CN/EN/NieLianWin");
	    JuhuaHide();
	    window.ShowNewbieNieLianWindow(onComfirmChoose);
    }

    public async void ShowScreenshotPermission()
    {
	    // Loaded once; both branches register the same close action, which restores the saved
	    // back-button handler.
	    if (screenshotPermissionWindow == null)
	    {
		    screenshotPermissionWindow = await PopParentLoadWindow<ScreenshotPermissionWindow>("UI/ScreenshotPermission");
		    screenshotPermissionWindow.ShowWindow(() => { AlneNorADManager.SetonClickAndBackBth(AlneNorADManager.beforeOnClickAndBackBthEvent); });
	    }
	    else
	    {
		    screenshotPermissionWindow.ShowWindow(() => { AlneNorADManager.SetonClickAndBackBth(AlneNorADManager.beforeOnClickAndBackBthEvent); });
	    }
    }

    Coroutine OnTapLinkActivatedCoroutine;

    /// <summary>
    /// The handle is kept so that a new link cancels the pending one; only the most recent code is
    /// acted on.
    /// </summary>
    public void OnTapLinkActivated(string code)
	{
        if (OnTapLinkActivatedCoroutine != null)
        {
			StopCoroutine(OnTapLinkActivatedCoroutine);
		}

		OnTapLinkActivatedCoroutine = StartCoroutine(DelayInvokeTapLinkActivated(code));
	}

	/// <summary>
	/// 推广功能预留
	/// </summary>
	IEnumerator DelayInvokeTapLinkActivated(string code)
	{
		// In a game, or while the chest UI is showing, the code is only copied to the clipboard
		// and announced after 0.5 seconds; otherwise the loading panel shows for 0.5 seconds and
		// then the code-entry window opens pre-filled.
		if (isInGame || chestPlayingUIManager.IsShowingChestUi())
		{
			GUIUtility.systemCopyBuffer = code;
			yield return new WaitForSecondsRealtime(0.5f);
			ShowSimplePopupByLocalKey("CDKYiFuZhiTips");
		}
		else
		{
			JuhuaShow();
			yield return new WaitForSecondsRealtime(0.5f);
			JuhuaHide();
			// No close callback is given to the code-entry window opened from a link.
			ShowCDKEYWindows(null,code);
		}
	}

	public void ShowCDKEYWindows(Action onCloseWindow, string code = "", Transform parent = null,
		Vector3? localPosition = null)
	{
		// Windows go under UIPopParent unless the caller passes its own parent.
		if (parent == null)
		{
			parent = UIPopParent;
		}

		parent.AddChildEx<JinxCheckCDKEY>("UI/CD-KEY", (obj) =>
		{
			// The position is applied only when given; otherwise the window keeps whatever
			// position AddChildEx gave it.
			if (localPosition != null)
			{
				obj.transform.localPosition = localPosition.Value;
			}

			obj.ShowWindow(onCloseWindow, code);
		});
	}

	public void ShowSettingSignUpTipsWindow(Action onClickJumpToSignUp, Action onClickCancel)
	{
		// Built by a static helper under UIPopParent rather than cached here.
		SignUpTipsWindow.ShowSettingSignUpTipsWindow(UIPopParent, onClickJumpToSignUp, onClickCancel);
	}

	public async void ShowYinPinSetting(Action onCloseWindow)
	{
		// Loaded once; each call passes its own close callback.
		if (YinPinSetting == null)
		{
			YinPinSetting = await PopParentLoadWindow<YinPinSettingUIViewModel>("UI/YinPinSetting");
			YinPinSetting.ShowYinPinSettingWindow(onCloseWindow);
		}
		else
		{
			YinPinSetting.ShowYinPinSettingWindow(onCloseWindow);
		}
	}

	public async void ShowLiBaoBannerTryWeaponWindow
	(IList<IPartData> shanZhiParts, ZuoLuoData zuoLuo,string targetName, Action onCloseTryWindow)
	{
		// The loading panel covers both the first load and the window's own async
		// ShowWeaponTrytWindow.
		JuhuaShow();
		if (_liBaoBannerTryWeaponWindow == null)
		{
			_liBaoBannerTryWeaponWindow = await UIPopParent.AddChildEx<LiBaoBannerTryWeaponWindow>("UI/LiBaoBannerTryWeaponWindow");
		}
		await _liBaoBannerTryWeaponWindow.ShowWeaponTrytWindow(shanZhiParts, zuoLuo, targetName, onCloseTryWindow);
		JuhuaHide();
	}

	public void ShowLiBaoBannerTryWeaponWindow
	(Dictionary<ZBPartType, IPartData> shanZhiParts, ZuoLuoData zuoLuo,string targetName, Action onCloseTryWindow)
	{
		// Flattens the dictionary's values into a list, dropping the part-type keys, and uses the
		// list overload.
		ShowLiBaoBannerTryWeaponWindow(shanZhiParts.Values.ToList(x => x), zuoLuo,targetName, onCloseTryWindow);
	}

	public void ShowTryWeaponWindow(ZuoLuoData zuoLuo, Action onCloseTryWindow)
	{
		// Tries the weapon on the default equipment parts and uses the localized PartName as the
		// target name.
		ShowLiBaoBannerTryWeaponWindow(
			JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultEquipmentParts(),zuoLuo,
			JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(zuoLuo.PartName), onCloseTryWindow);
	}

	public async void ShowLeaderboardCardPage(Action onCloseWindow, Action<LeaderboardCardData> onChangeCard)
	{
		if (_leaderboardCardManager == null)
		{
			_leaderboardCardManager = await PopParentLoadWindow<LeaderboardCardManager>("PrimitiveObjects/LeaderboardCard/XuanZeZhuangShiWin");
			// InitLeaderboardCardManager runs only on the first load; later calls reuse the
			// initialised manager.
			_leaderboardCardManager.InitLeaderboardCardManager();
			_leaderboardCardManager.ShowLeaderboardCardPage(onCloseWindow,onChangeCard);
		}
		else
		{
			_leaderboardCardManager.ShowLeaderboardCardPage(onCloseWindow,onChangeCard);
		}
	}

	public async void ShowChooseDarkLightWindow(Action onCloseWindow,UIColorType colorType,Vector3 pos)
    {
	    // A new window every call, placed at the position the caller passes.
	    var window = await PopParentLoadWindow<DarkLightChooseWindow>("PrimitiveObjects/DarkLightChoose");
	    window.transform.localPosition = pos;
	    window.ShowWindow(onCloseWindow,colorType);
    }

	public async void ShowDouYinFuLiWindow(Action onShowWindow,Action onCloseWindow)
	{
		// This method and the one below each load a new instance of the same prefab and call
		// onShowWindow before showing it.
		var window = await PopParentLoadWindow<DouYinFuLiWindowManager>("UI/DouYinFuLiWin");
		onShowWindow?.Invoke();
		window.ShowWindow(onCloseWindow);
	}

	public async void ShowDouYinFuLiZhuoMianWindow(Action onGetRewardSuccess,Action onShowWindow, Action onCloseWindow)
	{
		var window = await PopParentLoadWindow<DouYinFuLiWindowManager>("UI/DouYinFuLiWin");
		onShowWindow?.Invoke();
		window.ShowZhuoMianWindow(onGetRewardSuccess,onCloseWindow);
	}

	public async void ShowXgH5PayWindow(Action<bool> onClickConfirm, Action onShowWindow, Action onCloseWindow)
	{
		// A new window every call; onShowWindow runs before ShowWindow.
		var window = await PopParentLoadWindow<XgH5PayWindow>("UI/Home/Pop_WeiXinH5ZhiFuWin");
		onShowWindow?.Invoke();
		window.ShowWindow(onClickConfirm, onCloseWindow);
	}
	
	public async void ShowXgH5PayCheckWindow(string itemId, bool fromPay, Action<string> onClickConfirm, Action<string> onClickCancel, Action onShowWindow, Action onCloseWindow)
	{
		// A new check window every call; itemId and fromPay are passed to ShowWindow together with
		// both button callbacks.
		var window = await PopParentLoadWindow<XgH5PayCheckWindow>("UI/Home/Pop_WeiXinH5CheckZhiFuWin");
		onShowWindow?.Invoke();
		window.ShowWindow(itemId, fromPay, onClickConfirm, onClickCancel, onCloseWindow);
	}

	public async void ShowYiTongSaleBanner(Action onCloseWindow)
	{
		// A new banner every call; the close callback is set before ShowView.
		var window = await PopParentLoadWindow<YiTongSaleBannerUIViewModel>("UI/YiTong/YiTongBanner");
		window.SetCloseWindowCallback(onCloseWindow);
		window.ShowView();
	}

	public async void ShowMakeUpShopWindow(System.Action onCloseWindow = null)
	{
		// A new shop window every call; onCloseWindow may be null.
		var window = await PopParentLoadWindow<MakeUpShopManager>("UI/MakeUpSale/MakeUpShop");
		window.ShowWindow(onCloseWindow);
	}
}
