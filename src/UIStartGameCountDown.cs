/*
 * Handles the start tap. StartGame records statistics, plays a sound, and then starts the normal
 * game either at once or after a short delay in a coroutine. Start registers the component for the
 * start-game notification, and the other methods forward to the game starter or post a home-asset
 * refresh.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
public class UIStartGameCountDown : MonoBehaviour {
	
	
	AudioService mAudioService {
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
		}
	}
	
	private void Start () {
		NotificationCenter.DefaultCenter.AddObserver ( 
			this,
			JinXNotificationConstant.START_GAME );
	}
	
	
	public void UIStartGameCountDownEventRankRewardDelegate()
	{
		NotificationCenter.DefaultCenter.PostNotification(this,
		                                         JinXNotificationConstant.JINX_REFRESH_HOME_ASSET );
	}
	
	public void StartNewbieHuoDong()
	{
		GameStarter.SharedGameStarter.StartNewbieHuoDong();
	}
	
	public void StartGame()
	{
		FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_Normal ();
		
		INewbieGuideService guideService = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
		mAudioService.PlaytAudio("SFX_ElectircSword_Attack", 1f, false);
		// Guide statistics are logged only while guide 0 has not yet occurred.
		if( guideService.IsGuideOccured(0) == false )
		{
			FlurryStatisticsGame.Guide_TapToPlay();
			
			FlurryStatisticsGame.GuideBattle(0);
		}

        if( guideService.IsGuideOccured(20002) == true )
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetPlayTimesFromShowmSale(1);
        }
		
		// Logged only when the first-start flag is already false.
		if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisFirstTimeStartGame() ==false)
		{
			FlurryStatisticsGame.GuideUnlockTravel(2);
		}
		
		// When the default character has IsFreePower, the game starts immediately and the delayed
		// path is skipped.
		if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsFreePower == true)
		{
			GameStarter.SharedGameStarter.StartJinxNormalGame();
			return;
		}

		// Stopping by name first leaves at most one pending delayed start when the tap repeats.
		StopCoroutine("DelayStartGameLoading");
		StartCoroutine("DelayStartGameLoading");
	}
	
	IEnumerator SetOriginCurrentGroundLevel()
	{
		yield return new WaitForSeconds(4f);
		
		Player.sharedPlayer().basicMovement.SetOriginalCurrentGroundLevel(-1);
	}
	
	IEnumerator DelayStartGameLoading()
	{
		MyButton.isFreeze = true;
		
		yield return new WaitForSeconds(0.5f);
		
		MyButton.isFreeze = false;
		
		GameStarter.SharedGameStarter.StartJinxNormalGame();
	}
	
	private void TweenUiMusicComplete()
	{
		mAudioService.StopUIBGM();
	}
}
