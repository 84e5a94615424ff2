/*
 * Drives the gold-city entry button on the home mode-selection screen. The base class picks the
 * locked or unlocked look from isUnlock, and the overrides here tint the labels, switch the Cat
 * animation and the check mark, and build the localized lock texts. Pressing the unlocked button
 * ends in RealJumpToMode, which hides the home UI and the player model by notification, loads the
 * gold-city page under Root and then hides ChooseGame. Services are fetched lazily from the
 * factory and cached in private fields, and both lock texts are built once per instance and
 * reused.
 */
using BrireRel;
using UnityEngine;
public class HomePageGoldCity : HomePageChooseModeUIBtnBase {

	public override bool isUnlock {
		get {
			// When isOldGuide is false the mode counts as unlocked at once; only under the old
			// guide does the statistics service decide.
			if (!JinxServiceFactory.isOldGuide) {
				return true;
			}
			return m_GameLevelModeStatisticsService.isUnlockGoldCityMode ();
		}
	}

	///解锁文本
	protected override string unlockPopTips {
		get {
			// Built on first use only; later calls return the cached string without looking up the
			// language again.
			if (string.IsNullOrEmpty (_unlockPopTips)) {

				string k2 = quaviRiaDataService.GetLanguage ("UNLOCK");
				string k3 = quaviRiaDataService.GetLanguage ("Travel_unlock");
				// The bracketed codes are NGUI color tags in RRGGBBAA form; under isAR the same
				// parts are joined in reverse order, so the UNLOCK word leads instead of trailing.
				if (GameLanguageIP.isAR) {

					//	A  |  金币关卡1 通行证全满
					_unlockPopTips = k2 + "[808080FF]  |  [FFE163FF]" + GameLevelModeStatisticsServiceImpl.UnlockGoldCityLessTravl + "[00F4FFFF] " + k3;
				} else {
					//	金币关卡1 通行证全满   |  解锁
					_unlockPopTips = "[00F4FFFF]" + k3 + "[FFE163FF] " + GameLevelModeStatisticsServiceImpl.UnlockGoldCityLessTravl + "[808080FF]  |  [FFFFFFFF]" + k2;
				}
			}
			return _unlockPopTips;
		}
	}

	protected override string unlockTips {
		get {
			// Same parts as unlockPopTips, but plain, joined by single spaces and without color
			// tags.
			if (string.IsNullOrEmpty (_unlockTips)) {
				string k2 = quaviRiaDataService.GetLanguage ("UNLOCK");
				string k3 = quaviRiaDataService.GetLanguage ("Travel_unlock");
				if (GameLanguageIP.isAR) {
					_unlockTips = k2 + " " + GameLevelModeStatisticsServiceImpl.UnlockGoldCityLessTravl + " " + k3;
				} else {
					_unlockTips = k3 + " " + GameLevelModeStatisticsServiceImpl.UnlockGoldCityLessTravl + " " + k2;
				}
			}
			return _unlockTips;
		}
	}

	///拉杆按钮UI相关
	[SerializeField] private Animation Cat;
	[SerializeField] private Transform ChooseGame;
	[SerializeField] private Transform Root;

	[SerializeField] private Animation animaGou;

	#region 按钮显示

	public override bool NeedCancelMode => GameGate.CancelLightMode;

	public override void Call4Show () {
		base.Call4Show ();
		// Whether the guide and shine show depends on needshowGuide, read at the moment of
		// showing.
		ShowGuideAndShine (needshowGuide);
	}

	protected override void SetIsUnlockBtnUI () {
		base.SetIsUnlockBtnUI ();

		/// UI相关处理
		GobjGo.GetComponent<UILabel> ().color = new Color32 (255, 198, 155, 255);
		labBtn.color = Color.white;
		Cat.enabled = true;
		// The shine shows only while guide 10502 has not occurred, and marking it straight after
		// keeps later refreshes from showing it again.
		if (!newbieGuideService.IsGuideOccured (10502)) {
			shine.SetActive (true);
			newbieGuideService.BanGuideOccurrence (10502, true);
		}
		FlurryStatisticsGame.Guide_FirstTimeUnlockGoldCity ();
		CheckShowGobjGou (true);
	}

