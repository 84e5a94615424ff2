/*
 * Runs the idle auto-battle page. IniteGuaJiManager wires every sub-view to callbacks in this
 * class, and ShowGuaJiPage sets isGuaJi so that Update asks the data manager each frame whether an
 * automatic attack lands, then plays the hit, kill and coin effects. A kill raises
 * KillMosnterCount and puts the model into its die state. The model view holds RefrshNewBoss and
 * RefrehsNewMonster as callbacks for choosing the next monster and resetting the blood bar. The
 * remaining methods open and close the _guaJiLeiJiWindowsVM, reset and _CheckShuXingVM windows and
 * forward guide-ring flags to the child views.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using UnityEngine.UI;
using System;

public class JXDGBattleManager_GuaJi : MonoBehaviour
{
    [SerializeField]
    private JXDGGuaJiMianBanUIManager curGuaJiMianBanUIManager;
    [SerializeField]
    private JXDGGuiJiMonsterXueLevelInfoViewModel _monsterBloodVM;
    [SerializeField]
    private JXDGMonsterModelViewModel _curMonsterModelVM;

    [SerializeField]
    private JXDGBuLangBaoZouBthViewModel _BuLangModelBthVM;
    
    [SerializeField]
    private GameObject gobjCoinGetTeXiao;
    [SerializeField]
    private JXDGGuaJiShouYiWindowViewModel _guaJiLeiJiWindowsVM;
    [SerializeField]
    private JXDGGuaJiShouYiChestModelShowViewModel _LiXianShouYiChestModelVM;
    [SerializeField]
    private JXDGChcekShuXingWindowViewModel _CheckShuXingVM;

    [SerializeField]
    private JXDGHurtTextManager _JXDGHurtTextManager;
    [SerializeField]
    private JXDGRestConfirmWinViewModel _RestConfrimWinVM;
    [SerializeField]
    private JXDGXiaoLVTipsViewModel _XiaoLVTipsVM;

    JXDGPlayerManager _curPlayerManager;
    JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }
    public void IniteGuaJiManager(JXDGPlayerManager curPlayerManager, Action huoBiBuZhu, Action startBthDO, Action RefreshHuoBiView, Action clickKuangBaoBth, Action clickTipsBtn,Action setAndroidBackBtn,GameObject target)
    {
        // Each sub-view is activated before its init call so any Awake on it has already run; the
        // three pop-up windows are hidden again at the end.
        _curMonsterModelVM.gameObject.SetActive(true);
        _monsterBloodVM.gameObject.SetActive(true);
        _guaJiLeiJiWindowsVM.gameObject.SetActive(true);
        curGuaJiMianBanUIManager.gameObject.SetActive(true);
        _LiXianShouYiChestModelVM.gameObject.SetActive(true);
        _RestConfrimWinVM.gameObject.SetActive(true);
        _CheckShuXingVM.gameObject.SetActive(true);
        _JXDGHurtTextManager.gameObject.SetActive(true);
        _BuLangModelBthVM.gameObject.SetActive(true);
        _XiaoLVTipsVM.gameObject.SetActive(true);

        this._curPlayerManager = curPlayerManager;
        this._RefreshHuoBiView = RefreshHuoBiView;
        this.OnClickTipsBtn = clickTipsBtn;
        _BuLangModelBthVM.IniteClickCB(clickKuangBaoBth);
        // The model view gets RefrehsNewMonster for its monster refreshes and RefrshNewBoss as its
        // die callback, with its automatic refresh switched on.
        _curMonsterModelVM.IniteJXDGMonsterModelViewModel(RefrehsNewMonster);
        IniteRestWindow(OnReStShuXingCOnfirmBtnDo,  setAndroidBackBtn);
        _curMonsterModelVM.SetBossDieCallBack(RefrshNewBoss);
        _curMonsterModelVM.SetJXDGMonsterStateMachineAutoRefreshMonster(true);
        curGuaJiMianBanUIManager.IniteGuaJiUIManager(SuccessLvUpPlayPartical, huoBiBuZhu, startBthDO, ShowRestWindow, ClickCheckBossShuXingBth);
        _guaJiLeiJiWindowsVM.IniteClickGetReward(ClickLeiJiWindowGetReward, target);
        // Seeded with the value RefreshLiXianShouYi returns; this count is what SetMonsterModel
        // receives whenever a monster model is chosen.
        KillMosnterCount = curJXDGDataLoginManager.RefreshLiXianShouYi();

        _CheckShuXingVM.SetCloseWindowCallBack(setAndroidBackBtn);
        _CheckShuXingVM.HideView();
        _guaJiLeiJiWindowsVM.HideView();
        _RestConfrimWinVM.HideView();

    }
    public void ShowGuaJiPage(bool isShiBaiBoss)
    {
        this.gameObject.SetActive(true);
        // Kept off so the coin effect only appears after a kill on this page.
        gobjCoinGetTeXiao.SetActive(false);

        isGuaJi = true;
        ShowBossModelXue();
        _curMonsterModelVM.ShowView();
        _BuLangModelBthVM.ShowView();
        _JXDGHurtTextManager.ShowHurtManager();
        curGuaJiMianBanUIManager.ShowGuaJiPage(isShiBaiBoss);
        _monsterBloodVM.ShowView();

        _LiXianShouYiChestModelVM.ShowView();
        _XiaoLVTipsVM.ShowView();
        _curMonsterModelVM.SwichBossIdelState();
        CheckGuaJiLeiJiChuangKouShow();
    }
    private void ShowBossModelXue()
    {
        // A stored HP of zero or less means the last monster died, so a new one is chosen;
        // otherwise the same monster is shown again with its remaining HP.
        var lefthp = curJXDGDataLoginManager.GetGuaJiGuaiLeftHP();
        tempMonsterHp = FaLaoHuHang.JieFaLaoZheng(lefthp);


        if (tempMonsterHp <= 0)
        {
            RefrshNewBoss();
        }
        else
        {
            RefreshBoss(false);
        }
    }
    private void RefrshNewBoss()
    {
        RefreshBoss(true);
    }
    /// <summary>
    /// Only a new monster (isNeedNewBoss true) also refreshes the _LiXianShouYiChestModelVM data.
    /// </summary>
    private void RefreshBoss(bool isNeedNewBoss)
    {
        _curMonsterModelVM.gameObject.SetActive(true);
        _curMonsterModelVM.SetMonsterModel(KillMosnterCount, isNeedNewBoss);
        if (isNeedNewBoss)
        {
            _LiXianShouYiChestModelVM.AutoRefreshData();
        }
    }

    public void HideGuaJiPage()
    {
        isGuaJi = false;
        this.curGuaJiMianBanUIManager.HideGuaJiPage();
        _monsterBloodVM.HideView();
        _curMonsterModelVM.HideView();
        _guaJiLeiJiWindowsVM.HideView();
        _BuLangModelBthVM.HideView();
        // Deactivating the object triggers OnDisable, which stops the coin sound loop.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Gate for Update: set by ShowGuaJiPage, and cleared by HideGuaJiPage or when the data manager
    /// reports IsEndBattle.
    /// </summary>
    bool isGuaJi = false;
    int tempMonsterHp;
    int HurtValue;
    private int KillMosnterCount = 0;
    private Action _RefreshHuoBiView;
    private Action<JXDGGuideManager.GuideStepType> _OnClickGuideBtn;
    private Action OnClickTipsBtn;
    void Update()
    {
        if (!isGuaJi)
        {
            return;
        }
        // Clearing isGuaJi only stops later frames; the rest of this frame still runs.
        if (curJXDGDataLoginManager.IsEndBattle())
        {
            isGuaJi = false;
        }
        // A dead monster (zero or less) is left untouched until the model view's refresh replaces
        // it.
        tempMonsterHp = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetGuaJiGuaiLeftHP());
        if (tempMonsterHp <= 0)
        {
            return;
        }

        // Returns true when an attack landed; tempMonsterHp and HurtValue then hold the remaining
        // HP and the damage dealt.
        if (curJXDGDataLoginManager.AutoAttackGuaJiOnece(out tempMonsterHp, out HurtValue))
        {
            _curPlayerManager.SwichAttackState(JXDGDaoGuangType.Normal);
            RefrshMonsterBlood();
            _JXDGHurtTextManager.ShowShangHaiText(JXDGAttackType.Normal, HurtValue);
            if (tempMonsterHp <= 0)
            {
                KillMosnterCount++;
                _curMonsterModelVM.SwichBossDieState();

                //播放特效
                gobjCoinGetTeXiao.SetActive(false);
                // Switching the effect off before turning it on re-enables it even when it is
                // still active from the previous kill.
                gobjCoinGetTeXiao.SetActive(true);
                StartCoroutine("LoopPlayGetCoinYinXiao");
            }
            else
            {
                _curMonsterModelVM.SwichBossHurtState();
            }
        }
    }

    private void SuccessLvUpPlayPartical(ShuXingType curType)
    {
        _curPlayerManager.ShowShengJiPartcal(curType);
        _XiaoLVTipsVM.AutoRefreshData();
        this._RefreshHuoBiView?.Invoke();
    }
    /// <summary>
    /// A new monster is requested only when the current HP is zero or less, then the blood bar is
    /// rebuilt and its value refreshed.
    /// </summary>
    private void RefrehsNewMonster()
    {
        if (FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetGuaJiGuaiLeftHP()) <= 0)
        {
            curJXDGDataLoginManager.RefreshNewGuai();
        }
        RefreshNewBossBloodUI();
        RefrshMonsterBlood();
    }
    private void RefrshMonsterBlood()
    {
        _monsterBloodVM.AutoRefreshData();
    }
    private void RefreshNewBossBloodUI()
    {
        _monsterBloodVM.RefreshNewMonsterBloodUI();
    }

    /// <summary>
    /// The same guide callback is kept for this page's own buttons and passed on to
    /// _CheckShuXingVM, curGuaJiMianBanUIManager and _RestConfrimWinVM.
    /// </summary>
    public void SetGuideBtnCallback(Action<JXDGGuideManager.GuideStepType> OnClickGuideBtn)
    {
        this._OnClickGuideBtn = OnClickGuideBtn;
        this._CheckShuXingVM.SetClickCloseGuideCallBack(OnClickGuideBtn);
        this.curGuaJiMianBanUIManager.SetClickGuideQuanQuanCallback(OnClickGuideBtn);
        this._RestConfrimWinVM.SetClickFanHuiGuideDo(OnClickGuideBtn);
    }

    private void ShowGuaJiShouYiWindow()
    {
        if (FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurGuaJiCount()) <= 0 && curJXDGDataLoginManager.isCompleteGuide()==true)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JXDG_NoCanGetLiXianSY"));
        }
        else
        {
            this._OnClickGuideBtn?.Invoke(JXDGGuideManager.GuideStepType.GuaJiShouYiGuide);
            _guaJiLeiJiWindowsVM.ShowView();
        }
    }
    /// <summary>
    /// The stored values are cleared in the data manager and the chest view before the currency and
    /// upgrade UI are redrawn, so the redraw shows the cleared state.
    /// </summary>
    private void ClickLeiJiWindowGetReward()
    {
        this._OnClickGuideBtn?.Invoke(JXDGGuideManager.GuideStepType.ShuXingIntroGuide);
        curJXDGDataLoginManager.ClearGuaJiShouYiJiaSJbi();
        _LiXianShouYiChestModelVM.ClearCoinMode();
        _RefreshHuoBiView?.Invoke();
        curJXDGDataLoginManager.ClearGuaJiJiangliLeijiTimes();
        RefreshAllShuXingShengJiUI();
    }

    private void ClickCheckBossShuXingBth()
    {
        this._OnClickGuideBtn?.Invoke(JXDGGuideManager.GuideStepType.BossShuXingBtnGuide);
        _CheckShuXingVM.ShowView();
    }

    private void ClickWanFaTipsButton()
    {
        OnClickTipsBtn?.Invoke();
    }


    #region reset
    private void IniteRestWindow(Action clickRestDo, Action clickFanHuiDo)
    {
        _RestConfrimWinVM.SetCallBack(clickRestDo, clickFanHuiDo);
    }
    /// <summary>
    /// After a reset is confirmed, the upgrade rows, the _XiaoLVTipsVM data and the currency view
    /// are redrawn.
    /// </summary>
    private void OnReStShuXingCOnfirmBtnDo()
    {
        RefreshAllShuXingShengJiUI();

        this._XiaoLVTipsVM.AutoRefreshData();
        this._RefreshHuoBiView?.Invoke();
    }

    public void RefreshAllShuXingShengJiUI()
    {
        curGuaJiMianBanUIManager.RefreshShuXingShengjiUI();
    }
    private void ShowRestWindow()
    {
        this._OnClickGuideBtn?.Invoke(JXDGGuideManager.GuideStepType.ResetShuXingBtnGuide);
        _RestConfrimWinVM.ShowView();
    }

    #endregion


    #region GuideControl

    public void ShowShuXingGuideQuanQuan(ShuXingType shuXingType, bool show)
    {
        curGuaJiMianBanUIManager.ShowShuXingGuideQuanQuan(shuXingType, show);
    }

    public void ShowGuaJiBaoXiangBtnGuide(bool show)
    {
        _LiXianShouYiChestModelVM.ShowGobjGuideQuanQuan(show);
    }
    public void ShowLingQuGuaJiShouYiBtnGuide(bool show)
    {
        _guaJiLeiJiWindowsVM.ShowGobjGuideQuanQuan(show);
    }
    public void ShowBossShuXingBtnGuideQuanQuan(bool show)
    {
        this.curGuaJiMianBanUIManager.ShowBossShuXingBtnGuideQuanQuan(show);
    }
    public void ShowResetShuXingBtnGuideQuanQuan(bool show)
    {
        this.curGuaJiMianBanUIManager.ShowResetShuXingBtnGuideQuanQuan(show);
    }
    public void ShowTiaoZhanBossBtnGuideQuanQuan(bool show)
    {
        this.curGuaJiMianBanUIManager.ShowTiaoZhanBossBtnGuideQuanQuan(show);
    }

    public void ShowKillBossReturnBtnGuideQuanQuan(bool show)
    {
        this._CheckShuXingVM.ShowCloseGuide(show);
    }

    public void ShowResetShuXingWindowReturnGuideQuanQuan(bool show)
    {
        _RestConfrimWinVM.ShowGobjGuideQuanQuan(show);
    }

    /// <summary>
    /// Opens the window automatically only after the guide is complete and GetShouYiBaiFenBi is at
    /// least 0.8: a value of 0.8 or 0.95 opens it, and 0.79 does not.
    /// </summary>
    private void CheckGuaJiLeiJiChuangKouShow()
    {
        if (this.curJXDGDataLoginManager.isCompleteGuide())
        {
            if (this.curJXDGDataLoginManager.GetShouYiBaiFenBi() >= 0.8f)
            {
                this._guaJiLeiJiWindowsVM.ShowView();
            }
        }
    }

    #endregion

    #region LoopPlayDao Yin Xiao

    /// <summary>
    /// Plays one sound per child of gobjCoinGetTeXiao, 0.1 seconds apart, stopping the previous
    /// play each time: five children give five plays over about half a second.
    /// </summary>
    private IEnumerator LoopPlayGetCoinYinXiao()
    {
        for (int i = 0; i < gobjCoinGetTeXiao.transform.childCount; i++)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio("SFX_pick_up_coin");
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_pick_up_coin",0.6f,false);//戴金币掉落声音
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }


    /// <summary>
    /// Stopping coroutines here ends the sound loop whenever the page is hidden, as well as on
    /// destroy.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }
    #endregion
}
