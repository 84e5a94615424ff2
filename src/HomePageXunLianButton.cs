/*
 * Expands and collapses the training slot list with two animations, and resets the list to hidden
 * at zero scale on initialize and when it is re-enabled while left expanded. It also holds three
 * guide entries that each preload a flagged level and start a normal game.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 只是训练栏位打开动画的处理
/// </summary>
public class HomePageXunLianButton : ViewBase {

	[SerializeField] private Animation animaShow;
	[SerializeField] private GameObject listParent;
	[SerializeField] private Transform ListGrandPa;

	private AudioService mAudioService =>
		JinxServiceFactory.SharedJinxServiceFactory ().GetAudioService ();

	#region 展示动效

	private bool isShowing = false;

	protected override void OnEnable () {
		base.OnEnable ();

		// If the object was disabled while expanded, it comes back collapsed and the flag is
		// cleared, keeping isShowing in step with the reset look.
		if (isShowing == true) {
			Reset ();
			isShowing = false;
		}
	}

	protected override void DoInitialize () {
		Reset ();
	}

	private void Reset () {
		ListGrandPa.localScale = Vector3.zero;
		listParent.SetActive (false);
	}

	private void DoClickButton () {
		if (isShowing == true) {
			// The sound is stopped before it plays so each tap restarts it; the flag flips and
			// picks the collapse or the expand clip.
			mAudioService.StopAudio ("SFX_Salon_Show");
			mAudioService.PlaytAudio ("SFX_Salon_Show", 1f, false);
			isShowing = false;
			animaShow.Play ("XunlianZhanShou");
		} else {
			mAudioService.StopAudio ("SFX_Salon_Show");
			mAudioService.PlaytAudio ("SFX_Salon_Show", 1f, false);
			isShowing = true;
			animaShow.Play ("XunlianZhankai");
		}
	}

	#endregion

	#region 跳转

	private void ShowJuGuaiGuide () {
		// Each guide entry flags its preload level, starts a normal game and logs the same
		// tap-to-play event.
		JinxServiceFactory.SharedJinxServiceFactory ().GetFunctionOpenService ()
			.AddPreloadLevel (UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE, true);
		GameStarter.SharedGameStarter.StartJinxNormalGame ();
		FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_Normal ();
	}

	private void ShowFlyMonsterAndVelveRenZouBiGuide () {
		JinxServiceFactory.SharedJinxServiceFactory ().GetFunctionOpenService ()
			.AddPreloadLevel (UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE, true);
		GameStarter.SharedGameStarter.StartJinxNormalGame ();
		FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_Normal ();
	}

	private void ShowAoeMonsterGuide () {
		JinxServiceFactory.SharedJinxServiceFactory ().GetFunctionOpenService ()
			.AddPreloadLevel (UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE, true);
		GameStarter.SharedGameStarter.StartJinxNormalGame ();
		FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_Normal ();
	}

	#endregion

}
