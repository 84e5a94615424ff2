/*
 * Coordinates the three battle modes (KuangBao, Boss and GuaJi), each run by its own serialized
 * sub-manager, together with a shared player manager and a mode root object.
 * IniteJXDGBattleManager activates every piece, stores the host's callbacks and wires the
 * sub-managers through this class. The GuaJi manager receives ShowBossModel and ShowKuangBaoModel
 * to leave the GuaJi page. The Boss and KuangBao managers receive return callbacks that bring the
 * GuaJi page back. Every mode switch restarts the matching background track and shows one page
 * while hiding the other two, and the remaining public methods relay guide highlights and guide
 * callbacks to the sub-managers.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class JXDGBattleManager : MonoBehaviour
{
    /// <summary>
    /// The sub-managers and the player manager are assigned in the Inspector and dereferenced
    /// without null checks, so each must be set before IniteJXDGBattleManager or ShowBattlePage
    /// runs.
    /// </summary>
    [SerializeField]
    private JXDGBattleManager_KuangBao curKuangBaoManager;
    [SerializeField]
    private JXDGBattleManager_Boss curBossManager;
    [SerializeField]
    private JXDGBattleManager_GuaJi curGuaJiManager;
    [SerializeField]
    private JXDGPlayerManager _curPlayerManager;
    
    [SerializeField]
    private GameObject _MoShiModel;

    /// <summary>
    /// Host callbacks kept from IniteJXDGBattleManager; every call site uses ?. so a null one is
    /// simply skipped.
    /// </summary>
    private Action _refreshHuoBiTitle;
    private Action<bool> _kongZhiDiBuUICB;
    private Action _setAndroidBackBtn;

    private AudioService curAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }
    
    private JXDGDataLoginManager curJXDGDataLoginManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();  }
    }

    /// <summary>
    /// Order matters here: _refreshHuoBiTitle is stored before IniteBossModel and IniteGuaJiModel
    /// read the field, since assigning it afterwards would hand them null. The player manager is
    /// initialized before the mode managers, which each receive it.
    /// </summary>
    public void IniteJXDGBattleManager(Action huoBiBuZhu, Action refreshHuoBiTitle, Action<bool> kongZhiDiBuUICB, Action clickTipsBtn, Action setAndroidBackBtn, GameObject GjCoinFlyTarget)
    {
        _kongZhiDiBuUICB = kongZhiDiBuUICB;
        curKuangBaoManager.gameObject.SetActive(true);
        curBossManager.gameObject.SetActive(true);
        curGuaJiManager.gameObject.SetActive(true);
        _MoShiModel.gameObject.SetActive(true);
        _curPlayerManager.gameObject.SetActive(true);
        _refreshHuoBiTitle = refreshHuoBiTitle;
        _setAndroidBackBtn = setAndroidBackBtn;
        InitePlayerModelManager();
        IniteKuangBaoModel();
        IniteBossModel();
        IniteGuaJiModel(huoBiBuZhu, clickTipsBtn, setAndroidBackBtn, GjCoinFlyTarget);
    }

    #region 切换模式

    /// <summary>
    /// Passing true opens the mode root on the GuaJi page as a normal return (not a failed Boss).
    /// Passing false hides the player and all three mode pages.
    /// </summary>
    public void ShowBattlePage(bool isShow)
    {
        _MoShiModel.SetActive(isShow);

        if (isShow)
        {
            ShowGuaJiModel(false);
            _curPlayerManager.ShowPlayerManager();
        }
        else
        {
            _curPlayerManager.HidePlayerManaer();
            curKuangBaoManager.HideBaoZouPage();
            curBossManager.HideBossBattlePage();
            curGuaJiManager.HideGuaJiPage();
        }
            
        // Runs after the show or hide call, so on hiding, HidePlayerManaer executes while the
        // object is still active.
        _curPlayerManager.gameObject.SetActive(isShow);

    }

    #endregion

    #region 初始化

    private void IniteKuangBaoModel()
    {
        curKuangBaoManager.IniteBaoZouUIManager(_curPlayerManager, SuccessReturnGuaJiPageDo);
    }

    private void InitePlayerModelManager()
    {
        _curPlayerManager.InitePlayer();
    }

    private void IniteBossModel()
    {
        curBossManager.IniteBossPageUIManager(_curPlayerManager, SuccessReturnGuaJiPageDo, FailReturnGuaJiPageDo, _refreshHuoBiTitle);
    }

    private void IniteGuaJiModel(Action huoBiBuZhu, Action clickTipsBtn, Action setAndroidBackBtn, GameObject GjCoinFlyTarget)
    {
        // Hands over ShowBossModel and ShowKuangBaoModel, the only routes into those two modes in
        // this class.
        curGuaJiManager.IniteGuaJiManager(_curPlayerManager, huoBiBuZhu, ShowBossModel, _refreshHuoBiTitle, ShowKuangBaoModel, clickTipsBtn, setAndroidBackBtn, GjCoinFlyTarget);
    }

    #endregion

    #region 模式

    /// <summary>
    /// 狂暴
    /// </summary>
    private void ShowKuangBaoModel()
    {
        // Each Show*Model method follows the same order: music first, then exactly one page shown
        // and the other two hidden, then the bottom UI toggled and the player shown.
        PlayJXDGBGM(JXDGBattleType.BaoZou);
        curKuangBaoManager.ShowBaoZouPage();

        curBossManager.HideBossBattlePage();
        curGuaJiManager.HideGuaJiPage();
        
        _kongZhiDiBuUICB?.Invoke(false);
        _curPlayerManager.ShowPlayerManager();
    }
    
    /// <summary>
    /// 黑化
    /// </summary>
    private void ShowBossModel()
    {
        PlayJXDGBGM(JXDGBattleType.Boss);

        curKuangBaoManager.HideBaoZouPage();
        curBossManager.ShowBossBattlePage();
        curGuaJiManager.HideGuaJiPage();
        
        _kongZhiDiBuUICB?.Invoke(false);
        _curPlayerManager.ShowPlayerManager();
    }
    
    /// <summary>
    /// 挂机
    /// </summary>
    private void ShowGuaJiModel(bool isShiBaiBoss)
    {
        PlayJXDGBGM(JXDGBattleType.GuaJi);
        
        curKuangBaoManager.HideBaoZouPage();
        curBossManager.HideBossBattlePage();
        curGuaJiManager.ShowGuaJiPage(isShiBaiBoss);
       
        // The bottom UI is switched on only in GuaJi mode; both other modes pass false.
        _kongZhiDiBuUICB?.Invoke(true);
        _curPlayerManager.ShowPlayerManager();
    }
    #endregion

    /// <summary>
    /// Success returns with isShiBaiBoss false, while FailReturnGuaJiPageDo passes true so the
    /// GuaJi page can tell a failed Boss fight apart.
    /// </summary>
    private void SuccessReturnGuaJiPageDo()
    {
        ReturnGuaJiPageDo(false);
    }
    
    private void ReturnGuaJiPageDo(bool isShiBaiBoss)
    {
        // Reports RewardGuide to the guide on every return to the GuaJi page; the guide manager
        // ignores it when no guide is running.
        _OnClickGuideBtn?.Invoke(JXDGGuideManager.GuideStepType.RewardGuide);
        _setAndroidBackBtn?.Invoke();
        ShowGuaJiModel(isShiBaiBoss);
        _refreshHuoBiTitle?.Invoke();
    }
    
    private void FailReturnGuaJiPageDo()
    {
        ReturnGuaJiPageDo(true);
    }

    #region 引导

    /// <summary>
    /// Stays null until SetGuideCallBack runs; returns made before that skip the guide notice.
    /// </summary>
    private Action<JXDGGuideManager.GuideStepType> _OnClickGuideBtn;
    
    /// <summary>
    /// The same step delegate is kept for ReturnGuaJiPageDo and also given to the GuaJi manager,
    /// while the countdown and kill callbacks go only to the Boss manager.
    /// </summary>
    public void SetGuideCallBack(Action<JXDGGuideManager.GuideStepType> OnClickGuideBtn, Action<Action> onFinishZBDaoJiShi, Action onKillBossGuideCallBack)
    {
        _OnClickGuideBtn = OnClickGuideBtn;
        curGuaJiManager.SetGuideBtnCallback(OnClickGuideBtn);
        curBossManager.SetBossGuideCallBack(onFinishZBDaoJiShi, onKillBossGuideCallBack);
    }
    
    public void ShowShuXingGuideQuanQuan(ShuXingType shuXingType, bool show)
    {
        curGuaJiManager.ShowShuXingGuideQuanQuan(shuXingType, show);
    }
    
    public void ShowGuaJiBaoXiangBtnGuide(bool show)
    {
        curGuaJiManager.ShowGuaJiBaoXiangBtnGuide(show);
    }
    
    public void ShowLingQuGuaJiShouYiBtnGuide(bool show)
    {
        curGuaJiManager.ShowLingQuGuaJiShouYiBtnGuide(show);
    }
    
    public void ShowBossShuXingBtnGuideQuanQuan(bool show)
    {
        curGuaJiManager.ShowBossShuXingBtnGuideQuanQuan(show);
    }
    
    /// <summary>
    /// Forwards to the GuaJi manager's ShowKillBossReturnBtnGuideQuanQuan, not the Boss manager's
    /// method of that name used below.
    /// </summary>
    public void ShowCloseBossShuXingWindowGuideQuanQuan(bool show)
    {
        curGuaJiManager.ShowKillBossReturnBtnGuideQuanQuan(show);
    }
    
    public void ShowResetShuXingBtnGuideQuanQuan(bool show)
    {
        curGuaJiManager.ShowResetShuXingBtnGuideQuanQuan(show);
    }
    
    public void ShowTiaoZhanBossBtnGuideQuanQuan(bool show)
    {
        curGuaJiManager.ShowTiaoZhanBossBtnGuideQuanQuan(show);
    }
    
    /// <summary>
    /// Unlike its neighbours, this highlight is forwarded to the Boss manager.
    /// </summary>
    public void ShowKillBossReturnBtnGuideQuanQuan(bool show)
    {
        curBossManager.ShowKillBossReturnBtnGuideQuanQuan(show);
    }
    public void ShowResetShuXingWindowReturnGuideQuanQuan(bool show)
    {
        curGuaJiManager.ShowResetShuXingWindowReturnGuideQuanQuan(show);
    }

    public void RefreshGuaJiPageShuXingShengJiBtn()
    {
        curGuaJiManager.RefreshAllShuXingShengJiUI();
    }

    #endregion

    #region 音频
    /// <summary>
    /// Stops the UI track and all three mode tracks before starting one, so at most one of the
    /// three mode tracks plays afterwards.
    /// </summary>
    private void PlayJXDGBGM(JXDGBattleType curType)
    {
        curAudioService.StopUIBGM();
        
        curAudioService.StopBGM("BGM_Eliza");
        curAudioService.StopBGM("BGM_Boss-Battle");
        curAudioService.StopBGM("BGM_Jinx");
        // There is no default branch: any other battle type leaves every mode track stopped.
        switch (curType)
        {
            case JXDGBattleType.GuaJi:
                curAudioService.PlayBGM("BGM_Eliza", 1f, true, true, 1f);
                break;
            case JXDGBattleType.Boss:
                curAudioService.PlayBGM("BGM_Boss-Battle", 1f, true, true, 1f);
                break;
            case JXDGBattleType.BaoZou:
                curAudioService.PlayBGM("BGM_Jinx", 1f, true, true, 1f);
                break;
        }
    }
    #endregion
}
