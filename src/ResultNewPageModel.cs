/*
 * Runs the post-battle result page: it fills bindable properties and reward rows from the battle
 * statistics and services, and the view updates through handlers registered in OnInite.
 * PreShowResultPageUI resets the flow flags, switches music and builds the reward rows, then loads
 * the character model after 0.2 seconds. The model's animation callbacks start
 * StartJieSuanLiuCheng. That tweens the score, the collect counters and the reward rows together
 * over mCollectTweenTime, then starts the experience bar, whose multiplier callback tweens the
 * score multiple. The SetButtonTo* methods queue which buttons appear, and SkipLiuCheng stops the
 * coroutines and jumps every counter to its final value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using BrireRel;
using UnityEngine;

/// <summary>
/// All visible changes go through mUIView (the ResultNewPage), either directly or through the
/// BindableProperty handlers registered in OnInite.
/// </summary>
public class ResultNewPageModel : BrireRel.ViewModeBase<ResultNewPage>
{
    //单项特权plus解锁UI
    [SerializeField]
    ResultNewUnlockEquipUi resultNewUnlockEquipUi;
    [SerializeField]
    ResultNewExpPanelMode resultNewExpPanelMode;
    [SerializeField]
    ResultNewCollectItem TravelItem;
    [SerializeField]
    ResultNewCollectItem ComboItem;
    [SerializeField]
    ResultNewCollectItem PerfectItem;
    [SerializeField]
    ResultNewCollectItem JokerItem;

    [SerializeField]
    ResultNewBgController bgController;

    [SerializeField]
    ResultNewWeiLaiHeZiUIViewMode WeiLaiHeZi;

    [SerializeField]
    Transform TransLeftDown;

    [SerializeField]
    private BrireRel.AnimationEventControl JieSuanX3AnimaEventControl;

    [SerializeField]
    private ResultNewUserInfoManager userInfoManager;
    [SerializeField]
    private ShinePaPaLoader shinePaPaLoader;

    /// <summary>
    /// Each value's handler, added with AddEvent in OnInite, pushes it to the view when Value is
    /// set. The score is shown formatted with "N0" and the multiple with a leading "+".
    /// </summary>
    BindableProperty<int> mCurBattleScore = new BindableProperty<int>(true, 0);
    BindableProperty<int> mCurBattleScoreMultiple = new BindableProperty<int>(true, 0);
    BindableProperty<bool> _is3TimeSDoubleReward = new BindableProperty<bool>(true, false);
    BindableProperty<bool> mIsBestScore = new BindableProperty<bool>(true, false);
    BindableProperty<bool> mNeedShow3BeiAdButton = new BindableProperty<bool>(true, false);

    GameObject mRoleModel;

    /// <summary>
    /// The score is never stored plainly: _TempCurScore holds the value XOR-ed with
    /// _TempCurScoreKey, and _md5_TempCurScore holds a checksum of that masked value.
    /// </summary>
    int _TempCurScore = 0;//值
    int _TempCurScoreKey = 0;//异或的key

    /// <summary>
    /// 当前战斗获得分数
    /// </summary>
    int TempCurScore
    {
        get
        {
            // Recomputes the checksum of the stored masked value and compares it with the one
            // taken at the last assignment. Any change to _TempCurScore made outside the setter
            // makes this read throw. OnInite assigns 0 first, so a checksum exists before any
            // read.
            if (!_md5_TempCurScore.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_TempCurScore)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            // Unmasks by XOR-ing with the same key: for value 1200 and key 345, the setter stored
            // 1200^345, and (1200^345)^345 gives back 1200.
            return _TempCurScore ^ _TempCurScoreKey;
        }
        set
        {
            // A fresh key is drawn on every assignment. Unity's int Range excludes the upper
            // bound, so the key is 0 to 65534.
            _TempCurScoreKey = UnityEngine.Random.Range(0, 65535);
            _TempCurScore = value ^ _TempCurScoreKey;
            _md5_TempCurScore = Core.Kernel.Cipher.MD5Ex.encrypt(_TempCurScore);
        }
    }

    /// <summary>
    /// Local placement for the loaded role model. mModelMoveOut is derived from it, and
    /// OnCloseChestUI restores the model to it.
    /// </summary>
    Vector3 modelLocalPosition = new Vector3(0, 0, 0);
    Vector3 modelLocalScale = new Vector3(1, 1, 1);
    string _md5_TempCurScore = "";

    /// <summary>
    /// One duration shared by the score tween, the collect counters, the reward rows and the wait
    /// before the experience bar starts. Changing it retimes all of them together.
    /// </summary>
    float mCollectTweenTime = 0.5f;//收集物从0.0增长到实际数量随即数字增长的时间

    /// <summary>
    /// Reward rows built by InitCurRoundReward. A row's index in this list equals its child index
    /// under the reward parent, which AddRewardItem relies on to reuse children.
    /// </summary>
    List<ResultNewCollectRewardItem> mCurRewardItem;

    /// <summary>
    /// Handle of the pending DelayShowModel, so a repeated PreShowResultPageUI stops the earlier
    /// delayed load before starting a new one.
    /// </summary>
    Coroutine mDelayShowModel;

    /// <summary>
    /// These service properties look the service up again on every access instead of caching it.
    /// </summary>
    GameStatisticsService mGameStatistics
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }
    AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    GameLevelModeStatisticsService mGameLevelModeStatisticsService
    {
        get
        {
            return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
        }
    }
    QuaviRiaDataService mGameDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
        }
    }
    JinxUserInfoService mUserInfoService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        }
    }

    INewbieGuideService mNewbieGuideService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
        }
    }

    Player mPlayer
    {
        get
        {
            return Player.sharedPlayer();
        }
    }
    GameBattleMode CurBattleModel
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();
        }
    }
    ICunQianGuanConfig CurBattleCunQianGuanConfig
    {
        get
        {
            return mGameStatistics.GetCurBattleCunQianGuanConfig();
        }
    }
    GAMEPLAYMODE CurPlayMode
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();

        }
    }
    bool isSecondTimeStartGame
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisSecondTimeStartGame();
        }
    }

    /// <summary>
    /// 根据战斗模式获取武器打击音效
    /// </summary>
    string WeaponAudioName
    {
        get
        {
            return InGameDataManager.GetCurWeaponHitAudioKeyName();
        }
    }

    ResultNewPageManager mMyManager;
    /// <summary>
    /// Resolved lazily from the parent transform on first use, unless SetMyManager has already
    /// assigned it.
    /// </summary>
    ResultNewPageManager MyManager
    {
        get
        {
            if (mMyManager == null)
            {
                mMyManager = transform.parent.GetComponent<ResultNewPageManager>();
            }
            return mMyManager;
        }
    }

    /// <summary>
    /// 数据形式刷新
    /// </summary>
    public override void AutoRefreshData()
    {
        userInfoManager.InitUserInfo();
    }

    /// <summary>
    /// Must run before the page shows: it wires the bindable properties to the view, sets the
    /// initial score, hides the unlock UI and button row, and records the left-down panel
    /// positions.
    /// </summary>
    protected override void OnInite()
    {
        // Assigning 0 through the setter creates the key and checksum that the getter checks.
        TempCurScore = 0;

        mCurBattleScore.AddEvent((x) =>
        {
            mUIView.SetCurScore(IntTool.ToStringEX(x, "N0"));
        });

        mCurBattleScoreMultiple.AddEvent((x) =>
        {
            mUIView.SetCurScoreMultiple("+" + IntTool.ToStringEX(x));
        });

        // These three pass view methods directly as handlers, so each bool change maps straight to
        // a show/hide call.
        _is3TimeSDoubleReward.AddEvent(mUIView.Show3BeiBiaoShi);

        mIsBestScore.AddEvent(mUIView.ShowBestScoreTips);

        mNeedShow3BeiAdButton.AddEvent(mUIView.ShowWatchAD3BeiButton);

        showSikpLiuChengBtn.AddEvent(mUIView.ShowSkipLiuChengButton);

        resultNewUnlockEquipUi.ShowView(false);
        mUIView.ShowButtonParent(false);

      

        //结算界面世界入口存款罐确保
        var CurBattleModel = this.CurBattleModel;
        // The savings-jar counter is prefilled only for these five battle modes and only when the
        // battle has a jar config. The jar itself is hidden either way and is shown later by
        // StartPlayWeiLaiHeZi.
        if ((CurBattleModel == GameBattleMode.WenHaoXiangZi || CurBattleModel == GameBattleMode.Normal || CurBattleModel == GameBattleMode.BuLang || CurBattleModel == GameBattleMode.GoodBadBuLang || CurBattleModel == GameBattleMode.WuSuoPu) && CurBattleCunQianGuanConfig != null)
        {
            var count = FaLaoHuHang.JieFaLaoZheng(CurBattleCunQianGuanConfig.BeforeCunQianCount);
            WeiLaiHeZi.SetHuoBi(count);
            WeiLaiHeZi.SetHuoBiIcon(CurBattleCunQianGuanConfig.HuoBiGoodsId);
        }
        WeiLaiHeZi.HideView();

        // The move-out position is the original shifted 10000 units on x. OnShowChestUI and
        // OnCloseChestUI swap between the two.
        mLeftDownOriginal = TransLeftDown.localPosition;
        mLeftDownMoveOut = new Vector3(mLeftDownOriginal.x + 10000, mLeftDownOriginal.y, mLeftDownOriginal.z);
    }

    public void SetMyManager(ResultNewPageManager manager)
    {
        mMyManager = manager;
    }

    protected override void OnRest()
    {

    }

    /// <summary>
    /// 为显示PAGE数据前置字段
    /// </summary>
    public void PreShowResultPageUI()
    {
        IsFinishRoleModelIn = false;
        IsFinishExpUp = false;
        IsSkipLiuCheng = false;
        // Destroy is deferred to the end of the frame, and the new model is loaded 0.2 s later, so
        // by then LoadRoleModel's GetChild(0) finds the new model rather than the old one.
        if (mRoleModel != null)
        {
            GameObject.Destroy(mRoleModel);
            mRoleModel = null;
        }
        // Starts the result BGM and stops the in-battle and fever tracks.
        mAudioService.PlayBGM("BGM_ResultPage");
        mAudioService.StopBGM("BGM_Jinx");  
        mAudioService.StopBGM("BGM_JinXFeever0");
        mAudioService.StopBGM("BGM_JinXFeever1");
        mAudioService.StopBGM("BGM_JinXFeever2");
        mAudioService.StopBGM("BGM_JinXFeever3");
        mAudioService.StopBGM("BGM_JinXFeever4");
        // Hands the exp panel the callback it invokes when the multiplier should count up.
        resultNewExpPanelMode.SetRoleScoreMultiplierAnim(RoleScoreMultiplierAnim);
        resultNewExpPanelMode.ShowView(true);

        // Rows are built now so they exist before StartJieSuanLiuCheng tweens them.
        InitCurRoundReward();

        if (mDelayShowModel != null)
        {
            StopCoroutine(mDelayShowModel);
        }
        mDelayShowModel = StartCoroutine(DelayShowModel(0.2f));
    }

    protected override void OnAfterHideView()
    {
        GameObject.Destroy(this.gameObject);
    }
    #region 当前战斗

    public void SetCurBattleScoreMultiple(int value)
    {
        mCurBattleScoreMultiple.Value = value;

    }

    /// <summary>
    /// Picks an icon name, a localized mode name and a font for the play mode. Event play modes
    /// take all three from the current battle mode's config and switch to the BossJoker font.
    /// Unlisted modes, or event battle modes without a case, leave both strings empty.
    /// </summary>
    public void SetCurPlayMode(GAMEPLAYMODE playMode)
    {
        string iconName = "";
        string modeName = "";
        var font = ObjectHolder.Holder.Player0824;
        switch (playMode)
        {
            case GAMEPLAYMODE.LIGHT:
                iconName = "GoldCity";
                modeName = mGameDataService.GetLanguage("ModeName_Light");
                break;
            case GAMEPLAYMODE.DARK:
                iconName = "Dark";
                modeName = mGameDataService.GetLanguage("ModeName_Dark");
                break;
            case GAMEPLAYMODE.JINXEVENT:
                iconName = "Event_icon_min";
                modeName = mGameDataService.GetLanguage("ModeName_Event");
                break;
            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.RouGe:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                var CurBattleModel = this.CurBattleModel;
                switch (CurBattleModel)
                {
                    case GameBattleMode.BaZi:
                        iconName = mPlayer.ingamedatamanager.mDaBaInGameConfig.GetJieSuanBiaoShiName();
                        font = ObjectHolder.Holder.BossJoker;
                        modeName = mGameDataService.GetLanguage(mPlayer.ingamedatamanager.mDaBaInGameConfig.GetJieSuanModelName());
                        break;
                    case GameBattleMode.WenHaoXiangZi:
                        iconName = mPlayer.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetJieSuanBiaoShiName();
                        font = ObjectHolder.Holder.BossJoker;
                        modeName = mGameDataService.GetLanguage(mPlayer.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetJieSuanModelName());
                        break;
                    case GameBattleMode.BuLang:
                        iconName = mPlayer.ingamedatamanager.mBuLangInGameConfig.GetJieSuanBiaoShiName();
                        font = ObjectHolder.Holder.BossJoker;
                        modeName = mGameDataService.GetLanguage(mPlayer.ingamedatamanager.mBuLangInGameConfig.GetJieSuanModelName());
                        break;
                    case GameBattleMode.GoodBadBuLang:
                        iconName = mPlayer.ingamedatamanager.mGoodBadBuLangInGameConfig.GetJieSuanBiaoShiName();
                        font = ObjectHolder.Holder.BossJoker;
                        modeName = mGameDataService.GetLanguage(mPlayer.ingamedatamanager.mGoodBadBuLangInGameConfig.GetJieSuanModelName());
                        break;

                    case GameBattleMode.WuSuoPu:
                        iconName = mPlayer.ingamedatamanager.mWuSuoPuInGameConfig.GetJieSuanBiaoShiName();
                        font = ObjectHolder.Holder.BossJoker;
                        modeName = mGameDataService.GetLanguage(mPlayer.ingamedatamanager.mWuSuoPuInGameConfig.GetJieSuanModelName());
                        break;
                }
                break;
            case GAMEPLAYMODE.TRAVEL:
                iconName = "ingame_guoguan_tishi";
                modeName = mGameDataService.GetLanguage("ModeName_Travel_Normal");
                break;
            case GAMEPLAYMODE.EASYTTRAVEL:
                iconName = "ingame_guoguan_tishi";
                modeName = mGameDataService.GetLanguage("ModeName_Travel_Easy");
                break;
            case GAMEPLAYMODE.HELLTTRAVEL:
                iconName = "ingame_guoguan_tishi";
                modeName = mGameDataService.GetLanguage("ModeName_Travel_Hard");
                break;
            case GAMEPLAYMODE.JINBI_EVENT:
                iconName = "ingame_guoguan_tishi";
                modeName = mGameDataService.GetLanguage("CoinBattleName");
                break;
            default:

                break;
        }
        mUIView.SetModeName(modeName);
        mUIView.SetModeIcon(iconName, font);

        // The background is red during the total guide or on the three listed tutorial levels;
        // otherwise it is chosen by play mode.
        if (ResultNewPageManager.mIsGameTotalGuide)
        {
            bgController.SetResultBgColor(Color.red);
        }
        else
        {
            var mCurrectLevelName = Player.sharedPlayer().RealCurrectLevelName;
            if (mCurrectLevelName == "lv_NHTutorial_01" || mCurrectLevelName == "lv_FYZBNFTutorial_01" || mCurrectLevelName == "lv_AOETutorial_01")
            {
                bgController.SetResultBgColor(Color.red);
            }
            else
            {
                bgController.SetResultBgColor(playMode);
            }
        }
        // Must follow SetResultBgColor, because ColorSet reads the line color from the
        // controller's color cache.
        ColorSet();



    }

  

    /// <summary>
    /// Waits delayTime seconds, loads the model, then deactivates it and reactivates it one frame
    /// later.
    /// </summary>
    IEnumerator DelayShowModel(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        LoadRoleModel();
        mRoleModel.SetActive(false);
        yield return null;
        mRoleModel.SetActive(true);
    }

    /// <summary>
    /// Spawns the default character under the view's model point and takes child 0 of that point as
    /// mRoleModel. The timing callbacks are attached only inside the blade-light prefab callback.
    /// The start callback launches StartJieSuanLiuCheng by name, and the finish callback sets
    /// IsFinishRoleModelIn and re-enables rotation.
    /// </summary>
    void LoadRoleModel()
    {
        int roleID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        ExPub4GameObject.ShowModelInResult(mUIView.GetCurRoleModelPoint(), roleID, modelLocalPosition, modelLocalScale, false);
        mRoleModel = mUIView.GetCurRoleModelPoint().GetChild(0).gameObject;
        // The model's move-out position is its local position shifted 10000 units on x, used by
        // OnShowChestUI.
        mModelMoveOut = new Vector3(modelLocalPosition.x + 10000, modelLocalPosition.y, modelLocalPosition.z);

        var CPC = mRoleModel.GetComponent<CharacterPrefabComponents>();
        mPlayer.particleActiveManager.GetDaoGuangPerfeb((GameObject gameobject) =>
        {
            DaoGuangVectorControl temp = CPC.GetModelNodeAttrs().trsfRootDaoGuang.AddChildEx<DaoGuangVectorControl>(gameobject);
            if (temp != null)
            {
                temp.SetJieSuanDaoGuang();
            }
            else
            {
                Debug.LogError("刀光Prefab上没有挂DaoGuangVectorControl");
            }
            // Rotation stays locked while the result animation plays and is unlocked by the finish
            // callback or by the skip path.
            CPC.GetGameObjectRotationControl().SetCanMove(false);
            CPC.GetJieSuanTimeScale().SetStartJieSuanLiuCheng(() =>
            {
                // Started by string name so that StopAllCoroutines in SkipLiuCheng can stop it.
                StartCoroutine("StartJieSuanLiuCheng");
            });

            
            CPC.GetJieSuanTimeScale().SetOnFinishResultDongHua(() =>
            {
                 IsFinishRoleModelIn = true;
                 CPC.GetGameObjectRotationControl().SetCanMove(true);
                 temp.ShowHideOnJieSuanGobj(true);
            });
            CPC.GetJieSuanTimeScale().SetOnPlayWeaponAttackFPX(() =>
            {
                // Any weapon hit sound whose name starts with SFX_Attack is played as SFX_Attack1;
                // other names are played as they are.
                mAudioService.PlayYinXiao(WeaponAudioName.StartsWith("SFX_Attack") ? "SFX_Attack1" : WeaponAudioName, 1.0f);
                mAudioService.PlayYinXiao("GongjiVo_2", 1.0f);
            });
            CPC.GetJieSuanTimeScale().SetOnPlayResultVO(() =>
            {
                int index = UnityEngine.Random.Range(1, 1);
                mAudioService.PlayYuYin("c000_VO_Result" + index.ToString());
            });
            // Puts the model and its children on layer 8.
            NGUITools.SetLayer(mRoleModel, 8);
        });

       
    }

    Vector3 mModelMoveOut;
    Vector3 mLeftDownMoveOut;
    Vector3 mLeftDownOriginal;

    /// <summary>
    /// The score, collect counters and reward rows start together. After the same mCollectTweenTime
    /// they finish, and the experience bar begins, which later triggers RoleScoreMultiplierAnim.
    /// </summary>
    IEnumerator StartJieSuanLiuCheng()
    {
        StartFlashScore();
        StartTweenCurRoundCollect();
        StartTweenCurRoundReward();
        yield return new WaitForSeconds(mCollectTweenTime);
        resultNewExpPanelMode.ShowExpUp();
    }
    bool IsFinishRoleModelIn = false;//角色动画播放完毕
    bool IsFinishExpUp = false;//成长刷完
    bool IsSkipLiuCheng = false;//跳过 sikp
    Tweener FlashScoreTweener;
    /// <summary>
    /// Tweens the displayed score linearly from its current bound value to the unmasked score. Half
    /// a second after completion the manager checks for a high score. With a score of 0 neither the
    /// tween nor that check runs here, and FlashScoreTweener is not assigned.
    /// </summary>
    void StartFlashScore()
    {
        if (TempCurScore != 0)
        {
            FlashScoreTweener = DOTween.To(() => mCurBattleScore.Value, (x) =>
            {
                mCurBattleScore.Value = x;
            }, TempCurScore, mCollectTweenTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                StartCoroutine(DelayScoreTweenComplete());
            });
            mAudioService.PlaytAudio("SFX_GameResult", 0.5f);
        }

    }
    /// <summary>
    /// Delays the high score check by 0.5 s after the score tween ends.
    /// </summary>
    IEnumerator DelayScoreTweenComplete()
    {
        yield return new WaitForSeconds(0.5f);
        MyManager.CheckHistoryHighScore();
    }

    public void SetIsBestScoreTips(bool isBest)
    {
        mIsBestScore.Value = isBest;
    }
    /// <summary>
    /// Stored masked through TempCurScore; the displayed value only changes once StartFlashScore
    /// tweens toward it.
    /// </summary>
    public void SetCurBattleGetScore(int value)
    {
        TempCurScore = value;
    }
    public void SetCurBattleGetExp(int value)
    {
        resultNewExpPanelMode.SetExpInCurrentRound(value);
    }

    /// <summary>
    /// Pending button layout. DelaySetButton runs it once and clears it, and each SetButtonTo* call
    /// replaces it.
    /// </summary>
    Action setButton;
    /// <summary>
    /// Normally waits one frame. After a skip it waits 0.5 s, so the buttons do not appear while
    /// the skipped counters are still settling.
    /// </summary>
    IEnumerator DelaySetButton()
    {
        if (!IsSkipLiuCheng)
        {
            yield return null;
        }
        else
        {//为保证跳流程时按钮显示过早
            yield return new WaitForSeconds(0.5f);
        }
        if (setButton != null)
        {
            setButton();
            setButton = null;
        }
    }


    /// <summary>
    /// 金城模式下的按钮
    /// </summary>
    public void SetButtonToLight()
    {
        // Every SetButtonTo* hides the skip button before queuing its layout.
        showSikpLiuChengBtn.Value = false;//理论上不出
        setButton = () =>
        {
            mUIView.ShowGuideButtonHome(false);
            mUIView.ShowGuideButtonRetry(false);
            mUIView.ShowButtonHome(true);

            // The layout is computed when DelaySetButton runs, not when this method is called, so
            // it uses the level state at that moment.
            var mCurrentLevel = this.mGameLevelModeStatisticsService.GetGoldCityModeIndex();

            var mIsCurrentLevelWin = mGameLevelModeStatisticsService.GetGoldCityModeLevelisCompelet(mCurrentLevel);

            var mCruzuoluo = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi();//当前最大等级

            bool isShowGuideHome = false;
            // The guided Home button appears when the current gold city level is not won, the
            // owned max level is below the level data's MonsterBlood, and the two ElmeTia guides
            // have not both occurred. It also flags the weapon-buy prompt.
            if (!mIsCurrentLevelWin && mCruzuoluo < mGameDataService.GetCurGoldCityJinxLevelModeData().MonsterBlood)
            {//当前级别未通关
                if (!(mNewbieGuideService.IsGuideOccured(NewbieGuideId.ElmeTia0201) && mNewbieGuideService.IsGuideOccured(NewbieGuideId.ElmeTia0202)))
                {
                    mUIView.ShowGuideButtonHome(true);
                    mGameStatistics.SetisNeedShowBuyWeapon(true);
                    isShowGuideHome = true;
                }
            }

            // The retry guide is tried only when the Home guide was not shown: level index at most
            // 3, gold city guide incomplete and the level not won. For example, level 2, not won,
            // with both guides done, takes this branch.
            if (!isShowGuideHome && mCurrentLevel <= 3 && !ElmeTiaDSer.isCompleteGuidePlayGoldCityMode() && !mIsCurrentLevelWin)
            {
                GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.LightResultPage, 1, null, () => { mUIView.ShowGuideButtonRetry(true); });
            }
          

           
            // Next appears only for a won level below the max level index, so the last level never
            // shows it.
            mUIView.ShowButtonNext(mIsCurrentLevelWin && mCurrentLevel < mGameLevelModeStatisticsService.GetGoldCityLevelModeMaxLevel());

            mUIView.ShowButtonRetry(isSecondTimeStartGame);
            mUIView.ShowButtonParent(true);

         
            
            // Sorting comes after all visibility calls so it arranges only the buttons left
            // visible.
            mUIView.SortButton();
            
        };
        // Stopping by name before starting keeps a single DelaySetButton pending even if several
        // SetButtonTo* calls arrive in one frame.
        string stName = "DelaySetButton";
        StopCoroutine(stName);
        StartCoroutine(stName);
    }
    public void SetButtonToDark()
    {
        showSikpLiuChengBtn.Value = false;
        setButton = () =>
        {
            mUIView.ShowGuideButtonHome(false);
            mUIView.ShowButtonGongLue(true);
            mUIView.ShowGuideButtonRetry(false);
            mUIView.ShowButtonHome(true);

            var mCurrentLevel = this.mGameLevelModeStatisticsService.GetDarkModeIndex();
            var mIsCurrentLevelWin = this.mGameLevelModeStatisticsService.GetDarkModeLevelisCompelet(mCurrentLevel);


            // Looks up the reward data for the next level (index + 1). If it is null, Next stays
            // hidden.
            var mData = mGameDataService.GetJinxCurLevelRewardData(mCurrentLevel + 1);
            var isUnlockTravel = false;
            if (mData != null)
            {
              
                // Next also requires the owned max level to reach the next level's UnlockTravel
                // threshold.
                isUnlockTravel = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() >= mData.UnlockTravel;
            }
            //防止第一次通关世界直接流浪冒险
            mUIView.ShowButtonNext(mIsCurrentLevelWin && isUnlockTravel);
            mUIView.ShowButtonRetry(isSecondTimeStartGame);
            mUIView.ShowButtonParent(true);

           



            mUIView.SortButton();
          
        };
        string stName = "DelaySetButton";
        StopCoroutine(stName);
        StartCoroutine(stName);
    }

    /// <summary>
    /// Event results show only Home.
    /// </summary>
    public void SetButtonToEvent()
    {
        showSikpLiuChengBtn.Value = false;
        setButton = () =>
        {
            mUIView.ShowGuideButtonHome(false);
            mUIView.ShowGuideButtonRetry(false);

            mUIView.ShowButtonGongLue(false);

            mUIView.ShowButtonHome(true);
            mUIView.ShowButtonNext(false);
            mUIView.ShowButtonRetry(false);
            mUIView.ShowButtonParent(true);
            
            mUIView.SortButton();

          
        };
        string stName = "DelaySetButton";
        StopCoroutine(stName);
        StartCoroutine(stName);
    }


    public void SetButtonToChunJie()
    {
        showSikpLiuChengBtn.Value = false;
        setButton = () =>
        {
            mUIView.ShowGuideButtonHome(false);
            mUIView.ShowButtonGongLue(false);
            mUIView.ShowGuideButtonRetry(false);

            mUIView.ShowButtonHome(true);
            mUIView.ShowButtonNext(false);
            mUIView.ShowButtonRetry(false);

            //有庶务要处理
            if (ElmeTiaDSer.isNeedShowHuodongShopGuide())
            {
                mUIView.ShowGuideButtonHome(true);
                return;
            }
            else if (ResultNewPageManager.isNeedShowWujinGoHome || (!mNewbieGuideService.IsGuideOccured(NewbieGuideId.ElmeTia0202))) //新手需要跳转
            {
                FlurryStatisticsGame.Guide_NewbieTravel_ClickResultNext(0);
                mUIView.ShowGuideButtonHome(true);
                ResultNewPageManager.isNeedShowWujinGoHome = false;
            }
            mUIView.ShowButtonParent(true);
           
            mUIView.SortButton();
            
        };
        string stName = "DelaySetButton";
        StopCoroutine(stName);
        StartCoroutine(stName);
    }

    public void SetButtonToTravel()
    {
        showSikpLiuChengBtn.Value = false;
        setButton = () =>
        {
            mUIView.ShowGuideButtonHome(false);
            mUIView.ShowButtonGongLue(false);
            mUIView.ShowGuideButtonRetry(false);
            mUIView.ShowButtonHome(true);
            mUIView.ShowButtonNext(false);
            // Retry is always hidden during the total guide; otherwise it follows
            // isSecondTimeStartGame.
            mUIView.ShowButtonRetry(!ResultNewPageManager.mIsGameTotalGuide ? isSecondTimeStartGame : false);
            if (ElmeTiaDSer.isNeedShowHuodongShopGuide())
            {
                mUIView.ShowGuideButtonHome(true);
                return;
            }
            else if (ResultNewPageManager.isNeedShowWujinGoHome || (!mNewbieGuideService.IsGuideOccured(NewbieGuideId.ElmeTia0202))) //新手需要跳转
            {
                FlurryStatisticsGame.Guide_NewbieTravel_ClickResultNext(0);
                mUIView.ShowGuideButtonHome(true);
                ResultNewPageManager.isNeedShowWujinGoHome = false;
            }
            mUIView.ShowButtonParent(true);
           
            mUIView.SortButton();
           
        };
        string stName = "DelaySetButton";
        StopCoroutine(stName);
        StartCoroutine(stName);
    }

    /// <summary>
    /// Coin event results show only Home.
    /// </summary>
    public void SetButtonToCoinEvent()
    {
        showSikpLiuChengBtn.Value = false;
        setButton = () =>
        {
            mUIView.ShowGuideButtonHome(false);
            mUIView.ShowButtonGongLue(false);

            mUIView.ShowGuideButtonRetry(false);
            mUIView.ShowButtonHome(true);
            mUIView.ShowButtonNext(false);
            mUIView.ShowButtonRetry(false);
            mUIView.ShowButtonParent(true);
            
            mUIView.SortButton();
            
        };
        string stName = "DelaySetButton";
        StopCoroutine(stName);
        StartCoroutine(stName);
    }

    /// <summary>
    /// These Click methods only forward to the manager.
    /// </summary>
    public void ClickHome()
    {
        MyManager.ShowGameOverRankingUI();
    }

    void ClickRetry()
    {
        MyManager.OnClickRetry();
    }
    void ClickNext()
    {
        MyManager.OnClickNext();

    }

    /// <summary>
    /// Counts the multiple from its current value up by addValue over 3/addValue seconds. For
    /// example, addValue 30 takes 0.1 s. It then pulses the label's scale to 1, to 2 and back to 1,
    /// and calls countToComplete after the last step.
    /// </summary>
    void TweenScoreMultipleUp(UnityEngine.Object tweenObj, int addValue, TweenCallback countToComplete)
    {
        if (!DOTween.IsTweening(tweenObj))
        {
            int after = mCurBattleScoreMultiple.Value + addValue;
            Sequence mySeqence = DOTween.Sequence();
            mySeqence.Append(
                DOTween.To(() => mCurBattleScoreMultiple.Value, (x) =>
                {
                    mCurBattleScoreMultiple.Value = x;
                }, after, 3f / addValue)
            );

            Transform target = mUIView.GetCurScoreMultipleTrans();
            mySeqence.Append(
                    DOTween.To(() => target.localScale, (x) =>
                    {
                        target.localScale = x;
                    }, Vector3.one, 0.1f).SetEase(Ease.InBounce)
                );
            mySeqence.Append(
                    DOTween.To(() => target.localScale, (x) =>
                    {
                        target.localScale = x;
                    }, Vector3.one * 2.0f, 0.03f).SetEase(Ease.InBounce)
                );
            mySeqence.Append(
                    DOTween.To(() => target.localScale, (x) =>
                    {
                        target.localScale = x;
                    }, Vector3.one, 0.2f).SetEase(Ease.InBounce).OnComplete(countToComplete)
                );
            mySeqence.Play();
        }
    }

    #endregion

    /// <summary>
    /// 开始解锁特权显示解锁
    /// </summary>
    public void StartUnlockItem()
    {
        resultNewUnlockEquipUi.ShowView(true);
        resultNewUnlockEquipUi.StartUnlcokItem();
    }

    /// <summary>
    /// Stops the unlock coroutine and hides the unlock UI before telling the manager the screen
    /// closed.
    /// </summary>
    void CloseUnlockScreen()
    {
        resultNewUnlockEquipUi.StopUnlockItemCoroutine();
        resultNewUnlockEquipUi.ShowView(false);
        MyManager.CloseUnlockScreenNow();
    }

    public void SetStartUnlockScreenNow(Action callBack)
    {
        resultNewExpPanelMode.SetStartUnlockScreenNow(callBack);
    }

    /// <summary>
    /// 递加度度器更新
    /// </summary>
    void RoleScoreMultiplierAnim(float upScoreMultiplier, Action countToComplete)
    {
        IsFinishExpUp = true;
        mUIView.PlayScoreMulController(() =>
        {
            TweenScoreMultipleUp(this, Mathf.RoundToInt(upScoreMultiplier * 100f), () =>
            {
                if (countToComplete != null)
                {
                    countToComplete();
                }
            });
        });
    }


    /// <summary>
    /// Values are only cached here; StartTweenCurRoundCollect animates them from the page flow.
    /// </summary>
    public void InitCurRoundCollect(int curLevel, int curCombo, int curPerfect, int curKillMonster)
    {
        TravelItem.SetCollectCache(curLevel);
        ComboItem.SetCollectCache(curCombo);
        PerfectItem.SetCollectCache(curPerfect);
        JokerItem.SetCollectCache(curKillMonster);
    }

    void StartTweenCurRoundCollect()
    {
        TravelItem.StartTweenValue(mCollectTweenTime);
        ComboItem.StartTweenValue(mCollectTweenTime);
        PerfectItem.StartTweenValue(mCollectTweenTime);
        JokerItem.StartTweenValue(mCollectTweenTime);
    }
    /// <summary>
    /// Rebuilds the reward rows from the final trophy data, using the reward parent's first child
    /// as the template for new rows.
    /// </summary>
    void InitCurRoundReward()
    {
        var trophyData = mPlayer.ingamedatamanager.temporarySavePointDataManager.GetFinalTrophyData();
        mCurRewardItem = new List<ResultNewCollectRewardItem>();
        var cahcheParent = mUIView.GetShouYiParent();
        var cache = cahcheParent.GetChild(0);
        // In the two event play modes, the event currency row is always added, even at 0, and its
        // completion feeds StartPlayWeiLaiHeZi. BaZi adds a second currency, the chest row depends
        // on the battle config, and the exchange chest row appears only when above 0.
        if (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST)
        {
            var huoBiCount = FaLaoHuHang.JieFaLaoZheng(trophyData.HuoDongCoin);
            AddRewardItem(cahcheParent, cache, ZhanLiPinType.HuoDongCoin, huoBiCount, false, StartPlayWeiLaiHeZi);

            var canChest = false;
            var CurBattleModel = this.CurBattleModel;
            switch (CurBattleModel)
            {
                case GameBattleMode.BaZi:
                    var huoBiCount2 = FaLaoHuHang.JieFaLaoZheng(trophyData.HuoDongCoin2);
                    AddRewardItem(cahcheParent, cache, ZhanLiPinType.HuoDongCoin2, huoBiCount2, false);
                    canChest = mPlayer.ingamedatamanager.mDaBaInGameConfig.GetIsCanGetChest();
                    break;
                case GameBattleMode.WenHaoXiangZi:
                    canChest = mPlayer.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetIsCanGetChest();
                    break;
                case GameBattleMode.BuLang:
                    canChest = mPlayer.ingamedatamanager.mBuLangInGameConfig.GetIsCanGetChest();
                    break;
                case GameBattleMode.GoodBadBuLang:
                    canChest = mPlayer.ingamedatamanager.mGoodBadBuLangInGameConfig.GetIsCanGetChest();
                    break;
                case GameBattleMode.WuSuoPu:
                    canChest = mPlayer.ingamedatamanager.mWuSuoPuInGameConfig.GetIsCanGetChest();
                    break;
            }
            if (canChest)
            {
                var chestCount = FaLaoHuHang.JieFaLaoZheng(trophyData.HuoDongChestCount);
                AddRewardItem(cahcheParent, cache, ZhanLiPinType.HuoDongChest, chestCount, false);
            }
            var mMyou = FaLaoHuHang.JieFaLaoZheng(trophyData.DuiHuanEventChestCount);
            AddRewardItem(cahcheParent, cache, ZhanLiPinType.DuiHuanEventChest, mMyou, true);
        }
        else
        {
            // In other modes, each of the five types is skipped when 0.
            var gold = FaLaoHuHang.JieFaLaoZheng(trophyData.coinCount);
            AddRewardItem(cahcheParent, cache, ZhanLiPinType.Coin, gold, true);

            var diamonds = FaLaoHuHang.JieFaLaoZheng(trophyData.diamondCount);
            AddRewardItem(cahcheParent, cache, ZhanLiPinType.Diamond, diamonds, true);

            var yuRenCoin = FaLaoHuHang.JieFaLaoZheng(trophyData.YuRenCount);
            AddRewardItem(cahcheParent, cache, ZhanLiPinType.YuRenCoin, yuRenCoin, true);

            var huShiChest = FaLaoHuHang.JieFaLaoZheng(trophyData.HushiChestCount);
            AddRewardItem(cahcheParent, cache, ZhanLiPinType.HuShiChest, huShiChest, true);

            var mMyou = FaLaoHuHang.JieFaLaoZheng(trophyData.DuiHuanEventChestCount);
            AddRewardItem(cahcheParent, cache, ZhanLiPinType.DuiHuanEventChest, mMyou, true);

            // If all five were 0, the coin and diamond rows are still shown with 0.
            if (mCurRewardItem.Count <= 0)
            {
                //至少显示金币钻石
                AddRewardItem(cahcheParent, cache, ZhanLiPinType.Coin, 0,false);
                AddRewardItem(cahcheParent, cache, ZhanLiPinType.Diamond, 0,false);
            }

        }

        mUIView.ShowGobjShouYi(true);
        mUIView.SortShouYiItem();

    }

    /// <summary>
    /// Fills the row at index mCurRewardItem.Count, reusing an existing child when there is one and
    /// otherwise instantiating a copy of target. With zeroSkip set, counts of 0 or less add
    /// nothing. The goods info, buff and 3x eligibility come from the reward type.
    /// </summary>
    void AddRewardItem(Transform parent, Transform target, ZhanLiPinType rewardType, int count, bool zeroSkip, Action<int> callback = null)
    {
        if (zeroSkip && count <= 0) return;

        ResultNewCollectRewardItem rewardItem;
        if (mCurRewardItem.Count < parent.childCount)
        {
            rewardItem = parent.GetChild(mCurRewardItem.Count).GetComponent<ResultNewCollectRewardItem>();
        }
        else
        {
            rewardItem = GameObject.Instantiate(target, parent).GetComponent<ResultNewCollectRewardItem>();
        }

        GoodsInfo goodsId = null;
        int buffCount = 0;
        int addCount = 0;
        bool canUse3Bei = true;

        void RefreshZhanLiPinInfo()
        {
            switch (rewardType)
            {
                case ZhanLiPinType.Coin:
                    goodsId = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo("q000");
                    buffCount = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddZhanChangCoinBuff;
                    if (buffCount > 0 && count > 0)
                    {
                        // The buff bonus is a truncated percentage with a minimum of 1: count 45
                        // with buff 10 gives 4.5, which becomes 4, and count 5 with buff 10 gives
                        // 0.5, which becomes 0 and is raised to 1.
                        addCount = (int)(count * buffCount / 100f);
                        if (addCount == 0)
                        {
                            addCount = 1;
                        }
                    }
                    break;
                case ZhanLiPinType.Diamond:
                    goodsId = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo("q001");
                    buffCount = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddZhanChangGemBuff;
                    if (buffCount > 0 && count > 0)
                    {
                        addCount = (int)(count * buffCount / 100f);
                        if (addCount == 0)
                        {
                            addCount = 1;
                        }
                    }
                    break;
                case ZhanLiPinType.YuRenCoin:
                    goodsId = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo("yurenbi");
                    break;
                case ZhanLiPinType.HuShiChest:
                    goodsId = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo("NC001");
                    break;
                case ZhanLiPinType.HuoDongCoin:
                    // Event currency and chest rows are marked as not eligible for the 3x reward.
                    // goodsId stays null when no battle mode case matches.
                    canUse3Bei = false;
                    if (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST && (CurBattleModel != GameBattleMode.Normal && CurBattleModel != GameBattleMode.JinWuTuan))
                    {
                        switch (CurBattleModel)
                        {
                            case GameBattleMode.BaZi:
                                goodsId = mPlayer.ingamedatamanager.mDaBaInGameConfig.GetHuoBiGoodsInfo();
                                break;
                            case GameBattleMode.WenHaoXiangZi:
                                goodsId = mPlayer.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoBiGoodsInfo();
                                break;
                            case GameBattleMode.BuLang:
                                goodsId = mPlayer.ingamedatamanager.mBuLangInGameConfig.GetHuoBiGoodsInfo();
                                break;
                            case GameBattleMode.GoodBadBuLang:
                                goodsId = mPlayer.ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoBiGoodsInfo();
                                break;
                            case GameBattleMode.WuSuoPu:
                                goodsId = mPlayer.ingamedatamanager.mWuSuoPuInGameConfig.GetHuoBiGoodsInfo();
                                break;
                        }
                    }
                    break;
                case ZhanLiPinType.HuoDongCoin2:
                    canUse3Bei = false;
                    if ((CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST) && (CurBattleModel == GameBattleMode.BaZi))
                    {
                        goodsId = mPlayer.ingamedatamanager.mDaBaInGameConfig.GetHuoBi2GoodsInfo();
                    }
                    break;
                case ZhanLiPinType.HuoDongChest:
                    canUse3Bei = false;
                    if (CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST)
                    {
                        switch (CurBattleModel)
                        {
                            case GameBattleMode.BaZi:
                                goodsId = mPlayer.ingamedatamanager.mDaBaInGameConfig.GetChestGoodsInfo();
                                break;
                            case GameBattleMode.WenHaoXiangZi:
                                goodsId = mPlayer.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetChestGoodsInfo();
                                break;
                            case GameBattleMode.BuLang:
                                goodsId = mPlayer.ingamedatamanager.mBuLangInGameConfig.GetChestGoodsInfo();
                                break;
                            case GameBattleMode.GoodBadBuLang:
                                goodsId = mPlayer.ingamedatamanager.mGoodBadBuLangInGameConfig.GetChestGoodsInfo();
                                break;
                            case GameBattleMode.WuSuoPu:
                                goodsId = mPlayer.ingamedatamanager.mWuSuoPuInGameConfig.GetChestGoodsInfo();
                                break;

                        }
                    }
                    break;
            }
        }
        // The local function runs once, before the row is configured, so the values below reflect
        // this reward type.
        RefreshZhanLiPinInfo();
        rewardItem.SetCollectCache(count);
        rewardItem.SetOnCompleteTweenValue(callback);
        rewardItem.SetRewardIcon(goodsId);
        rewardItem.SetBuff(buffCount);
        rewardItem.SetButtonAddItemCount(addCount);
        rewardItem.SetCanUse3Bei(canUse3Bei);
        mCurRewardItem.Add(rewardItem);
    }
    /// <summary>
    /// All rows start counting together over the shared duration.
    /// </summary>
    void StartTweenCurRoundReward()
    {
        if (mCurRewardItem == null) return;

        for (int i = 0, dataCount = mCurRewardItem.Count; i < dataCount; i++)
        {
            mCurRewardItem[i].StartTweenValue(mCollectTweenTime);
        }
    }

    /// <summary>
    /// Registers the callback for the "JieSuanX3" animation event.
    /// </summary>
    public void Set3BeiAnimationFinishEvent(Action callBack)
    {
        JieSuanX3AnimaEventControl.IniteAnimaitonEvent(callBack, "JieSuanX3");
    }
    /// <summary>
    /// Asks every row to tween its multiplied value with the given factor.
    /// </summary>
    public void StartTweenDuoBeiCurRoundReward(int beiShu)
    {
        if (mCurRewardItem == null) return;

        for (int i = 0, dataCount = mCurRewardItem.Count; i < dataCount; i++)
        {
            mCurRewardItem[i].StartTweenDuoBei(mCollectTweenTime, beiShu);
        }
    }
    /// <summary>
    /// Completion callback of the event currency row. It shows the savings jar and tweens it to the
    /// stored amount plus round(count × multiple / 100). For example, with 1000 stored, count 200
    /// and multiple 150, it tweens to 1300.
    /// </summary>
    void StartPlayWeiLaiHeZi(int count)
    {
        WeiLaiHeZi.ShowView(true);
        var multiple = FaLaoHuHang.JieFaLaoZheng(CurBattleCunQianGuanConfig.CunQianReturnMultiple);
        var addCount = Mathf.RoundToInt(count * (multiple / 100f));
        var count2 = FaLaoHuHang.JieFaLaoZheng(CurBattleCunQianGuanConfig.BeforeCunQianCount);
        WeiLaiHeZi.TweenHuoBiCount(count2 + addCount);
    }

    /// <summary>
    /// Resets the jar's displayed amount to 0.
    /// </summary>
    public void OnLingQuWeiLaiHeZi()
    {
        WeiLaiHeZi.SetHuoBi(0);
    }
    #region 看广告翻倍

    public void Show3BeiADButton(bool needShowAdButton)
    {
        mNeedShow3BeiAdButton.Value = needShowAdButton;
    }
    public void SetIs3Bei(bool is3Bei)
    {
        _is3TimeSDoubleReward.Value = is3Bei;
    }

    void Click3bei()
    {
        MyManager.OnClick3Bei();
    }

  

    #endregion

    /// <summary>
    /// Async: awaits the loader, then tints the UISprite on the first child of each child of the
    /// result with the background line color. Nothing is tinted if the loader returns null.
    /// </summary>
    async void ColorSet()
    {
        var g = await shinePaPaLoader.GetShinePaPa();
        if (g != null)
        {
            foreach (Transform t in g.transform)
            {
                t.transform.GetChild(0).GetComponent<UISprite>().color = bgController.GetColorCache().BgLineColor;
            }
        }
    }

    void ShowShareDetailPreDo()
    {
        shouldShowShareDetail(true);
    }
    void shouldShowShareDetail(bool _needshow)
    {
        MyManager.ShowClickEffect(_needshow);
    }

    void CloseShareDetail()
    {
        shouldShowShareDetail(false);
    }

    void ClickCunQianGuan()
    {
        MyManager.ClickCunQianGuan(CurBattleCunQianGuanConfig);

    }

    /// <summary>
    /// Shifts the model and the left-down panel by the stored offsets; OnCloseChestUI puts both
    /// back. mRoleModel must already be loaded.
    /// </summary>
    public void OnShowChestUI()
    {
        mRoleModel.transform.localPosition = mModelMoveOut;
        TransLeftDown.localPosition = mLeftDownMoveOut;
    }
    public void OnCloseChestUI()
    {
        mRoleModel.transform.localPosition = modelLocalPosition;
        TransLeftDown.localPosition = mLeftDownOriginal;
    }

    /// <summary>
    /// Starts true, so the skip button is visible until a SetButtonTo* call or a skip hides it.
    /// </summary>
    BindableProperty<bool> showSikpLiuChengBtn = new BindableProperty<bool>(true, true);
   



    /// <summary>
    /// The flag makes repeated presses do nothing. StopAllCoroutines cancels the delayed model
    /// load, the flow coroutine, the delayed high score check and any pending DelaySetButton before
    /// the skip runs.
    /// </summary>
    void SkipLiuCheng()
    {
        if (!IsSkipLiuCheng)
        {
            IsSkipLiuCheng = true; 
            showSikpLiuChengBtn.Value = false;
            StopAllCoroutines();
            StartCoroutine("RealSkipLiuCheng");
        }
    }

    /// <summary>
    /// Forces every stage to its end: counters and rows finish at once, and the score is set and
    /// checked when its tween never started or is still running. The exp bar is skipped unless the
    /// multiplier already began.
    /// </summary>
    IEnumerator RealSkipLiuCheng()
    {
        TravelItem.SkipTween();
        ComboItem.SkipTween();
        PerfectItem.SkipTween();
        JokerItem.SkipTween();

        for (int i = 0, dataCount = mCurRewardItem.Count; i < dataCount; i++)
        {
            mCurRewardItem[i].SkipTween();
        }

        if (FlashScoreTweener == null)
        {
            mCurBattleScore.Value = TempCurScore;
            MyManager.CheckHistoryHighScore();
        }
        else if (!FlashScoreTweener.IsComplete())
        {
            FlashScoreTweener.Kill();
            mCurBattleScore.Value = TempCurScore;
            MyManager.CheckHistoryHighScore();
        }

        if (!IsFinishExpUp)
        {
            resultNewExpPanelMode.SkipExpUp();
        }
        // The delayed load may have been cancelled by the skip, so the model is loaded here if
        // needed.
        if (mRoleModel == null)
        {
            LoadRoleModel();
        }
        var CPC = mRoleModel.GetComponent<CharacterPrefabComponents>();
        // If the entry animation has not finished, idle is forced, the coroutine waits until the
        // animator reports the idle state, and only then skips the result timing and unlocks
        // rotation.
        if (!IsFinishRoleModelIn)
        {
            CPC.GetCharacterAnimator().Play("character_idle01");
            yield return new WaitUntil(() =>
            {
                return CPC.GetCharacterAnimator().GetCurrentAnimatorStateInfo(0).IsName("character_idle01");
            });
            CPC.GetJieSuanTimeScale().Skip();
            CPC.GetGameObjectRotationControl().SetCanMove(true);
        }
    }
    void ShowGongLue()
    {
        JinxDarkPageContral.GoToDarkGongLue();
    }
}
