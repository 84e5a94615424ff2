/*
 * Drives one gold city level's big-reward tile and its claim and ad-unlock flows.
 * RefreshGoldCityModeBigRewardItem stores the level's reward data, asks the statistics service for
 * the challenge state and whether an ad unlock is allowed, and hands all three to the base
 * RefreshBigRewardItem. A claim runs GetReward, WatchSuccess and then RealGetReward, which logs
 * analytics, shows the chest popup, marks the reward as got, updates the enclosing row's complete
 * mark and refreshes the tile again. The ad-unlock path confirms through a popup, waits with
 * buttons frozen, shows an ad and on success unlocks the next level and posts a refresh
 * notification.
 */
using System;
using System.Collections;
using UnityEngine;

public class JinxGoldCityTiaoZhanBigRewardItem:JinxTiaoZhanBigRewardItem
{
	/// <summary>
	/// Set only by RefreshGoldCityModeBigRewardItem; RealGetReward and its closing refresh read it,
	/// so a claim needs a prior refresh.
	/// </summary>
	private JinxLevelModeRewardData CurLevelModeRewardData;

	protected override int WeaponClip {
		get { return 29; }
	}

	private GameLevelModeStatisticsService m_GameLevelModeStatisticsService {
		get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService (); }
	}

	public void RefreshGoldCityModeBigRewardItem (JinxLevelModeRewardData _CurJinxLevelModeRewardData)
	{
		CurLevelModeRewardData = _CurJinxLevelModeRewardData;
		LevelNum = _CurJinxLevelModeRewardData.LevelIndex;

		bool CanWatchADUnlock = m_GameLevelModeStatisticsService.CanWatchADUnlockGoldCityLevel (LevelNum);
		TiaoZhanZhuangTai tiaoZhanZhuangai= m_GameLevelModeStatisticsService.GetGoldCityTiaoZhanZhuangTai (LevelNum);

		RefreshBigRewardItem (_CurJinxLevelModeRewardData, tiaoZhanZhuangai, CanWatchADUnlock);
	}

	/// <summary>
	/// The claim goes straight to WatchSuccess without showing an ad.
	/// </summary>
	override public void  GetReward ()
	{
		WatchSuccess ();
	}

	void RealGetReward ()
	{
		JinxReward rewardItem = new JinxReward ();
		rewardItem = CurLevelModeRewardData.levelRewards;
		// Weapon rewards carry a leading w or W, and the rest is parsed as the weapon id, e.g.
		// "w12" logs weapon 12 with source "goldcity" plus the level number; a non-numeric
		// remainder makes int.Parse throw.
		if (rewardItem.rewardType.StartsWith ("w") || rewardItem.rewardType.StartsWith ("W")) {  
			FlurryStatisticsGame.Get_Weapon_Success_Detail (int.Parse (rewardItem.rewardType.Substring (1)), "goldcity" + LevelNum);
		}
		if (rewardItem.rewardType == "q000") {
			FlurryStatisticsGame.Coin_Get_Way_GoldCityReward (rewardItem.rewardCount);
		} else if (rewardItem.rewardType == "q001") {
			FlurryStatisticsGame.Diamond_Get_Way_GoldCityReward (rewardItem.rewardCount);
		}

		chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW (rewardItem, GetRewardCallBack, GetRewardWay.Normal);

		// The claimed flag is set before SetArenAllComplete and the refresh because both read it.
		m_GameLevelModeStatisticsService.SetGoldCityModeRewardisGet (LevelNum);

		SetArenAllComplete ();
		RefreshGoldCityModeBigRewardItem (CurLevelModeRewardData);
	}

	void GetRewardCallBack ()
	{      
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_GOLDCITY_CHECK_GUIDE_STARTGAME);
	}

	void SetArenAllComplete ()
	{
		// Acts only when the grandparent carries a JinxTiaoZhanArenItem; the level's UnlockTravel
		// picks the travel whose data that row re-checks.
		if (transform.parent.parent.GetComponent<JinxTiaoZhanArenItem> () != null) {
			int travelIndex = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetJinxGoldCityCurLevelRewardData (LevelNum).UnlockTravel;
			JinxLevelModeTravelRewardDataList curTravelData = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetGoldCityTravelRewardDataByTravel (travelIndex);
			transform.parent.parent.GetComponent<JinxTiaoZhanArenItem> ().SetCompleteICON (curTravelData);
		}
	}

	public override  void ShowUnlockLevel ()
	{
		ShowSpecialLevelUnlockTips (LevelNum);
	}

	void ShowSpecialLevelUnlockTips (int m_Level)
	{       
		JinxCommonPopup.jinxCommonPopupInstance.ShowSpecialLevelUnlockTips (m_GameLevelModeStatisticsService.GetGoldCityLevelUnlockTravelFromLevel (m_Level));

	}

	public override void StartLevelModeChange ()
	{
		Hashtable tempHash = new Hashtable ();
		// The level number travels as a string under the "LevelNum" key.
		tempHash ["LevelNum"] = LevelNum.ToString ();
		NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_START_GOLDCITY_MODE, tempHash);
	}

	
	/// <summary>
	/// Same freeze, spinner and wait sequence as WatchADUnlockLevel, but a successful ad claims the
	/// reward.
	/// </summary>
	IEnumerator WatchADGetReward ()
	{
		MyButton.isFreeze = true;
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow (false);
		yield return new WaitForSeconds (SDKADTotalManager.ADwaitTime);
        MyButton.isFreeze = false;
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide (false);
		
		SDKADTotalManager.sharedInstance.ShowAd (WatchSuccess, null, ADWeiZhi.EasyRebirth, 0, null);
	}

	void WatchSuccess ()
	{
		RealGetReward ();		
		FlurryStatisticsGame.WatchAD_GetGoldCityModeReward (LevelNum.ToString (),true);
	}
	
	override public void ClickWatchADUnlockLevel ()
	{
		// An ad unlock of the next level is offered only once that level's travel is unlocked;
		// otherwise the tips name the travel it needs.
		if (m_GameLevelModeStatisticsService.GetGoldCityModeLevelTraveliSUnlock (LevelNum + 1)) {
			JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows (() => {                
				// Stopping by name first keeps a repeated confirm from running two waits and
				// showing two ads.
				StopCoroutine ("WatchADUnlockLevel");
				StartCoroutine ("WatchADUnlockLevel");
				
			}, WatchADUnlockLevelSuccess, null, false, null);
		} else {
			ShowSpecialLevelUnlockTips (LevelNum + 1);
		}
    }
    
    IEnumerator WatchADUnlockLevel ()
    {
		// Buttons stay frozen and the spinner shows for ADwaitTime seconds before the ad is
		// requested.
		MyButton.isFreeze = true;
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow (false);
		yield return new WaitForSeconds (SDKADTotalManager.ADwaitTime);
        MyButton.isFreeze = false;
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide (false);
		
		SDKADTotalManager.sharedInstance.ShowAd (WatchADUnlockLevelSuccess, null, ADWeiZhi.EasyRebirth, 0, null);
	}

	void WatchADUnlockLevelSuccess ()
	{
		m_GameLevelModeStatisticsService.SetGoldCityModeUnlockIndex (LevelNum + 1);

		// Re-read after the unlock so the ad-unlock button matches the new state.
		bool CanWatchADUnlock = m_GameLevelModeStatisticsService.CanWatchADUnlockGoldCityLevel (LevelNum);

		SetWatchADUnlockTravelCanShow (CanWatchADUnlock);

		// Arena rows registered for this notification rebuild from their stored row index.
		NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_GOLDCITYMODE_SKIPLEVEL_REFRESH);

		FlurryStatisticsGame.WatchAD_UnlockGoldCityModeLevel (LevelNum,true);
	}
}
