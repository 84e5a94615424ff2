/*
 * Coordinates the WuSuoPu home page. InitHomeManager hides tips and backgrounds, stores the
 * page-level callbacks and initialises each child manager. StartGuaJi subscribes to state changes,
 * which switch the active map manager, the background and the fever button layout. Collecting asks
 * the data manager to exchange items, then shows a tip, opens the buy-XinNeng window, or plays an
 * effect whose end credits the gained count. Offline reward, coin effects and guide steps are
 * routed from here to the warehouse, the effects and the guide objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class WuSuoPuHomeManager : MonoBehaviour {
    [SerializeField]
    private WuSuoPuNormalDiTuManager NormalDiTuManager;
    [SerializeField]
    private WuSuoPuFeverDiTuManager FeverDiTuManager;
    [SerializeField]
    private WuSuoPuTenDiTuManager TenDiTuManager;
    [SerializeField]
    private WuSuoPuCangKuViewModel CangKuVM;
    [SerializeField]
    private WuSuoPuXinNengViewModel XinNengVM;
    [SerializeField]
    private WSPJiNengManager JiNengManager;
    [SerializeField]
    private WuSuoPuRoleManager roleManager;
    [SerializeField]
    private Transform shouJiEffectParent;
    [SerializeField]
    private WuSuoPuLiXianShouYiManager guaJiShouYiWindow;
    [SerializeField]
    private WuSuoPuGetCoinEffectUIViewModel getCoinEffect;
    [SerializeField]
    private WuSuoPuFeverBtnManager feverBtnManager;
    [SerializeField]
    private GameObject gobjNotXinPianTips;
    [SerializeField]
    private GameObject gobjNotXinNengTips;
    [SerializeField]
    private GameObject gobjTipsBtnGuide;
    [SerializeField]
    private GameObject gobjShouJiBtnGuide;
    [SerializeField]
    private GameObject gobjNormalBg;
    [SerializeField]
    private GameObject gobjFeverBg;
    [SerializeField]
    private UIWidget adWingParent;

    private WuSuoPuDataManager dataManager {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
        }
    }

    private Action mOnClickTipsBtn;
    private Action mOnAutoPopupLiXianWindow;
    private Action mShowBuyXinNengWindow;
    private Action mOnClickStartFever;

    public void InitHomeManager(Action onClickTipsBtn, Action showBuyRoleWindow,
        Action onAutoPopupLiXianWindow, Action showBuyXinNengWindow, Action onHuoBiBuZu, 
        Action<Action> _clickUpHuoBiBuZu, Action onClickStartFever) {
        // Both backgrounds stay hidden until the first state change selects one.
        guaJiShouYiWindow.gameObject.SetActive(false);
        gobjNotXinPianTips.gameObject.SetActive(false);
        gobjNotXinNengTips.gameObject.SetActive(false);
        gobjTipsBtnGuide.SetActive(false);
        gobjShouJiBtnGuide.SetActive(false);
        gobjNormalBg.SetActive(false);
        gobjFeverBg.SetActive(false);
        mOnClickTipsBtn = onClickTipsBtn;
        mOnAutoPopupLiXianWindow = onAutoPopupLiXianWindow;
        mShowBuyXinNengWindow = showBuyXinNengWindow;
        mOnClickStartFever = onClickStartFever;
        InitAllManager(showBuyRoleWindow, onHuoBiBuZu, _clickUpHuoBiBuZu);
    }

    private bool mIsInGuide;
    public void SetIsInGuide(bool isInGuide) {
        mIsInGuide = isInGuide;
    }

    public void StartGuaJi() {
        dataManager.RegisterGuaJiStateTypeEvent(OnChangeWuSuoPuGuaJiState, -1, true);
    }

    private void InitAllManager(Action showBuyRoleWindow, Action onHuoBiBuZu, Action<Action> _clickUpHuoBiBuZu) {
        InitCangKu();
        InitXinNeng();
        InitDiTuManager();
        InitJiNengManager(showBuyRoleWindow, onHuoBiBuZu, _clickUpHuoBiBuZu);
        InitLiXianShouYiWindow();
        InitRoleManager();
        InitGetCoinEffect();
        InitFeverBtnManager();
    }

    private bool mIsInHomePage;
    /// <summary>
    /// Hidden by moving the page to x=1000 rather than deactivating it. The time-out ad wing
    /// callback is registered only while the page is shown.
    /// </summary>
    public void ShowPage(bool show) {
        mIsInHomePage = show;
        if (show) {
            UIViewEx.SetLocalVector3_X(transform, 0);
            dataManager.RegisterOnTimeOutCallback(ShowHuoDongADWing);
        } else {
            UIViewEx.SetLocalVector3_X(transform, 1000);
            dataManager.UnregisterOnTimeOutCallback(ShowHuoDongADWing);
        }
    }

    public void OnCloseEvent() {
        dataManager.UnregisterGuaJiStateTypeEvent(OnChangeWuSuoPuGuaJiState);
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        NormalDiTuManager.OnCloseEvent();
        FeverDiTuManager.OnCloseEvent();
        TenDiTuManager.OnCloseEvent();
        CangKuVM.OnCloseEvent();
        XinNengVM.OnCloseEvent();
        JiNengManager.OnCloseEvent();
        getCoinEffect.OnCloseEvent();
        roleManager.OnCloseEvent();
        guaJiShouYiWindow.OnCloseEvent();
        // A positive count means some collect effects have not yet reached OnFinishShouJi. In that
        // case the exchange-currency count is rechecked on close.
        if(mMaiYuEffectCount > 0) {
            dataManager.CheckRealDuiHuanBiCount();
        }
    }

    private void ShowJiNengTipsWindow() {
        mOnClickTipsBtn?.Invoke();
    }

    /// <summary>
    /// Counts collect effects in flight. It is raised in OnDuiHuanSuccess before the effect starts
    /// and lowered in OnFinishShouJi after the count is credited.
    /// </summary>
    private int mMaiYuEffectCount;
    private void OnClickShouJi() {
        // The exchange result arrives through OnDuiHuanSuccess. In guide mode, the collect-button
        // guide is also hidden and the guide advances.
        dataManager.ChangeDuiHuanBi(OnDuiHuanSuccess);
        if (mIsInGuide) {
            gobjShouJiBtnGuide.SetActive(false);
            dataManager.TrySetToNextGuide();
        }
    }

    /// <summary>
    /// costGuaJiBiCount== 0 =>背包没碎片
    /// costXinNengBiCount == 0 => 没心能
    /// </summary>
    private void OnDuiHuanSuccess(int costGuaJiBiCount, int costXinNengBiCount, int GotDuiHuanBiCount) {
        // Both tips are cleared first, then the checks run in order. Missing pieces shows its tip
        // and stops. Pieces without XinNeng open the buy window instead of playing the effect.
        gobjNotXinPianTips.SetActive(false);
        gobjNotXinNengTips.SetActive(false);
        if(costGuaJiBiCount <= 0) {
            gobjNotXinPianTips.SetActive(true);
            return;
        }

        if (costXinNengBiCount <= 0) {
            mShowBuyXinNengWindow?.Invoke();
            return;
        }

        //直接在这里累加卖鱼数据
        mMaiYuEffectCount++;
        WuSuoPuShouJiEffect.ShowShouJiEffect(shouJiEffectParent, GotDuiHuanBiCount, OnFinishShouJi);
    }

    private void OnFinishShouJi(int addCount) {
        dataManager.RefreshDuiHuanBiCount(true, addCount);
        mMaiYuEffectCount--;
    }

    //DiTu
    private void InitDiTuManager() {
        FeverDiTuManager.InitDiTuManager();
        NormalDiTuManager.InitDiTuManager();
        TenDiTuManager.InitDiTuManager();
    }

    private IWuSuoPuDiTuManager curDiTuManager;
    private void OnChangeWuSuoPuGuaJiState(WuSuoPuGuaJiState guaJiState) {
        // The previous map manager is deactivated before the new one is chosen. A state matching
        // no case keeps the same manager, which is then activated again.
        curDiTuManager?.UnactiveDiTu();
        feverBtnManager.OnChangeWuSuoPuGuaJiState(guaJiState);
        switch (guaJiState) {
            case WuSuoPuGuaJiState.Finish:
                curDiTuManager = NormalDiTuManager;
                gobjNormalBg.SetActive(true);
                gobjFeverBg.SetActive(false);
                break;
            case WuSuoPuGuaJiState.GuaJi:
                curDiTuManager = NormalDiTuManager;
                gobjNormalBg.SetActive(true);
                gobjFeverBg.SetActive(false);
                break;
            case WuSuoPuGuaJiState.Fever:
                curDiTuManager = FeverDiTuManager;
                // The decoded multiple is set before ActiveDiTu runs at the end of this method.
                FeverDiTuManager.SetCurFeverMultiple(
                    FaLaoHuHang.JieFaLaoZheng(dataManager.GetFeverMultiple(false)));
                gobjNormalBg.SetActive(false);
                gobjFeverBg.SetActive(true);
                break;
            // Ten uses its own map manager but shares the fever background.
            case WuSuoPuGuaJiState.Ten:
                curDiTuManager = TenDiTuManager;
                gobjNormalBg.SetActive(false);
                gobjFeverBg.SetActive(true);
                break;
        }
        curDiTuManager?.ActiveDiTu();
    }
    public void PauseDiTu(bool pause) {
        curDiTuManager?.PauseDiTu(pause);
    }

    //CangKu
    private void InitCangKu() {
        CangKuVM.InitCangKuManager();
    }

    //XinNeng
    private void InitXinNeng() {
        XinNengVM.InitXinNengManager();
    }

    //JiNeng
    private void InitJiNengManager(Action showBuyRoleWindow, Action onHuoBiBuZu, Action<Action> _clickUpHuoBiBuZu) {
        JiNengManager.InitJiNengManager(showBuyRoleWindow, onHuoBiBuZu, _clickUpHuoBiBuZu);
    }

    /// <summary>
    /// 挂机收益窗口
    /// </summary>
    private void InitLiXianShouYiWindow() {
        guaJiShouYiWindow.InitLiXianShouYiWindow();
    }

    public void CheckLiXianShouYiWindow(Action onComfirm, Action onCloseWindow) {
        dataManager.CheckLiXianGuaJi(out var guaJiReward, out var guaJiTime);
        // A positive reward while the home page is shown outside the guide opens the window, and
        // the reward effect plays on confirm. Otherwise the effect plays at once with no window.
        // With no reward, only onComfirm runs. onCloseWindow is only handed to the window.
        if(guaJiReward > 0) {
            //挂机判定
            if(mIsInHomePage && !mIsInGuide) {
                mOnAutoPopupLiXianWindow?.Invoke();
                guaJiShouYiWindow.ShowLiXianShouYiWindow(guaJiReward, guaJiTime,
                    () => {
                        onComfirm?.Invoke();
                        ShowAddEffect(guaJiReward, false);
                    },
                    onCloseWindow);
            } else {
                onComfirm?.Invoke();
                ShowAddEffect(guaJiReward, false);
            }
        } else {
            onComfirm?.Invoke();
        }

    }

    public void CloseShouYiWindow() {
        guaJiShouYiWindow.CheckNeedCloseWindow();
    }

    /// <summary>
    /// Refreshes the stored count before the warehouse animation plays.
    /// </summary>
    private void ShowAddEffect(int curAddCount, bool isTenMode) {
        dataManager.RefreshGuaJiBiCount();
        CangKuVM.ShowAddEffect(curAddCount, isTenMode);
    }

    private void ShowMaxEffect() {
        dataManager.RefreshGuaJiBiCount();
        CangKuVM.ShowMaxEffect();
    }

    //RoleManager
    private void InitRoleManager() {
        roleManager.InitRoleManager(ShowGetCoinEffect);
    }

    //GetCoinEffect
    private void InitGetCoinEffect() {
        getCoinEffect.InitWuSuoPuGetCoinEffect(ShowAddEffect, ShowMaxEffect);
    }

    private void ShowGetCoinEffect(Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> coinState, int realAddCount, bool isTenMode) {
        getCoinEffect.ShowGetCoinEffect(coinState, realAddCount, isTenMode, mIsInHomePage);
    }

    private void InitFeverBtnManager() {
        // The fever button's ad start and finish pause and resume the current map. The ten-state
        // change goes straight to the fever map manager.
        feverBtnManager.InitFeverBtnManager(
            () => { PauseDiTu(true); },
            () => { PauseDiTu(false); },
            FeverDiTuManager.Set10State);
    }

    public void ShowFeverBtn() {
        feverBtnManager.ShowFeverBtn();
    }

    public void PauseTenDaoJiShi(bool pause) {
        feverBtnManager.PauseTenDaoJiShi(pause);
    }

    private void OnClickStartFever() {
        mOnClickStartFever?.Invoke();
    }

    //HuoDongWing
    private void ShowHuoDongADWing(Action OnCloseADWing) {
        HuoDongAdWingUIViewModel.ShowHuoDongADWing(adWingParent, dataManager, OnCloseADWing, -1);
    }

    //GuideEvent
    public void RigisterGuideEvent() {
        // Registers this class's guide handler and each child's. OnCloseEvent and
        // OnClickTipsBtnGuide both remove this class's handler.
        dataManager.RegisterOnGuideFinishEvent(OnGuideFinish);
        NormalDiTuManager.RigisterGuideEvent();
        JiNengManager.RigisterGuideEvent();
        CangKuVM.RigisterGuideEvent();
        XinNengVM.RigisterGuideEvent();
    }

    /// <summary>
    /// The intro step shows the tips-button guide and the synthesis step shows the collect-button
    /// guide. Other steps are ignored.
    /// </summary>
    private void OnGuideFinish(WuSuoPuEventGuideState guideState) {
        if(guideState == WuSuoPuEventGuideState.GuideJiNengIntro) {
            gobjTipsBtnGuide.SetActive(true);
            return;
        }
        if(guideState == WuSuoPuEventGuideState.GuideShuMiaoHeCheng) {
            gobjShouJiBtnGuide.SetActive(true);
        }
    }

    /// <summary>
    /// Unsubscribing OnGuideFinish here means later guide steps no longer reach this class unless
    /// RigisterGuideEvent runs again.
    /// </summary>
    private void OnClickTipsBtnGuide() {
        ShowJiNengTipsWindow();
        gobjTipsBtnGuide.SetActive(false);
        dataManager.UnregisterOnGuideFinishEvent(OnGuideFinish);
        dataManager.TrySetToNextGuide();
    }

}
