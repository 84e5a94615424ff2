/*
 * Drives the dark-mode level page. In Awake it hands itself to the list wrapper. ResetDarkList
 * then fills the visible rows, scrolls the list to the current level's area, sets the level or
 * travel-unlock labels, and decides whether to play the intro tips and the step guide.
 * StartLevelModeGame posts the current level as a notification. StartLevelModeGameForNotification
 * takes such a notification's level and either enters the game or shows an unlock popup. Closing
 * destroys the page and posts notifications so the home screen refreshes and shows again.
 */
using UnityEngine;
using System.Collections;

public class JinxDarkPageContral : MonoBehaviour
{
    private Transform container;

    [SerializeField]
    private GameObject GobjDarkList;
    [SerializeField]
    private GameObject GobjscrollViewClose;
    [SerializeField]
    private GameObject GobjGuideTips;
	[SerializeField]
	private GameObject GobjTravelUnlock;
	[SerializeField]
	private GameObject GobjFight;
	[SerializeField]
	private GameObject GobjGuideIntro;
	[SerializeField]
	private GameObject GobjMaxLevelStartBth;

    [SerializeField]
    private DarkModeListWrapContent M_DarkModeListWrapContent;
    [SerializeField]
    private UILabel LabLevelNum;
    [SerializeField]
    private UILabel LabUnlockTravel;
    [SerializeField]
    private UILabel LabLevelName;
	[SerializeField]
	private UILabel LabGuidIntro;
	[SerializeField]
	private UISprite SprHardICON;
	[SerializeField]
	private ParticleSystem ParticHardICON;

	[SerializeField]
	private DarkGongLueButton GongLueBtn;
	/// <summary>
	/// This identifies the page in every step-guide lookup: the saved step, the completion check
	/// and StartGuide.
	/// </summary>
	private ElmeTiaXiaoBaiModule guideModule = ElmeTiaXiaoBaiModule.DarkPage;
    /// <summary>
    /// CloseGuideTips invokes this callback when the intro tips close. ResetDarkList adds a handler
    /// that opens the step guide, and that guide's onFinish clears the field.
    /// </summary>
    private System.Action CompleteStartGuideShowBlaBlaBla;
	/// <summary>
	/// Big-reward levels are tinted with this color on the level label, the difficulty icon and the
	/// icon's particles.
	/// </summary>
	private Color32 HardColor = new Color32(255,0,100,255);

    GameLevelModeStatisticsService m_GameLevelModeStatisticsService => GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
	AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    private void Awake()
    {
        // The wrapper needs the controller before rows refresh; otherwise OnRefreshItem only logs.
        M_DarkModeListWrapContent.IniteListWrapContent(this);
    }