	protected override void SetIsLockBtnUI () {
		base.SetIsLockBtnUI ();

		///UI相关处理
		LabUnLockTips.fontSize = 30;
		LabUnLockTips.color = new Color32 (80, 77, 48, 255);
		labBtn.color = new Color32 (80, 77, 48, 255);
		// Locked look: the Cat animation stops, the texts get a dark tint and the check mark is
		// hidden.
		Cat.enabled = false;
		CheckShowGobjGou (false);
	}

	private void CheckShowGobjGou (bool isUnlock) {
		// The check mark needs both the unlock and a completed top gold-city level; the finish
		// animation plays once, since its flag is cleared before it plays.
		if (isUnlock && ElmeTiaDSer.isCompleteGoldCityMaxLevel) {
			ShowGobjGou (true);
			if (ElmeTiaDSer.NeedShowFinishGoldCityAnimation ()) {
				ElmeTiaDSer.SetNeedShowFinishGoldCityAnimation (false);
				animaGou.Play ("ChosegameDagou");
			}
		} else {
			ShowGobjGou (false);
		}
	}

	private void ShowGobjGou (bool show) {
		// A missing animaGou just skips the toggle.
		if (animaGou != null) {
			animaGou.gameObject.SetActive (show);
		}
	}

	#endregion

	#region 进入关卡

	protected override void RealJumpToMode () {

		StartGoldCityMode ();

		// ChooseGame is hidden only after StartGoldCityMode has posted the hide notifications and
		// requested the page.
		ChooseGame.gameObject.SetActive (false);
	}

	private bool needshowGuide =>
		ElmeTiaDSer.isNeedShowChooseGoldCityMode ();

	public void StartGoldCityMode () {
		NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_HOME_UI_HIDE);
		NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
		InitGoldCityPage ();
		FlurryStatisticsGame.Guide_FirstTimeEnterGodlCityPage ();
	}

	#endregion

	#region 服务对象懒加载反射时用，不然static会被都static赋值

	private string _unlockPopTips;
	private string _unlockTips = "";
	private QuaviRiaDataService _quaviRiaDataService;
	private GameLevelModeStatisticsService _GameLevelModeStatisticsService;
	private INewbieGuideService _newbieGuideService;

	private QuaviRiaDataService quaviRiaDataService {
		get {
			if (_quaviRiaDataService == null) {
				_quaviRiaDataService = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ();
			}
			return _quaviRiaDataService;
		}
	}

	private GameLevelModeStatisticsService m_GameLevelModeStatisticsService {
		get {
			if (_GameLevelModeStatisticsService == null) {
				_GameLevelModeStatisticsService =
					GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService ();
			}
			return _GameLevelModeStatisticsService;
		}
	}

	private INewbieGuideService newbieGuideService {
		get {
			if (_newbieGuideService == null) {
				_newbieGuideService =
					JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ();
			}
			return _newbieGuideService;
		}
	}

	#endregion

	#region 打开JinxGoldCityPageContral

	private void InitGoldCityPage () {
		// Loads the prefab at this path as a child of Root; the callback names the new page and
		// fills its list from the current gold-city level.
		ViewBaseEx.AddChildEx<JinxGoldCityPageContral> (Root, "UI/EN_CN/EN/Golden_city", obj => {
			obj.name = "GoldCityPage";
			obj.ResetGoldCityList (m_GameLevelModeStatisticsService.GetcurGoldCityModeLevel ());
		}, false);
	}

	#endregion

	#region 播放音效

	private AudioService mAudioService =>
		JinxServiceFactory.SharedJinxServiceFactory ().GetAudioService ();

	#endregion

}
