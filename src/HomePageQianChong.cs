/*
 * Drives the dark-mode entry button on the home screen, built like the gold-city button. isUnlock
 * asks the level statistics service, and the lock texts join two localized words around the value
 * UnlockDarkModeATK. The unlocked look adds a one-time shine and a completion check mark. Entering
 * the mode marks a newbie guide as occurred, posts the level-mode notification and hides
 * ChooseGame. Services are fetched lazily and cached in private fields.
 */
using BrireRel;
using UnityEngine;

public class HomePageQianChong : HomePageChooseModeUIBtnBase {

	public override bool isUnlock => m_GameLevelModeStatisticsService.isUnlockDarkMode ();

	///解锁文本
	protected override string unlockPopTips {
		get {
			// Cached after the first build; NGUI color tags wrap each part, and under isAR the
			// UNLOCK word leads instead of trailing.
			if (string.IsNullOrEmpty (_unlockPopTips)) {

				string k2 = quaviRiaDataService.GetLanguage ("UNLOCK");
				string k3 = quaviRiaDataService.GetLanguage ("JinxCommonPopup_PopupTips_DarkUnlock_MaxATK");
				if (GameLanguageIP.isAR) {

					//	A  |  103  傷害值 PassAll_Dark中完
					_unlockPopTips = k2 + "[808080FF]  |  [FFE163FF]" + GameLevelModeStatisticsServiceImpl.UnlockDarkModeATK + " [00F4FFFF]" + k3;
				} else {
					//	傷害值 PassAll_Dark中完 103  |  解鎖
					_unlockPopTips = "[00F4FFFF]" + k3 + "[FFE163FF] " + GameLevelModeStatisticsServiceImpl.UnlockDarkModeATK + "[808080FF]  |  [FFFFFFFF]" + k2;
				}
			}
			return _unlockPopTips;
		}
	}

	///未解锁时的文本
	protected override string unlockTips {
		get {
			// Uses a different language key from the popup text, joined by single spaces with no
			// color tags.
			if (string.IsNullOrEmpty (_unlockTips)) {

				string k2 = quaviRiaDataService.GetLanguage ("UNLOCK");
				string k3 = quaviRiaDataService.GetLanguage ("DarkUnlock_BTH_TIPS");
				if (GameLanguageIP.isAR) {
					//	A  |  [103]  傷害值 PassAll_Dark中完
					_unlockTips = k2 + " " + GameLevelModeStatisticsServiceImpl.UnlockDarkModeATK + " " + k3;
				} else {
					//	傷害值 PassAll_Dark中完 [103]  |  解鎖
					_unlockTips = k3 + " " + GameLevelModeStatisticsServiceImpl.UnlockDarkModeATK + " " + k2;
				}
			}
			return _unlockTips;
		}
	}

	[SerializeField] private Transform ChooseGame;
	[SerializeField] private Transform Root;

	[SerializeField] private Animation animaGou;

	/// 按钮显示
	protected override void SetIsUnlockBtnUI () {
		base.SetIsUnlockBtnUI ();

		/// UI相关处理
		if (!newbieGuideService.IsGuideOccured (10512)) {
			shine.SetActive (true);
			newbieGuideService.BanGuideOccurrence (10512, true);
		}
		CheckShowGobjGou (true);
	}

	protected override void SetIsLockBtnUI () {
		base.SetIsLockBtnUI ();

		CheckShowGobjGou (false);
	}

	private void CheckShowGobjGou (bool isUnlock) {
		// The check mark needs the unlock plus a completed top dark level; clearing the animation
		// flag before playing makes the animation play once.
		if (isUnlock && ElmeTiaDSer.isCompleteDarkMaxLevel) {
			ShowGobjGou (true);
			if (ElmeTiaDSer.NeedShowFinishDarkAnimation ()) {
				ElmeTiaDSer.SetNeedShowFinishDarkAnimation (false);
				animaGou.Play ("ChosegameDagou");
			}
		} else {
			ShowGobjGou (false);
		}
	}

	private void ShowGobjGou (bool show) {
		if (animaGou != null) {
			animaGou.gameObject.SetActive (show);
		}
	}

	/// 进入关卡模式
	protected override void RealJumpToMode () {

		// Guide 10500 is marked as occurred, if it has not been already, before leaving for level
		// mode.
		if (!newbieGuideService.IsGuideOccured (10500)) {
			newbieGuideService.BanGuideOccurrence (10500, true);
		}

		// No page is created here; the switch is left to whatever handles this notification.
		NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_HOME_TO_LEVELMODE);
		ChooseGame.gameObject.SetActive (false);
	}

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

	#region 播放音效

	private AudioService mAudioService =>
		JinxServiceFactory.SharedJinxServiceFactory ().GetAudioService ();

	#endregion

}
