/*
 * Drives a limited-time event entry button, where every status check reads a limited-times entry
 * service chosen as the previous or the current event by the serialized isLastEvent flag. The
 * unlocked look shows remaining tries and a countdown, or END! once the battle has ended. A click
 * passes event-state, unlock and closed checks before RealJumpToMode, which either spends one try
 * and starts the battle or offers an ad for more tries. StartGame matches the battle mode to its
 * in-game config to set the try-on flag before handing off to GameStarter.
 */
using BrireRel;
using UnityEngine;

public class HomePageHuoDongButton : HomePageChooseModeUIBtnBase {

	#region 只针对活动相关

	[SerializeField] private DaoJishiTool daoJiShi;
	[SerializeField] private UILabel labTimes;
	[SerializeField] private GameObject TimesPre;
	[SerializeField] private GameObject gobjDaoJiShi;
	[SerializeField] private bool isLastEvent = false;

	/// <summary>
	/// These configs and dataManager are expression-bodied, so each access asks the factory again
	/// and nothing is cached.
	/// </summary>
	private IDaBaInGameConfig mDaBaInGameConfig => JinxServiceFactory.SharedJinxServiceFactory ().GetDaBaInGameConfig (isLastEvent);
	private IWenHaoXiangZiInGameConfig mWenHaoXiangZiInGameConfig =>
		JinxServiceFactory.SharedJinxServiceFactory ().GetWenHaoXiangZiInGameConfig (isLastEvent);

	private IGoodBadBuLangInGameConfig mGoodBadBuLangInGameConfig =>
		JinxServiceFactory.SharedJinxServiceFactory ().GetGoodBadBuLangInGameConfig (isLastEvent);

	private IBuLangInGameConfig mBuLangInGameConfig =>
		JinxServiceFactory.SharedJinxServiceFactory ().GetBuLangInGameConfig (isLastEvent);

	public IWuSuoPuInGameConfig mWuSuoPuInGameConfig =>
		JinxServiceFactory.SharedJinxServiceFactory ().GetWuSuoPuInGameConfig (isLastEvent);

	private ILimitTimesBattleRuKouService dataManager => isLastEvent
		? JinxServiceFactory.SharedJinxServiceFactory ().GetLastLimitTimesBattleRuKou ()
		: JinxServiceFactory.SharedJinxServiceFactory ().GetCurLimitTimesBattleRuKou ();

	#endregion

	#region 按钮状态显示

	public override bool isUnlock => dataManager.IsUnlock ();
	public override bool isClose => dataManager.IsEndBattle ();

	public override bool NeedCancelMode {
		get {
			// Only the previous-event button can ask to cancel its mode: while that event is
			// active it does so once the battle has ended, otherwise once the event is stopped.
			if (isLastEvent) {
				if (dataManager.IsActiveEvent ()) {
					return dataManager.IsEndBattle ();
				} else {
					return dataManager.IsStopActiveEvent ();
				}
			}
			return false;
		}
	}

	public override string closeTips => dataManager.EndBattleTips ();

	protected override string unlockTips => dataManager.RuKouButtonUnlockTips ();

	protected override string unlockPopTips => dataManager.UnlockTips ();

	#endregion

	#region 按钮UI操作相关

	protected override void SetIsUnlockBtnUI () {
		base.SetIsUnlockBtnUI ();

		// Closed battle: the tries and countdown are hidden and the go label text becomes END!.
		if (isClose) {
            TimesPre.SetActive(false);
		    gobjDaoJiShi.SetActive (false);
		    GobjGo.gameObject.GetComponent<UILabel>().text = "END!";
		} else {
			RefreshLabTimes ();
			labTimes.SetActiveEx (true);
			TimesPre.SetActiveEx (true);
			gobjDaoJiShi.SetActiveEx (true);
			// The countdown component is enabled and started toward the battle end time before it
			// is shown.
			daoJiShi.enabled = true;
			daoJiShi.StartRefreshDaoJiShi (dataManager.GetBattleEndTime (),null) ;
			daoJiShi.SetActiveEx (true);
		}
	}

