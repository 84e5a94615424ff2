/*
 * Drives one Gold City challenge entry. RefreshGoldCityNomalItem reads the level's challenge
 * state, its ad-unlock eligibility and the stored unlock index from the shared statistics service.
 * If the level at that index is completed or passed, it moves the index forward, then passes
 * everything to the base RefreshNomalItem. GetReward reports and shows the level reward, marks it
 * claimed, updates the parent arena's completion icon and runs the refresh again. The ad-unlock
 * path shows a popup, waits behind a spinner and plays an ad. On success it sets the unlock index
 * to LevelIndex + 1 and posts a refresh notification.
 */
using System.Collections;
using UnityEngine;

public class JinxGoldCityTiaoZhanNormalItem:JinxTiaoZhanNormalItem
{
	/// <summary>
	/// Stays -1 until RefreshGoldCityNomalItem runs, yet GetReward, StartLevelModeChange and the
	/// unlock methods all read it, so each of them expects a refresh first.
	/// </summary>
	int LevelIndex = -1;

	private JinxLevelModeRewardData CurLevelModeRewardData;    

	private int WeaponClip {
		get { return 29; }
	}

	/// <summary>
	/// Fetched from the shared service on every access instead of being cached in a field.
	/// </summary>
	private GameLevelModeStatisticsService m_GameLevelModeStatisticsService {
		get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService (); }
	}

	public void RefreshGoldCityNomalItem (JinxLevelModeRewardData _TempLevelRewardData)
	{
		CurLevelModeRewardData = _TempLevelRewardData;
		LevelIndex = _TempLevelRewardData.LevelIndex;
		TiaoZhanZhuangTai tiaoZhanZhuangai= m_GameLevelModeStatisticsService.GetGoldCityTiaoZhanZhuangTai (LevelIndex);

		bool CanWatchADUnlock = m_GameLevelModeStatisticsService.CanWatchADUnlockGoldCityLevel (LevelIndex);

		int UnlcokIndex = m_GameLevelModeStatisticsService.GetGoldCityModeUnlcokIndex ();

		// If the level at the stored unlock index is already COMPLETED or PASS, the index moves
		// one step and is saved. For example, a stored 3 with level 3 passed becomes 4 before the
		// item is drawn. Only one step happens per refresh.
		if (m_GameLevelModeStatisticsService.GetGoldCityTiaoZhanZhuangTai (UnlcokIndex) == TiaoZhanZhuangTai.COMPLETED || m_GameLevelModeStatisticsService.GetGoldCityTiaoZhanZhuangTai (UnlcokIndex) == TiaoZhanZhuangTai.PASS) {
			UnlcokIndex++;
			m_GameLevelModeStatisticsService.SetGoldCityModeUnlockIndex (UnlcokIndex);
		}
		// Travel number this level belongs to, passed to the base refresh along with the unlock
		// index.
		int travelIndex = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetJinxGoldCityCurLevelRewardData (LevelIndex).UnlockTravel;

		RefreshNomalItem (_TempLevelRewardData, tiaoZhanZhuangai, CanWatchADUnlock, UnlcokIndex, travelIndex);
	}

	override public void GetReward ()
	{
		// The reward is read again from the data service by LevelIndex rather than taken from
		// CurLevelModeRewardData.
		JinxLevelModeRewardData rewardData = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetJinxGoldCityCurLevelRewardData (LevelIndex);
		JinxReward rewardItem = new JinxReward ();
		rewardItem = rewardData.levelRewards;
		// Statistics are reported only for these two reward types; any other type goes straight to
		// the reward popup.
		if (rewardItem.rewardType == "q000") {
			FlurryStatisticsGame.Coin_Get_Way_GoldCityReward (rewardItem.rewardCount);
		} else if (rewardItem.rewardType == "q001") {
			FlurryStatisticsGame.Diamond_Get_Way_GoldCityReward (rewardItem.rewardCount);
		}

		chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW (rewardItem, GetRewardCallBack, GetRewardWay.Normal);

		// The claimed flag is stored before the refresh below, so the redrawn item shows the
		// claimed state.
		m_GameLevelModeStatisticsService.SetGoldCityModeRewardisGet (LevelIndex);

		SetArenAllComplete ();
		RefreshGoldCityNomalItem (CurLevelModeRewardData);
	}

	void GetRewardCallBack ()
	{      
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_GOLDCITY_CHECK_GUIDE_STARTGAME);
	}

	void SetArenAllComplete ()
	{
		// The arena component is looked up two levels up the hierarchy; when it is absent, no
		// completion icon is updated.
		if (transform.parent.parent.GetComponent<JinxTiaoZhanArenItem> () != null) {
			int travelIndex = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetJinxGoldCityCurLevelRewardData (LevelIndex).UnlockTravel;
			JinxLevelModeTravelRewardDataList curTravelData = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetGoldCityTravelRewardDataByTravel (travelIndex);
			transform.parent.parent.GetComponent<JinxTiaoZhanArenItem> ().SetCompleteICON (curTravelData);
		}
	}

	public override void StartLevelModeChange ()
	{
		Hashtable tempHash = new Hashtable ();
		// The level number travels as a string under the key LevelNum in the notification payload.
		tempHash ["LevelNum"] = LevelIndex.ToString ();
		NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_START_GOLDCITY_MODE, tempHash);
	}

	public override void ShowUnlockLevel ()
	{
		ShowSpecialLevelUnlockTips (LevelIndex);
	}

	void ShowSpecialLevelUnlockTips (int m_Level)
	{       
		JinxCommonPopup.jinxCommonPopupInstance.ShowSpecialLevelUnlockTips (m_GameLevelModeStatisticsService.GetGoldCityLevelUnlockTravelFromLevel (m_Level));
		NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_GOLDCITY_SHOW_CLICK_OUTGUIDE);

	}

	public override void ClickWatchADUnlockLevel ()
	{
		// The next level (LevelIndex + 1) can be ad-unlocked only once its travel is unlocked.
		// Otherwise the tips for that next level's required travel are shown instead.
		if (m_GameLevelModeStatisticsService.GetGoldCityModeLevelTraveliSUnlock (LevelIndex + 1)) {
			JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows (() => {                
				// Stopping by name first keeps repeated taps from running two wait-and-show
				// sequences at the same time.
				StopCoroutine ("WatchADUnlockLevel");
				StartCoroutine ("WatchADUnlockLevel");
				
			}, AdCoinSuccess, null, false, null);
		} else {
			ShowSpecialLevelUnlockTips (LevelIndex + 1);
		}
	}

	/// <summary>
	/// Coin path: logs step 0 as an ad-coin watch, then completes the unlock with ifAdCoin true.
	/// </summary>
	void AdCoinSuccess ()
	{
		FlurryWatchAd (0,true);
		WatchADUnlockLevelSuccess (true);
	}

	void AdSuccess ()
	{
		WatchADUnlockLevelSuccess (false);
	}

	IEnumerator WatchADUnlockLevel ()
	{
		// Buttons stay frozen and the spinner stays visible for ADwaitTime seconds before the ad
		// is requested.
		MyButton.isFreeze = true;
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow (false);
		yield return new WaitForSeconds (SDKADTotalManager.ADwaitTime);
        MyButton.isFreeze = false;
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide (false);
		
		// On success, AdSuccess completes the unlock; the last callback only logs step 0 as a
		// non-coin watch.
		SDKADTotalManager.sharedInstance.ShowAd (AdSuccess, null, ADWeiZhi.EasyRebirth, 0, () => {
			FlurryWatchAd (0,false);
		});
	}

	void WatchADUnlockLevelSuccess (bool ifAdCoin)
	{
		FlurryWatchAd (1,ifAdCoin);

		// The unlock index is set straight to the next level, so LevelIndex 5 stores 6.
		m_GameLevelModeStatisticsService.SetGoldCityModeUnlockIndex (LevelIndex + 1);

		bool CanWatchADUnlock = m_GameLevelModeStatisticsService.CanWatchADUnlockGoldCityLevel (LevelIndex);

		SetWatchADUnlockTravelCanShow (CanWatchADUnlock);

		NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_GOLDCITYMODE_SKIPLEVEL_REFRESH);

		FlurryStatisticsGame.WatchAD_UnlockGoldCityModeLevel (LevelIndex,true);

	}

	void FlurryWatchAd (int step, bool ifAdCoin)
	{
		// The label carries the next level number, LevelIndex + 1, which is the level being
		// unlocked.
		FlurryStatisticsGame.FlurryWatchAd (step, string.Format ("黄金城解锁关卡：{0}", LevelIndex+1),ifAdCoin,false);
	}
}
