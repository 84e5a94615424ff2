/*
 * Controls the gold city level-list page: camera viewport, level labels, list items, scroll
 * position and the newbie guides shown over them. ResetGoldCityList is the entry point. It
 * registers the back handler, runs the guide checks, fits the cameras to the screen type, fills
 * the labels, resets each list child and scrolls to the current level's area. Starting a level
 * posts a notification carrying the level as a string. StartGoldCityLevelModeGameForNotification
 * parses it, then either starts the game through RealStartGoldCityMode or shows the unlock tip and
 * the upgrade guide. Guide state is shared through ElmeTiaDSer.isGetRewardGuide and the static
 * TravelLessShowCLoseToWujin.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 金色城市间页面管理
/// </summary>
public class JinxGoldCityPageContral : MonoBehaviour
{
    /// <summary>
    /// 金色都市关卡列表
    /// </summary>
    [SerializeField] GameObject GobjGoldCityList;

    /// <summary>
    /// gold都市scrollView关闭时Pos
    /// </summary>
    [SerializeField] GameObject GobjscrollViewClose;

    /// <summary>
    /// 新手引导菜单
    /// </summary>
    [SerializeField] GameObject GobjGuideTips;

    /// <summary>
    /// Shown by SetLevelNumb when the player's max travel is below the current level's requirement.
    /// </summary>
    [SerializeField] GameObject GobjTravelUnlock;

    /// <summary>
    /// Shown when the requirement is met; SetLevelNumb hides both this and GobjTravelUnlock once
    /// the max level is complete.
    /// </summary>
    [SerializeField] GameObject GobjFight;

    /// <summary>
    /// 新手引导简介
    /// </summary>
    [SerializeField] GameObject GobjGuideIntro;

    /// <summary>
    /// 引导开始游戏
    /// </summary>
    [SerializeField] GameObject GobjGuideStartGame;

    /// <summary>
    /// 引导突破
    /// </summary>
    [SerializeField] GameObject GobjGuideCloseToUpWeapon;

    /// <summary>
    /// 引导领取奖励
    /// </summary>
    [SerializeField] GameObject GobjGuideGetReward;

    /// <summary>
    /// 关卡列表wrapContent
    /// </summary>
    [SerializeField] GoldCityModeListWrapContent M_GoldCityModeListWrapContent;

    /// <summary>
    /// 关卡号
    /// </summary>
    [SerializeField] UILabel LabLevelNum;

    /// <summary>
    /// 解锁条件
    /// </summary>
    [SerializeField] UILabel LabUnlockTravel;

    /// <summary>
    /// 关卡名字
    /// </summary>
    [SerializeField] UILabel LabLevelName;

    /// <summary>
    /// 引导简介
    /// </summary>
    [SerializeField] UILabel LabGuidIntro;

    private Color32 HardColor = new Color32(130, 204, 186, 255);
    /// <summary>
    /// Viewport rects as fractions of the screen. The default leaves 0.088 at the bottom and 1 -
    /// 0.088 - 0.823 = 0.089 at the top. SetCameraClip overwrites normal with a per-screen rect.
    /// </summary>
    private Rect normal = new Rect(0, 0.088f, 1, 0.823f);
    private Rect ipxnormal = new Rect(0, 0.111f, 1, 0.779f);
    private Rect samsunnormal = new Rect(0, 0.111f, 1, 0.779f);
    private Rect iPadPronormal = new Rect(0, 0.117f, 1, 0.7552f);
    private Rect SonYnormal = new Rect(0, 0.087f, 1, 0.826f);
    private Rect HuwWainormal = new Rect(0, 0.095f, 1, 0.811f);

    /// <summary>
    /// Static, so the value persists across page instances. ShowUnlockTipsShowClickOutGuide sets it
    /// true and then shows the upgrade guide from it.
    /// </summary>
    public static bool TravelLessShowCLoseToWujin = false;

    private GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService(); }
    }

    AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    bool iSNeedShowGoldCityGuide
    {
        get { return ElmeTiaDSer.iSNeedShowGoldCityStartBthGuide(); }
    }

    /// <summary>
    /// Suppressed while a reward tip is pending, so in checkGuideStartGame at most one of the start
    /// guide and the upgrade guide is active.
    /// </summary>
    bool isNeedShowCloseBthGuide
    {
        get { return ElmeTiaDSer.isNeedShowGuideToUpGradeWeapon() && !ElmeTiaDSer.isNeedTipSGetReward(); }
    }

    /// <summary>
    /// Registers this page as an observer of the start, click-out-guide and start-game-guide
    /// notifications.
    /// </summary>
    private void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_START_GOLDCITY_MODE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_GOLDCITY_SHOW_CLICK_OUTGUIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_GOLDCITY_CHECK_GUIDE_STARTGAME);
    }



    /// <summary>
    /// 开始金色都市游戏
    /// </summary>
    public void StartLevelModeGame()
    {
        int curGoldLevel = m_GameLevelModeStatisticsService.GetcurGoldCityModeLevel();
        Hashtable LevelModeParams = new Hashtable();
        LevelModeParams["LevelNum"] = curGoldLevel.ToString();
        NotificationCenter.DefaultCenter.PostNotification(this,
            JinXNotificationConstant.JINX_START_GOLDCITY_MODE, LevelModeParams);
    }
    
    /// <summary>
    /// 通过通知 开始goldCiy Mode
    /// </summary>
    public void StartGoldCityLevelModeGameForNotification(Notification notifyData)
    {
        // Reads the level from the "LevelNum" string, which is the same format StartLevelModeGame
        // posts.
        int curGoldLevel = int.Parse(notifyData.data["LevelNum"].ToString());
        if (m_GameLevelModeStatisticsService.GetGoldCityModeLevelTraveliSUnlock(curGoldLevel))
        {
            RealStartGoldCityMode(curGoldLevel);
        }
        else
        {
            ShowUnlockLevel();
        }
    }


    /// <summary>
    /// Clears the reward-guide flag before choosing between the start-button guide and the upgrade
    /// guide.
    /// </summary>
    void checkGuideStartGame()
    {
        ElmeTiaDSer.isGetRewardGuide = false;
        GobjGuideStartGame.SetActive(iSNeedShowGoldCityGuide && !isNeedShowCloseBthGuide);
        GobjGuideCloseToUpWeapon.SetActive(isNeedShowCloseBthGuide);
    }

    /// <summary>
    /// 修改为延迟进入
    /// </summary>
    /// <param name="LevelNuber"></param>
    void StarGoldCityGame(int LevelNuber)
    {
        // Plays the sound at once, while the coroutine delays the start.
        StopCoroutine("DelayStartGoldCityMode");
        StartCoroutine(DelayStartGoldCityMode(LevelNuber));
        mAudioService.PlaytAudio("SFX_ElectircSword_Attack");
    }


    IEnumerator DelayStartGoldCityMode(int LevelNum)
    {
        // Buttons stay frozen for the 0.5 s delay so no other tap acts before the level starts.
        MyButton.isFreeze = true;
        yield return new WaitForSeconds(.5f);
        MyButton.isFreeze = false;
        
        RealStartGoldCityMode(LevelNum);
    }


    void RealStartGoldCityMode(int LevelNum)
    {
        // Sets gold city mode and the level index before StartJinxNormalGame is called.
        GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().SetisGoldCityMode(true);
        m_GameLevelModeStatisticsService.SetGoldCityModeIndex(LevelNum);
        FlurryStatisticsGame.GoldCityLevelMode_startDetail(LevelNum);

        //加载关卡
        FlurryStatisticsGame.Guide_FirstTimeStarGoldCityLevel();
        GameStarter.SharedGameStarter.StartJinxNormalGame();

        // 在这里不展示插屏，放到游戏场景中做
        FlurryStatisticsGame.Func_Home_Click_Btn_TapToPlay_GoldCity();
    }

    /// <summary>
    /// Registered as the back action. It restores the back button behaviour, destroys the page and
    /// then asks the home screen to refresh and show.
    /// </summary>
    void ClosePage()
    {
        AlneNorADManager.SetAndBackBthQuitGame();
        Destroy(this.gameObject);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_SHOW);
    }

    #region 界面展示

    /// <summary>
    /// Hides both guide objects, then picks one guide in priority order: reward tip (step 3),
    /// upgrade guide, completion guide (step 4), start button (step 2). After step 3 the list is
    /// reset; after steps 4 and 2 checkGuideStartGame runs.
    /// </summary>
    private void CheckGuide()
    {
        GobjGuideCloseToUpWeapon.SetActive(false);
        GobjGuideStartGame.SetActive(false);
        //是否需要领取
        if (ElmeTiaDSer.isNeedTipSGetReward())
        {
            ElmeTiaDSer.isGetRewardGuide = true;
            GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.LightPage, 3, null, () =>
            {
                ElmeTiaDSer.isGetRewardGuide = false;
                for (int i = 0; i < GobjGoldCityList.transform.childCount; i++)
                {
                    ResetGoldCitycListById(i, GobjGoldCityList.transform.GetChild(i).gameObject);
                }
            });
        }


        else if (ElmeTiaDSer.isNeedShowGuideToUpGradeWeapon())
        {
            GobjGuideCloseToUpWeapon.SetActive(true);
        }
        else
        {
            if (ElmeTiaDSer.isNeedShowGoldCityCompleteGuideBalaBala())
            {
                GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.LightPage, 4, null, () => checkGuideStartGame());
            }
            else if (ElmeTiaDSer.iSNeedShowGoldCityStartBthGuide())
            {
                GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.LightPage, 2, null, () => checkGuideStartGame());
            }
        }
    }

    /// <summary>
    /// 进行弱网加载时刷新
    /// </summary>
    public void ResetGoldCityList(int CurLevel)
    {
        // The back button is routed to ClosePage for as long as this page is open.
        AlneNorADManager.SetonClickAndBackBth(() => ClosePage());

        CheckGuide();

        GobjGuideTips.SetActive(false);
        ElmeTiaDSer.isGetRewardGuide = false;
        SetCameraClip();
        SetLevelNumb();
        
        // The wrap content covers area indices 0 through GoldCityModeMaxAreaIndex.
        M_GoldCityModeListWrapContent.minIndex = 0;
        M_GoldCityModeListWrapContent.maxIndex = GameLevelModeStatisticsServiceImpl.GoldCityModeMaxAreaIndex;

        // Children are reset by sibling index; index 0 gets the guide special item instead.
        for (int i = 0; i < GobjGoldCityList.transform.childCount; i++)
        {
            ResetGoldCitycListById(i, GobjGoldCityList.transform.GetChild(i).gameObject);
        }
        
      

        // Area of the current level. For example CurLevel 2 scrolls to area 0 whatever area its
        // data names.
        int curAreaIndex =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetJinxGoldCityCurLevelRewardData(CurLevel).Area;
        // 解决问题 从jinxBasicMode 解锁 超过三个区域,再进入JinxLightMode,的复位问题
        if (CurLevel <= 3)
        {
            curAreaIndex = 0;
        }
        
        SetScrollViewOpen(curAreaIndex);



        //为增加金色城市的指引
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService()
                .IsGuideOccured(10511))
        {
            // Marks guide 10511 as occurred if it has not yet been seen.
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService()
                .BanGuideOccurrence(10511, true);
        }
    }

    /// <summary>
    /// Chooses the end or start intro text, disables the tips button and restarts the timed reveal.
    /// </summary>
    void ShowGuide(bool iStart = true)
    {
        GobjGuideIntro.SetActive(false);
        GobjGuideTips.GetComponent<MyButton>().enabled = false;
        if (!iStart)
        {
            LabGuidIntro.text =
                JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                    .GetLanguage("GoldCiyt_Guide_intro_end");
        }
        else
        {
            LabGuidIntro.text =
                JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                    .GetLanguage("GoldCiyt_Guide_intro");
        }

        GobjGuideTips.SetActive(true);
        StopCoroutine("WaitForGuideIntro");
        StartCoroutine("WaitForGuideIntro");
    }

    /// <summary>
    /// The intro appears after 7 s, and the button is re-enabled 4.5 s later, 11.5 s after the
    /// start.
    /// </summary>
    IEnumerator WaitForGuideIntro()
    {
        yield return new WaitForSeconds(7.0f);
        GobjGuideIntro.SetActive(true);
        yield return new WaitForSeconds(4.5f);
        GobjGuideTips.GetComponent<MyButton>().enabled = true;
    }

    /// <summary>
    /// 重置金色城市列表
    /// </summary>
    /// <param name="realIndex"></param>
    /// <param name="go"></param>
    public void ResetGoldCitycListById(int realIndex, GameObject go)
    {
        // Negative indices and missing objects are ignored.
        if (realIndex < 0)
        {
            return;
        }

        if (!go)
        {
            return;
        }

        if (realIndex == 0)
        {
            go.transform.GetComponent<JinxGoldTiaoZhanArenItem>().ResetGuideSpecialItem();
        }
        else
        {
            go.transform.GetComponent<JinxGoldTiaoZhanArenItem>().ResetGoldCityTiaoZhanArenItem(realIndex);
        }
    }

    /// <summary>
    /// 滚动到指定区域
    /// </summary>
    void SetScrollViewOpen(int Index)
    {
        // Adds a SpringPanel if none exists; the base Y offset depends on the screen type (-262,
        // -361 or the default -182).
        SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(GobjscrollViewClose);
        float YstartPos;
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun ||
            GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX)
        {
            YstartPos = -262;
        }
        else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1 
                                                                    || GameGate.sharedInstance.GetResolutionType == ResolutionType.SBSamsun)
        {
            YstartPos = -361;
        }
        else
        {
            YstartPos = -182;
        }


        // Area 0, or a pending reward tip, springs back to the list start.
        if (Index == 0 || ElmeTiaDSer.isNeedTipSGetReward())
        {
            sp.enabled = false;
            sp.target = new Vector3(0, YstartPos, 0);
            sp.enabled = true;
            return;
        }

        //计算偏移量
        int oldsize =
            GobjscrollViewClose.transform.GetChild(0).GetComponent<GoldCityModeListWrapContent>().itemSize;


        sp.enabled = false;
        float offety = 369;
        // Example: Index 3, an itemSize of 200 and YstartPos -182 give -(2)*200 - 369 + 182 =
        // -587. The panel is disabled while the target changes and re-enabled afterwards.
        sp.target = new Vector3(0, -(Index - 1) * oldsize - offety - YstartPos, 0);



        sp.enabled = true;
    }

    /// <summary>
    /// Screen types not listed keep the current value of normal.
    /// </summary>
    void SetCameraClip()
    {
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun)
        {
            normal = samsunnormal;
        }
        else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX)
        {
            normal = ipxnormal;
        }
        else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPadPro)
        {
            normal = iPadPronormal;
        }
        else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1)
        {
            normal = SonYnormal;
        }
        else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.HuaWei)
        {
            normal = HuwWainormal;
        }


        // The same rect is applied to both the 3D and the particle camera culling.
        CamraCull camraCull = JinxRootController.Get3DCamclip();
        CamraCull camraCull2 = JinxRootController.GetParticalCamclip();
        camraCull.Set4CameraRect(normal);
        camraCull2.Set4CameraRect(normal);
    }

    /// <summary>
    /// 设置关卡体现
    /// </summary>
    void SetLevelNumb()
    {
        //显示关卡号
        int curGoldLevel = m_GameLevelModeStatisticsService.GetcurGoldCityModeLevel();

        int MaxLevel = m_GameLevelModeStatisticsService.GetGoldCityLevelModeMaxLevel();

        bool isMaxLevelCompelet = GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService()
            .GetGoldCityModeLevelisCompelet(MaxLevel);

        JinxLevelModeRewardData TempLevelData =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetJinxGoldCityCurLevelRewardData(curGoldLevel);
        int UnlockTravel = TempLevelData.UnlockTravel;

        int TravelIndex = TempLevelData.Area;

        // The unlock panel is needed when the player's max travel is below the level's
        // UnlockTravel.
        bool isNeedShowUnlockTravel =
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("") < UnlockTravel;

        //玩家最大三叶图腾小于要挑战关卡的解锁条件时,就要设置 LevelName 和 UnlockTravelNum
        if (isNeedShowUnlockTravel)
        {
            // Pads to two digits, so 7 shows as "07" and 12 as "12".
            if (UnlockTravel < 10)
            {
                LabUnlockTravel.text = "0" + UnlockTravel.ToString();
            }
            else
            {
                LabUnlockTravel.text = UnlockTravel.ToString();
            }

            // The last area's name shows as "???".
            if (TravelIndex == GameLevelModeStatisticsServiceImpl.GoldCityModeMaxAreaIndex)
            {
                LabLevelName.text = "???";
            }
            else
            {
                LabLevelName.text = GetTheTravelName(TravelIndex);
            }
        }
        else
        {
            bool isBigReward = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetJinxGoldCityCurLevelRewardData(curGoldLevel).iSBigReward;

            if (curGoldLevel < 10)
            {
                LabLevelNum.text = "0" + curGoldLevel.ToString();
            }
            else
            {
                LabLevelNum.text = curGoldLevel.ToString();
            }

            // Big-reward levels use the green-teal color; other levels use brown.
            if (isBigReward)
            {
                LabLevelNum.color = new Color32(130, 204, 186, 255);
            }
            else
            {
                LabLevelNum.color = new Color32(141, 112, 85, 255);
            }
        }

        GobjTravelUnlock.SetActive(isNeedShowUnlockTravel);
        GobjFight.SetActive(!isNeedShowUnlockTravel);


        // Overrides the two lines above, so a completed max level shows neither panel.
        if (isMaxLevelCompelet)
        {
            GobjFight.SetActive(false);
            GobjTravelUnlock.SetActive(false);
        }
    }

    void ShowCompleteMaxLevelTip()
    {
        ShowGuide(false);
    }

    /// <summary>
    /// Closing the tips also bans guide 10511 and restarts the UI background music.
    /// </summary>
    void CloseGuideTips()
    {
        GobjGuideTips.SetActive(false);
        JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService()
            .BanGuideOccurrence(10511, true);
        mAudioService.PlayBGM("BGM_UIJinx");
    }

    /// <summary>
    /// Builds the language key from the area, for example 3 gives "LightTravelName3".
    /// </summary>
    string GetTheTravelName(int AreaID)
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("LightTravelName" + AreaID.ToString());
    }

    void ShowUnlockLevel()
    {
        // Shows the requirement for the current gold level, then forces the upgrade guide on.
        int curGoldLevel = m_GameLevelModeStatisticsService.GetcurGoldCityModeLevel();

        JinxCommonPopup.jinxCommonPopupInstance.ShowSpecialLevelUnlockTips(
            m_GameLevelModeStatisticsService.GetGoldCityLevelUnlockTravelFromLevel(curGoldLevel));

        ShowUnlockTipsShowClickOutGuide();
    }

    public void ShowUnlockTipsShowClickOutGuide()
    {
        JinxGoldCityPageContral.TravelLessShowCLoseToWujin = true;
        GobjGuideCloseToUpWeapon.SetActive(JinxGoldCityPageContral.TravelLessShowCLoseToWujin);
    }


    void CheckNeedShowGetRewardGuide()
    {
        // Only while guide 10514 has not occurred: the reward guide appears when the first entry's
        // level is complete but its reward is not yet taken.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService()
                .IsGuideOccured(10514))
        {
            JinxLevelModeRewardData tempJinxLevelModeRewardData =
                JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                    .GetJinxGoldCityCurLevelRewardData(0);

            bool isGoldCityRewardGet = m_GameLevelModeStatisticsService
                .GetGoldCityModeRewardisGet(tempJinxLevelModeRewardData.LevelIndex);

            bool isGoldCitylevelComplete =
                m_GameLevelModeStatisticsService.GetGoldCityModeLevelisCompelet(tempJinxLevelModeRewardData.LevelIndex);

            if (!isGoldCityRewardGet && isGoldCitylevelComplete)
            {
                //领取第0关的 奖励
                GobjGuideGetReward.SetActive(true);
            }
            else
            {
                GobjGuideGetReward.SetActive(false);
            }
        }
        else
        {
            GobjGuideGetReward.SetActive(false);
        }
    }


    /// <summary>
    /// Toggles only the UIScrollView component, leaving the object active.
    /// </summary>
    void SetScrollViewEnable(bool isEnable)
    {
        GobjscrollViewClose.GetComponent<UIScrollView>().enabled = isEnable;
    }

    void CheckScrollViewCanEnable()
    {
    }

    #endregion
}
