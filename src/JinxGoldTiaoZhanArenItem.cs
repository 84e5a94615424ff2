/*
 * Shows one travel of the gold city challenge as a row. ResetGoldCityTiaoZhanArenItem loads the
 * travel data for a row index, sets the name label, fills the small reward children, shows either
 * the weapon or the generic big reward object and updates the complete mark. The row index is kept
 * in Temprowindex so GoldCitySkipLevelRefreshAren can rebuild the same row after an ad unlock.
 * ResetGuideSpecialItem instead shows only the first level's reward with the small list hidden.
 */
using System;
using UnityEngine;

public class JinxGoldTiaoZhanArenItem : MonoBehaviour
{
	[SerializeField]
	GameObject GobjEquipmentAndIcon;
	[SerializeField]
	GameObject GobjWeapon;
	[SerializeField]
	GameObject GobjNorRewardList;
	[SerializeField]
	GameObject GobjCompleteBiaoZhi;
	[SerializeField]
	UILabel LabTravelName;

	/// <summary>
	/// -1 means no row assigned yet; the reset ignores negative indexes, so a refresh before the
	/// first reset does nothing.
	/// </summary>
	int Temprowindex = -1;

	void Start ()
	{
		// Registers for the skip-level notification posted after a successful ad unlock.
		NotificationCenter.DefaultCenter.AddObserver (this, JinXNotificationConstant.JINX_GOLDCITYMODE_SKIPLEVEL_REFRESH);
	}

	private GameLevelModeStatisticsService m_GameLevelModeStatisticsService {
		get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService (); }
	}

	void GoldCitySkipLevelRefreshAren ()
	{
		ResetGoldCityTiaoZhanArenItem (Temprowindex);
	}

	public void ResetGoldCityTiaoZhanArenItem (int rowindex)
	{
		// A negative index returns before Temprowindex changes.
		if (rowindex < 0)
			return;

		Temprowindex = rowindex;

		int ArenIndex = rowindex;
	
		JinxLevelModeTravelRewardDataList TempTravelRewardData = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetGoldCityTravelRewardDataByTravel (ArenIndex);

		int LevelCount = TempTravelRewardData.CurTavelSmallList.Count;

		int ChildCount = GobjNorRewardList.transform.childCount;

		SetTravelName (ArenIndex);

		RefreshSmallRewardList (TempTravelRewardData.CurTavelSmallList);

		if (rowindex == 0) {
			RefreshBigReward (TempTravelRewardData.CurTravelBigReward);
		} else {
			RefreshBigReward (TempTravelRewardData.CurTravelBigReward);
		}
		
		GobjNorRewardList.SetActive (true);

		SetCompleteICON (TempTravelRewardData);
	}

	public void ResetGuideSpecialItem ()
	{
		// Takes the reward data at index 0; its claimed flag alone drives the mark, and its
		// UnlockTravel picks the name.
		JinxLevelModeRewardData tempLevelRewardData = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetJinxGoldCityCurLevelRewardData (0);
		bool isget = m_GameLevelModeStatisticsService.GetGoldCityModeRewardisGet (tempLevelRewardData.LevelIndex);
		GobjCompleteBiaoZhi.SetActive (isget);
		SetTravelName (tempLevelRewardData.UnlockTravel);
		GobjNorRewardList.SetActive (false);
		RefreshBigReward (tempLevelRewardData);
	}

	private void RefreshSmallRewardList (System.Collections.Generic.IList<JinxLevelModeRewardData> _TempRewardDataList)
	{    
		// Child i shows entry i, so GobjNorRewardList needs at least as many children as the
		// travel has small levels, or GetChild throws.
		for (int i=0; i<_TempRewardDataList.Count; i++) {
			GobjNorRewardList.transform.GetChild (i).GetComponent<JinxGoldCityTiaoZhanNormalItem> ().RefreshGoldCityNomalItem (_TempRewardDataList [i]);
		}
	}

	private void RefreshBigReward (JinxLevelModeRewardData _BigLevelRewardData)
	{
		string rewardType = _BigLevelRewardData.levelRewards.rewardType;

		// Weapon rewards (w or W prefix) go to GobjWeapon and all others to GobjEquipmentAndIcon;
		// only the chosen object is left active.
		if (rewardType.StartsWith ("w") || rewardType.StartsWith ("W")) {           
			

			GobjWeapon.transform.GetComponent<JinxGoldCityTiaoZhanBigRewardItem> ().RefreshGoldCityModeBigRewardItem (_BigLevelRewardData);
			GobjEquipmentAndIcon.transform.gameObject.SetActive (false);
			GobjWeapon.transform.gameObject.SetActive (true);

		} else {
			GobjEquipmentAndIcon.transform.GetComponent<JinxGoldCityTiaoZhanBigRewardItem> ().RefreshGoldCityModeBigRewardItem (_BigLevelRewardData);
			GobjWeapon.transform.gameObject.SetActive (false);
			GobjEquipmentAndIcon.transform.gameObject.SetActive (true);
		}
	}

	private string GetTheTravelName (int Travel)
	{		
		// The label key is "LightTravelName" plus the travel number, e.g. travel 3 looks up
		// "LightTravelName3".
		string TravelName = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetLanguage ("LightTravelName" + Travel.ToString ());
		return TravelName;
	}

	void SetTravelName (int Travel)
	{
		if (LabTravelName != null) {
			LabTravelName.text = GetTheTravelName (Travel);  
		}       
	}

	public void  SetCompleteICON (JinxLevelModeTravelRewardDataList _CurTravelRewardData)
	{
		if (GobjCompleteBiaoZhi != null) { 
			JinxLevelModeRewardData tempBigLevelRewardData = new JinxLevelModeRewardData ();
			tempBigLevelRewardData = _CurTravelRewardData.CurTravelBigReward;
			// The mark shows only when the big reward and every small reward are claimed; the
			// first unclaimed one hides it and returns, and with an empty small list the big
			// reward alone decides.
			if (!m_GameLevelModeStatisticsService.GetGoldCityModeRewardisGet (tempBigLevelRewardData.LevelIndex)) {	
				GobjCompleteBiaoZhi.SetActive (false);
				return;
			}
			for (int i=0; i<_CurTravelRewardData.CurTavelSmallList.Count; i++) {
				if (!m_GameLevelModeStatisticsService.GetGoldCityModeRewardisGet (_CurTravelRewardData.CurTavelSmallList [i].LevelIndex)) {
					GobjCompleteBiaoZhi.SetActive (false);
					return;
				}
			}                  
			GobjCompleteBiaoZhi.SetActive (true);
		}
		
	}
}