	protected override void SetIsLockBtnUI () {
		base.SetIsLockBtnUI ();

		TimesPre.SetActive (false);
		gobjDaoJiShi.SetActive (false);
	}

	#endregion

	#region 活动次数

	/// <summary>
	/// Remaining tries are the maximum minus those used; for example a maximum of 3 with 1 used
	/// shows 2 / 3.
	/// </summary>
	private int lessTimes => maxTimes - dataManager.GetCJCS ();
	private int maxTimes => dataManager.GetMaxCJCS ();

	private void RefreshLabTimes () {
		labTimes.text = $"{lessTimes} / {maxTimes}";
	}

	#endregion

	#region 点击效果

	protected override void DoClick () {
		// Event state comes first: a stopped or a not-yet-started event shows its own popup, while
		// an inactive event in neither state falls through to the unlock and closed checks.
		if (!dataManager.IsActiveEvent ()) {
			if (dataManager.IsStopActiveEvent ()) {
				JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup (dataManager.StopActiveTips ());
				return;
			} else if (dataManager.IsNotStartActiveEvent ()) {
				JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup (dataManager.NotStartActiveTips ());
				return;
			}
		}
		if (!isUnlock) {
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup (unlockPopTips);
			return;
		}

		if (isClose) {
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup (closeTips);
			return;
		}

		RealJumpToMode ();
	}

	protected override void RealJumpToMode () {

		// The label is refreshed right after the count changes, so it already shows one try fewer,
		// for example 2 / 3 becomes 1 / 3.
		if (lessTimes > 0) {
			dataManager.AddCJJDTOneTimes ();//避免开个弹窗过渡一下再减次数，用户操作退出导致不清结果，就让开始的时候直接减次数
            RefreshLabTimes ();
			StartGame ();
		} else {

			// With no tries left, an ad window is offered when allowed, and its success callback
			// adds tries and starts the game; otherwise the popup for the TodayFinsh local key
			// appears.
			if (dataManager.CanWatchADAddJoinTimes ()) {

				JinxCommonPopup.jinxCommonPopupInstance.ShowHuoWenJoinTimesAddWindow (WatchADSuccessCallBack,
					WatchADFailCallBack, isLastEvent);
			} else {
				JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey (
					"JinxCommonPopup_SimplePopup_TodayFinsh");
			}
		}
	}

	private void StartGame () {
		IHuoDongInGameConfig mIHuoDongInGameConfig = null;

		// Battle modes not listed here leave the config null, which makes the try-on flag false.
		switch (dataManager.GetGameBattleMode ()) {
			case GameBattleMode.BaZi:
				mIHuoDongInGameConfig = mDaBaInGameConfig;
				break;
			case GameBattleMode.WenHaoXiangZi:
				mIHuoDongInGameConfig = mWenHaoXiangZiInGameConfig;
				break;
			case GameBattleMode.BuLang:
				mIHuoDongInGameConfig = mBuLangInGameConfig;
				break;
			case GameBattleMode.GoodBadBuLang:
				mIHuoDongInGameConfig = mGoodBadBuLangInGameConfig;
				break;
			case GameBattleMode.WuSuoPu:
				mIHuoDongInGameConfig = mWuSuoPuInGameConfig;
				break;
		}

		// The try-on flag is true only when a config exists and its GetIsTryClothToday returns
		// false.
		JinxServiceFactory.SharedJinxServiceFactory ().GetGameStatisticsService ().SetCurHuoDongBattleIsOnTry (
			mIHuoDongInGameConfig != null && !mIHuoDongInGameConfig.GetIsTryClothToday ());

		// The mode is read again from dataManager and passed on with the event flag and the
		// event's config.
		GameStarter.SharedGameStarter.StartChunJieMode (isLastEvent, dataManager.GetGameBattleMode (),
			dataManager.GetCunQianGuanConfig ());
	}

	private void WatchADSuccessCallBack () {
		// Adds the ad-granted tries and starts the game directly, without passing through
		// RealJumpToMode.
		dataManager.AddWatchADAddCJJoinTimes ();
		StartGame ();
	}

	private void WatchADFailCallBack (string msg) {
	}

	#endregion

}