    private void Start()
    {
		NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_START_DARK_MODE);
    }

    public void StartLevelModeGame()
    {
		int tempLevel = m_GameLevelModeStatisticsService.GetcurDarkModeLevel();
		Hashtable hashtable=new Hashtable();
		// The level travels as a string, and int.Parse turns it back into a number; a missing or
		// non-numeric value throws.
		hashtable["LevelNum"] = tempLevel.ToString();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_START_DARK_MODE,hashtable);
    }

	public void StartLevelModeGameForNotification(Notification notifyData)
	{
		int LevelNum = int.Parse(notifyData.data["LevelNum"].ToString());
		// An unlocked level starts at once, with no delay; a locked level shows the travel-unlock
		// popup instead.
		if (m_GameLevelModeStatisticsService.GetDarkModeLevelTraveliSUnlock(LevelNum)) 
		{
			RealStartDarkMode (LevelNum);
		} 
		else 
		{
			ShowUnlockLevel ();
		}
	}

    private void StarDarkGame(int LevelNuber)
    {
        StopCoroutine("DelayStartDarkMode");
        // The level starts after a half-second delay while the attack sound plays.
        StartCoroutine(DelayStartDarkMode(LevelNuber));
		mAudioService.PlaytAudio ("SFX_ElectircSword_Attack", 1, false);
    }

    private IEnumerator DelayStartDarkMode(int LevelNum)
    {
        // The shared MyButton.isFreeze flag stays true for the 0.5 s wait and is cleared before
        // the game starts.
        MyButton.isFreeze = true;
        yield return new WaitForSeconds (0.5f);
        MyButton.isFreeze = false;
        RealStartDarkMode(LevelNum);
    }

    private void RealStartDarkMode(int LevelNum)
    {
		GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService ().SetisDarkMode (true);
        m_GameLevelModeStatisticsService.SetDarkModeIndex(LevelNum);
        FlurryStatisticsGame.LevelMode_startDetail(LevelNum);
        GameStarter.SharedGameStarter.StartJinxNormalGame();
		FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_DARK ();
    }

	private void ClosePage()
	{
		// This is the back-button handler that ResetDarkList registers.
		AlneNorADManager.SetAndBackBthQuitGame ();
		Destroy (gameObject);
		// Destroy takes effect at the end of the frame, so these notifications are still posted
		// from this component.
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
		NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_SHOW);
	}

	/// <summary>
	/// A value of -1 means the saved step has not been loaded yet; assigning any negative value
	/// makes the next read reload it.
	/// </summary>
	int _CurGuideStep=-1;
	int CurGuideStep
	{
		get
		{
			// The first read loads the saved step and raises values below 1 to 1; for example, a
			// saved 0 becomes step 1.
			if (_CurGuideStep < 0) 
			{
				int tepmstep = ElmeTiaNeiHan.GetXiaoBaiSte (guideModule);

				if (tepmstep < 1) 
				{
					tepmstep = 1;
				}
				_CurGuideStep = tepmstep;
			}
			return _CurGuideStep;
		}
		set
		{
			_CurGuideStep = value;
		}
	}

    public void ResetDarkList(int CurLevel)
    {
		AlneNorADManager.SetonClickAndBackBth (ClosePage);
		GobjGuideTips.SetActive (false);
        SetLevelNumb();
        // Indices run from 0 to DarkModeMaxAreaIndex, and index 0 is the special guide row.
        M_DarkModeListWrapContent.minIndex = 0;
        M_DarkModeListWrapContent.maxIndex = GameLevelModeStatisticsServiceImpl.DarkModeMaxAreaIndex;
        // Rows that already exist are refreshed by child order, because the wrapper's own callback
        // only fires on later recycling.
        for (int i = 0; i < GobjDarkList.transform.childCount; i++) 
        {
            ResetDarkListById(i, GobjDarkList.transform.GetChild(i).gameObject);
        }
        // The area of the current level decides where the list scrolls.
        int CurAreaIndex = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetJinxCurLevelRewardData(CurLevel).Area;
        SetScrollViewOpen(CurAreaIndex);
		// While guide 10501 has not occurred, the intro tips play, and the step guide is held back
		// until the tips are closed.
		if (!JinxServiceFactory.SharedJinxServiceFactory ().GetNewbieGuideService ().IsGuideOccured (10501)) 
		{
			ShowGuide ();
			if (!JinxServiceFactory.isOldGuide && !ElmeTiaNeiHan.GetXiaoBaiAllWan(guideModule)) 
			{
				CompleteStartGuideShowBlaBlaBla += () => 
				{ 
					ShowBlaBlaBlaGuideWindow (null, () => 
						{
							if(CompleteStartGuideShowBlaBlaBla !=null)
							{
								CompleteStartGuideShowBlaBlaBla=null;
							}
						}
                        , 
                        null); 
				};
			}
		} 
		else 
		{
			// Once the intro is done, the step guide opens right away if the module isn't
			// finished, and the page sound plays before the UI music resumes.
			if (!JinxServiceFactory.isOldGuide && !ElmeTiaNeiHan.GetXiaoBaiAllWan(guideModule)) 
			{
				ShowBlaBlaBlaGuideWindow (null, null, null);
			}
			mAudioService.PlayAudioDelayResuceBGM("SFX_DarkWeapon", 1, "BGM_UIJinx", 1);
		}
    }

	private void ShowBlaBlaBlaGuideWindow(System.Action<int> finishPage,System.Action onFinish,System.Action<int> onClick)
	{
		GuideStepInvoker.StartGuide(guideModule, CurGuideStep, finishPage, onFinish, onClick);
	}

    private void ShowGuide(bool iStart=true)
    {
		mAudioService.StopUIBGM ();
		mAudioService.PlaytAudio ("SFX_DarkWeapon", 1, false);
        GobjGuideIntro.SetActive(false);
		GobjGuideTips.GetComponent<MyButton> ().enabled = false;
		if (!iStart) 
		{
			LabGuidIntro.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage ("Dark_Guide_intro_end");
		} 
		else
		{
			LabGuidIntro.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage ("Dark_Guide_intro");
		}
        GobjGuideTips.SetActive(true);
        // Restarting the timer by name cancels any pending one, so only one timer runs.
        StopCoroutine("WaitForGuideIntro");
        StartCoroutine("WaitForGuideIntro");
    }
		
	private IEnumerator WaitForGuideIntro()
    {
        // The intro text appears after 7 s, and the tips button becomes clickable again 4.5 s
        // later, 11.5 s in total.
        yield return new WaitForSeconds(7f);
        GobjGuideIntro.SetActive(true);
        yield return new WaitForSeconds(4.5f);
        GobjGuideTips.GetComponent<MyButton>().enabled = true;
    }
		
    public void ResetDarkListById(int realIndex,GameObject go)
    {
		if (realIndex < 0) 
		{
			return;
		}

		if (go == null) 
		{
			return;
		}

        // Index 0 is the guide row; every other index is passed on to the arena item as its own
        // number.
        if (realIndex == 0)
        {
            go.transform.GetComponent<JinxTiaoZhanArenItem>().ResetGuideSpecialItem();
        }
        else
        {
            go.transform.GetComponent<JinxTiaoZhanArenItem>().ResetTiaoZhanArenItem(realIndex);
        }
    }

    private void SetScrollViewOpen(int Index)
    {
        SpringPanel Springscript = NGUITools.AddMissingComponent<SpringPanel>(GobjscrollViewClose);
		float y;
		// The base scroll offset y depends on the screen's resolution type: -280, -383, or -200 by
		// default.
		if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun || GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX) 
		{
			y = -280f;
		}
		else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1|| GameGate.sharedInstance.GetResolutionType == ResolutionType.SBSamsun) 
		{
			y = -383f;
		}
		else
		{
			y = -200; 
		}


        // Area 0 scrolls to y. Otherwise the target is -(Index-1) * itemSize - 369 - y. For
        // example, Index 3 with itemSize 200 and y = -200 gives -400 - 369 + 200 = -569.
        if (Index == 0)
        {
            Springscript.enabled = false;
            Springscript.target = new Vector3(0, y, 0);
            Springscript.enabled = true;
        }
        else
        {
            float HeadHeight = 369f;
            int UnitHeight = M_DarkModeListWrapContent.itemSize;
            Springscript.enabled = false;
            Springscript.target = new Vector3(0, -(Index - 1) * UnitHeight - HeadHeight - y, 0);
            Springscript.enabled = true;
        }      
    }

    private void SetLevelNumb()
    {
		int CurLevel = m_GameLevelModeStatisticsService.GetcurDarkModeLevel();
		int Maxlevel = m_GameLevelModeStatisticsService.GetDarkLevelModeMaxLevel();	
		// When this check is true, both the fight and unlock panels are hidden and the max-level
		// start button is shown.
		bool isComepent = GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().GetGoldCityModeLevelisCompelet (Maxlevel);

		JinxLevelModeRewardData CurLevelReward = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetJinxCurLevelRewardData(CurLevel);

		int UnlockTravel = CurLevelReward.UnlockTravel;
		int Area = CurLevelReward.Area;
		// If the player's best ZuoLuoMeiLi value is below the travel the current level needs, the
		// page shows the required travel and the area name instead of the level number.
		bool isOverMax = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() < UnlockTravel;
        if (isOverMax)
		{
			// Numbers under 10 are zero-padded, so 7 shows as "07".
			if (UnlockTravel < 10) 
            	LabUnlockTravel.text = "0"+UnlockTravel.ToString();
			else
            	LabUnlockTravel.text = UnlockTravel.ToString();

            // The last area's name is hidden as "???".
            if (Area == GameLevelModeStatisticsServiceImpl.DarkModeMaxAreaIndex)
            {
                LabLevelName.text = "???";
            }
            else
            {
                LabLevelName.text = GetTheTravelName(Area);
            }
		} 
        else
		{
        	bool iSBigReward = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetJinxCurLevelRewardData (CurLevel).iSBigReward;
			if (CurLevel < 10) 
				LabLevelNum.text = "0"+CurLevel.ToString();
			else
            	LabLevelNum.text = CurLevel.ToString();

			// Colors are reset to white on other levels, so a tint set for an earlier big-reward
			// level does not carry over.
			if (iSBigReward)
			{
				LabLevelNum.color = HardColor;
				SprHardICON.color = HardColor;
				var mainModule = ParticHardICON.main;
				mainModule.startColor = new ParticleSystem.MinMaxGradient (HardColor);
			}
			else
			{
				LabLevelNum.color = Color.white;
				SprHardICON.color = Color.white;
				var mainModule = ParticHardICON.main;
				mainModule.startColor = new ParticleSystem.MinMaxGradient (Color.white);
			}
		}

		GobjTravelUnlock.SetActive (isOverMax);
		GobjFight.SetActive(!isOverMax);
		if(isComepent)
		{
			GobjFight.SetActive(false);
			GobjTravelUnlock.SetActive (false);
		}

        GobjMaxLevelStartBth.SetActive(isComepent);
    }
		
    private void ShowCompleteMaxLevelTip()
    {
		// Reuses the intro flow with the end-of-game text.
		ShowGuide (false);
    }

    private void CloseGuideTips()
    {
        GobjGuideTips.SetActive(false);
        // Marking guide 10501 makes later ResetDarkList calls skip the intro; then the UI music
        // resumes and any pending guide callback runs.
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(10501,true);
        mAudioService.PlayBGM("BGM_UIJinx",1,true,true,1);
		if (CompleteStartGuideShowBlaBlaBla != null)
			CompleteStartGuideShowBlaBlaBla ();
    }

    private string GetTheTravelName(int AreaIndex)
    {
        // The text key is built from the area index; for example, area 2 looks up
        // "DarkTravelName2".
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("DarkTravelName" + AreaIndex.ToString());
    }

	private void ShowUnlockLevel()
	{
		int curLevel=m_GameLevelModeStatisticsService.GetcurDarkModeLevel();
		// The popup shows the travel needed by the current level, not by the level number carried
		// in the notification.
		JinxCommonPopup.jinxCommonPopupInstance.ShowSpecialLevelUnlockTips
		(m_GameLevelModeStatisticsService.GetDarkLevelUnlockTravelFromLevel(curLevel));
	}

	void OnClickStrategyBtn()
	{
		GoToDarkGongLue ();
	}

	public static void GoToDarkGongLue()
	{
		var SunnyChannel = AppConstant.SunnyChannel;

		// The two listed channels open the community page, and every other channel opens the
		// social page.
		switch (SunnyChannel)
		{
		case global::SunnyChannel.TapTap_Global:
		case global::SunnyChannel.Mooncake_Android_Global:
			OpenTapTapPage ();
			break;
		default:
			OpenShowFacebookPage ();
			break;
		}
	}

	private static void OpenShowFacebookPage()
	{
		Application.OpenURL ("https://social.example/posts/dark-mode-guide");
	}

	private static void OpenTapTapPage()
	{
		Application.OpenURL ("https://community.example/post/dark-mode-guide");
	}
}
