/*
 * Fills one arena row of the challenge screen. ResetTiaoZhanArenItem loads a travel's reward list
 * by row index, refreshes each small-reward child and the big-reward widget, then recomputes the
 * completion mark and the area name. SetCompleteICON is also called from other classes. The
 * completion flag it sets decides whether the last area's name is hidden behind "???".
 * ResetGuideSpecialItem is a separate setup that shows only the big reward of the level at index
 * 0.
 */
using System;
using UnityEngine;

public class JinxTiaoZhanArenItem : MonoBehaviour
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
	/// Written by SetCompleteICON and read by SetAreaName. It is true only when the big reward and
	/// every small reward of the travel are claimed.
	/// </summary>
	bool iSCompleteTravelAllLevel=false;

    /// <summary>
    /// Last row passed to ResetTiaoZhanArenItem. While it is -1, SkipLevelRefreshAren changes
    /// nothing, because negative rows return early.
    /// </summary>
    int Temprowindex = -1;

    void Start ()
    {
        // Registration happens in Start, so notifications posted before this object starts are not
        // received.
        NotificationCenter.DefaultCenter.AddObserver (this, JinXNotificationConstant.JINX_DARKMODE_SKIPLEVEL_REFRESH);
    }

    private GameLevelModeStatisticsService m_GameLevelModeStatisticsService {
        get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService (); }
    }

    void SkipLevelRefreshAren ()
    {
        ResetTiaoZhanArenItem (Temprowindex);
    }

    public void ResetTiaoZhanArenItem (int rowindex)
    {
        // Negative rows, including the initial -1, leave the row unchanged and keep the stored row
        // index.
        if (rowindex < 0)
            return;

        Temprowindex = rowindex;
        
        int ArenIndex = rowindex;

		JinxLevelModeTravelRewardDataList TempTravelRewardData = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetDarkModeTravelRewardDataList (ArenIndex);
        
        int LevelCount = TempTravelRewardData.CurTavelSmallList.Count;

        int ChildCount = GobjNorRewardList.transform.childCount;

        SetAreaName (rowindex);
        
        // Child i of GobjNorRewardList is paired with list entry i, so the list object needs at
        // least as many children as the travel has small levels.
        RefreshSmallRewardList (TempTravelRewardData.CurTavelSmallList);

		RefreshBigReward (TempTravelRewardData.CurTravelBigReward);
              
        GobjNorRewardList.SetActive (true);

        SetCompleteICON (TempTravelRewardData);

        // Called again after SetCompleteICON because the first call read the old
        // iSCompleteTravelAllLevel. Only this second call reflects the current travel's
        // completion.
        SetAreaName (rowindex);
    }

    public void ResetGuideSpecialItem ()
    {
        // Takes the reward data at index 0 and hides the small-reward list, so only the big
        // reward, its claimed mark and its area name show.
        JinxLevelModeRewardData tempLevelRewardData = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetJinxCurLevelRewardData (0);
        bool isget = m_GameLevelModeStatisticsService.GetDarkModeRewardisGet (tempLevelRewardData.LevelIndex);
        GobjCompleteBiaoZhi.SetActive (isget);
        SetAreaName (tempLevelRewardData.Area);
        GobjNorRewardList.SetActive (false);
        RefreshBigReward (tempLevelRewardData);
    }

    private void RefreshSmallRewardList (System.Collections.Generic.IList<JinxLevelModeRewardData> _TempRewardDataList)
    {    
        for (int i=0; i<_TempRewardDataList.Count; i++)
        {
            GobjNorRewardList.transform.GetChild (i).GetComponent<JinxDarkTiaoZhanNormalItem> ().RefreshDarkNomalItem (_TempRewardDataList [i]);
        }
    }

    private void RefreshBigReward (JinxLevelModeRewardData _BigLevelRewardData)
    {
        string rewardType = _BigLevelRewardData.levelRewards.rewardType;

        // Types starting with w or W use the weapon widget, and any other type uses the
        // equipment/icon widget. Only the chosen widget is left active.
        if (rewardType.StartsWith ("w") || rewardType.StartsWith ("W"))
        {           
          
            GobjWeapon.transform.GetComponent<JinxDarkTiaoZhanBigRewardItem> ().RefreshDarkModeBigRewardItem (_BigLevelRewardData);
            GobjEquipmentAndIcon.transform.gameObject.SetActive (false);
            GobjWeapon.transform.gameObject.SetActive (true);

        } else
        {
            GobjEquipmentAndIcon.transform.GetComponent<JinxDarkTiaoZhanBigRewardItem> ().RefreshDarkModeBigRewardItem (_BigLevelRewardData);
            GobjWeapon.transform.gameObject.SetActive (false);
            GobjEquipmentAndIcon.transform.gameObject.SetActive (true);
        }
    }

    private string GetTheTravelName (int AreaIndex)
    {        
        // The name is a language lookup keyed by DarkTravelName plus the index; for example, index
        // 2 looks up DarkTravelName2.
        string AreaName = JinxServiceFactory.SharedJinxServiceFactory ().GetQuaviRiaDataService ().GetLanguage ("DarkTravelName" + AreaIndex.ToString ());
        return AreaName;
    }

    void SetAreaName (int AreaIndex)
    {
        if (LabTravelName != null)
        {
			// Only the area at DarkModeMaxAreaIndex is masked, and only while its travel is not
			// fully claimed.
			if (!iSCompleteTravelAllLevel && AreaIndex==GameLevelModeStatisticsServiceImpl.DarkModeMaxAreaIndex) {
				LabTravelName.text = "???";
			}
			else{
            LabTravelName.text = GetTheTravelName (AreaIndex);   
			}
        }       
    }

    public void  SetCompleteICON (JinxLevelModeTravelRewardDataList _CurTravelRewardData)
    {
        // Without the mark object nothing changes, including iSCompleteTravelAllLevel.
        if (GobjCompleteBiaoZhi != null)
        { 
            JinxLevelModeRewardData tempBigLevelRewardData = _CurTravelRewardData.CurTravelBigReward;
            // Checked first: an unclaimed big reward clears the mark without looking at the small
            // levels.
            if (!m_GameLevelModeStatisticsService.GetDarkModeRewardisGet (tempBigLevelRewardData.LevelIndex))
            {	
				iSCompleteTravelAllLevel=false;
                GobjCompleteBiaoZhi.SetActive (false);
                return;
            }
            // Any single unclaimed small level clears the flag and the mark. With an empty list,
            // the big reward alone decides.
            for (int i=0; i<_CurTravelRewardData.CurTavelSmallList.Count; i++)
            {
                if (!m_GameLevelModeStatisticsService.GetDarkModeRewardisGet (_CurTravelRewardData.CurTavelSmallList [i].LevelIndex))
                {
					iSCompleteTravelAllLevel=false;
                    GobjCompleteBiaoZhi.SetActive (false);
                    return;
                }
            }
			iSCompleteTravelAllLevel=true;
            GobjCompleteBiaoZhi.SetActive (true);
        }       
    }
}
