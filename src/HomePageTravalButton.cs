/*
 * Drives the travel-mode entry button. ElmeTiaDSer decides the unlock, the localized lock texts
 * are built around the fixed number 9, and entering plays an animation that opens the difficulty
 * list. A listener registered through SetOnChangeModeList hears false when the list animation
 * starts and true when it ends, the latter through an animation event added at the clip end.
 * Call4Init initializes the mode list control and Call4Show shows it, and both the locked and the
 * unlocked refresh hide the list and show the normal button again.
 */
using System;
using UnityEngine;
using BrireRel;

public class HomePageTravalButton : HomePageChooseModeUIBtnBase {

	#region Home中模式按钮状态

	/// <summary>
	/// 按钮状态
	/// </summary>
	private enum ButtonStatus {

		///Easy未完成
		EasyPP = 0,

		///Easy已完成
		EasyNormalP = 1,

		///Normal已解锁，Hard比N大
		PNormalP = 2,

		///Normal已完成，Hard已解锁
		PNormalHard = 3,

		///Hard已完成
		PPHard = 4
	}

	#endregion

	#region 按钮状态显示

	public override bool isUnlock => ElmeTiaDSer.isUnlockTraval ();

	protected override string unlockTips {
		get {
			// Built once; under isAR the UNLOCK word leads, otherwise the StartGame_Button_Light
			// text leads and UNLOCK trails.
			if (String.IsNullOrEmpty (_unlockTips)) {
				string min = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ()
					.GetLanguage ("UNLOCK");
				string unlock = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ()
					.GetLanguage ("StartGame_Button_Light");
				if (GameLanguageIP.isAR) {
					_unlockTips = min + " " + 9 + " " + unlock;
				} else {
					//当前对应语言是中英日的情况
					_unlockTips = unlock + " " + 9 + " " + min;
				}
			}

			return _unlockTips;
		}
	}

	protected override string unlockPopTips {
		get {
			// Like unlockTips, but with the PASS word, a red LIGHT and NGUI color tags around the
			// separators.
			if (String.IsNullOrEmpty (_unlockPopTips)) {
				string pass =
					JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetLanguage ("PASS");
				string unlock =
					JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetLanguage ("UNLOCK");
				if (GameLanguageIP.isAR) {
					_unlockPopTips = unlock + "  [7E7E7EFF]-  [FFFFFFFF]" + 9 + "   [7E7E7EFF]|  [FF0000FF]LIGHT [FFFFFFFF]" + pass;
				} else {
					_unlockPopTips = pass + " [FF0000FF]LIGHT  [7E7E7EFF]|   [FFFFFFFF]" + 9 + "  [7E7E7EFF]-[FFFFFFFF]  " + unlock;
				}
			}

			return _unlockPopTips;
		}
	}

	#endregion

	#region 模式按钮与模式列表区控制

	[SerializeField] private GameObject GobjTravelModeList;
	[SerializeField] private GameObject NormalButton; // 和列表Icon区
	[SerializeField] private Animation ShowModeList;
	[SerializeField] private TravelModeListControl TravelModeButton1;

	public override void Call4Init () {
		base.Call4Init ();
		TravelModeButton1.Init ();
	}

	public override void Call4Show () {
		base.Call4Show ();
		InitChooseModeBtn ();
	}

	protected override void SetIsUnlockBtnUI () {
		base.SetIsUnlockBtnUI ();
		HideTravelModeList ();
	}

	protected override void SetIsLockBtnUI () {
		base.SetIsLockBtnUI ();
		HideTravelModeList ();
	}

	private void CheckNeedShowMapChangeTips () {
	}

	private void InitChooseModeBtn () {
		TravelModeButton1.DoShow (true);
	}

	private ButtonStatus GetStatus () {
		ButtonStatus status = ButtonStatus.EasyPP;

		if (ElmeTiaDSer.IsUnlockNormalTravel ()) {
			status = ButtonStatus.EasyNormalP;
			if (JinxServiceFactory.SharedJinxServiceFactory ().GetGameStatisticsService ()
				.GetIsCompleteEasyTravel ()) {
				status = ButtonStatus.PNormalP;
				if (ElmeTiaDSer.IsUnlockHardTravel ()) {
					status = ButtonStatus.PNormalHard;
					if (JinxServiceFactory.SharedJinxServiceFactory ().GetGameStatisticsService ()
						.GetMaxTravel ("HELLTTRAVEL") >= 12) {
						status = ButtonStatus.PPHard;
					}
				}
			}
		}

		return status;
	}

	protected override void RealJumpToMode () {
		ShowTravelModeList ();
	}

	public void ShowTravelModeList () {
		// Null-conditional, so the list still opens when no listener has been set.
		OnChangeModeList?.Invoke (false);

		AnimationClip clip = ShowModeList.GetClip ("ChoseNanDu");
		AnimationEvent evt = new AnimationEvent ();
		evt.functionName = nameof (OnFinishShowModeList);
		// The event fires at the clip's last moment, and Unity calls OnFinishShowModeList by name
		// on the scripts of the object that plays the clip.
		evt.time = clip.length;
		clip.AddEvent (evt);

		ShowModeList.Play ("ChoseNanDu");

		// The analytics event is sent only when both the first-click and the first-start flags are
		// false, and setting the first-click flag then stops it from repeating.
		if (JinxServiceFactory.SharedJinxServiceFactory ().GetGameStatisticsService ()
			.GetISFirstClickTravelButton () == false) {
			if (JinxServiceFactory.SharedJinxServiceFactory ().GetGameStatisticsService ()
				.GetisFirstTimeStartGame () == false) {
				FlurryStatisticsGame.Guide_CompleteBuyWeaponFirstTapChooseGame (1);
				JinxServiceFactory.SharedJinxServiceFactory ().GetGameStatisticsService ()
					.SetISFirstClickTravelButton (true);
			}
		}

	}

	private void OnFinishShowModeList () {
		OnChangeModeList?.Invoke (true);
	}

	public void HideTravelModeList () {
		// Back to the collapsed state: list off, normal button on.
		GobjTravelModeList.SetActive (false);
		NormalButton.SetActive (true);
	}

	#endregion

	#region 服务对象懒加载反射时用，不然static会被都static赋值

	/// <summary>
	/// Listener for list visibility: false when the opening animation starts, true when it ends.
	/// </summary>
	private System.Action<bool> OnChangeModeList;

	public void SetOnChangeModeList (System.Action<bool> OnChangeModeList) {
		this.OnChangeModeList = OnChangeModeList;
	}

	private string _unlockTips = "";
	private string _unlockPopTips;

	#endregion
}
