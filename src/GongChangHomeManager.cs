/*
 * Runs the factory home page, which owns a building manager and a production manager, wires
 * callbacks between them and the caller, and shows or hides the page. IniteHomeManager should run
 * before the page is used so both managers hold their callbacks. It also routes the building
 * items' level-up success events into the production manager. Each frame the combined red-point
 * state of both managers goes to the caller, and while the page is shown an ad-wing handler is
 * registered for the data service's timeout. Most other public methods pass guide and highlight
 * requests to one of the two managers.
 */
using System;
using UnityEngine;
using BrireRel;

public class GongChangHomeManager : MonoBehaviour
{
    private GongChangHDDataService CurGongChangData => JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();
    [SerializeField] private GongChangJianZhuManager _curJianZhuManager;
    [SerializeField] private GongChangShengChanManager _curShengChanManager;
    [SerializeField] private GameObject _tranHomePage;
    [SerializeField] private UIWidget adWingParent;
    private Action mShowTipsPage;
    private Action<bool> mShuaXinCuXiaoYeQianHongDian;


    /// <summary>
    /// Both managers are activated as soon as this component wakes, before any init or show call
    /// reaches them.
    /// </summary>
    public void Awake() {
        _curShengChanManager.gameObject.SetActiveEx(true);
        _curJianZhuManager.gameObject.SetActiveEx(true);
    }



    private void Update()
    {
        // Runs every frame once the callback is set. It is true if either manager reports a red
        // point, and the production manager is not asked when the building manager already returns
        // true.
        mShuaXinCuXiaoYeQianHongDian?.Invoke(_curJianZhuManager.HaveRedPoint() ||
                                             _curShengChanManager.HaveRedPoint());
    }

    public void IniteHomeManager(Action NoHuoBiCallBack, Action showTipsPage,
            Action<JianZhuType> ShowLvUpWindows,
            Action<bool> ShenXianStateCallBack, Action RefreshTitle,
            Action ShowDianLiangLiMaMaxWindows,Action<bool> shuaXinCuXiaoYeQianHongDian,
            Action<string> ShowSimplePopupWindow,Action<bool> onChangeTenState)
    {
        // Building wiring comes first and hands the production manager's level-up handlers to the
        // building items. NoHuoBiCallBack and RefreshTitle arrive there as NoAdCallBack and
        // RefreshCoin.
        IniteJianZhuManager(NoHuoBiCallBack, ShowLvUpWindows, RefreshTitle);
        _curShengChanManager.IniteShengChanManager(ShenXianStateCallBack, onChangeTenState);
        _curShengChanManager.SetDianLiangSkipBthAciton(ShowDianLiangLiMaMaxWindows);
        _curShengChanManager.SetShowSimplePopupWindow(ShowSimplePopupWindow);
        mShowTipsPage = showTipsPage;
        // Stored here, and read only by Update.
        this.mShuaXinCuXiaoYeQianHongDian = shuaXinCuXiaoYeQianHongDian;
    }

    public void SetDaoJiShiIsPause(bool PisPause)
    {
        _curShengChanManager.SetDaoJiShiIsPause(PisPause);
    }

    public void ShowHome()
    {
        _tranHomePage.SetActive(true);
        _curJianZhuManager.ShowGongChangJianZhu();
        _curShengChanManager.ShowShengChan();
        // This registration is removed by HideHome or OnCloseEvent; keep those calls paired with
        // ShowHome.
        CurGongChangData.RegisterOnTimeOutCallback(ShowHuoDongADWing);
    }


    public void HideHome()
    {
        _tranHomePage.SetActive(false);
        // Pending SunnyPlayerPrefs writes are flushed whenever the page is hidden.
        PreviewLabs.SunnyPlayerPrefs.Flush();
        CurGongChangData.UnregisterOnTimeOutCallback(ShowHuoDongADWing);
    }
    
    /// <summary>
    /// Removes the timeout handler without hiding the page.
    /// </summary>
    public void OnCloseEvent()
    {
        CurGongChangData.UnregisterOnTimeOutCallback(ShowHuoDongADWing);
    }
    
    private void IniteJianZhuManager(Action NoAdCallBack, Action<JianZhuType> ShowLvUpWindows, Action RefreshCoin)
    {
        _curJianZhuManager.InietJianZhuHuoBiBuZhuCB(NoAdCallBack,ShowLvUpWindows,RefreshCoin);
        // Level-up success on the production, power and pool items calls the matching
        // production-manager method; the battle item gets no such hook here.
        _curJianZhuManager.SetShengChanJianZhuLevelUpCB(_curShengChanManager.JianZhuLevelUp_ChanNengDo);
        _curJianZhuManager.SetDianLiangJianZhuLevelUpCB(_curShengChanManager.JianZhuLevelUp_DianChangDo);
        _curJianZhuManager.SetPoolJianZhuLevelUpCB(_curShengChanManager.JianZhuLevelUp_PoolDo);
    }

    private void ShowTipsPage()
    {
        mShowTipsPage?.Invoke();
    }
    
    /// <summary>
    /// Stores the production click guide callback in the production manager.
    /// </summary>
    public void SetOnClickShengChanGuide(Action callBack)
    {
        _curShengChanManager.SetOnClickShengChanGuide(callBack);
    }
    
    //新手战斗引导，战斗建筑点击升级
    public void SetBattleJZOnClickSJGuide(Action callBack)
    {
        _curJianZhuManager.SetBattleJZOnClickSJGuide(callBack);
    }
    
    /// <summary>
    /// The int argument is passed through untouched to the production manager.
    /// </summary>
    public void SetOnClickShouJiLvShuiCallBack(Action<int> callBack)
    {
        _curShengChanManager.SetOnClickShouJiLvShuiCallBack(callBack);
    }
    
    //建筑升速引导，建筑的升级按钮高亮
    public void SetBattleJZOnClickSJJSButtonGuide(Action callBack)
    {
        _curJianZhuManager.SetOnClickSJJSButtonGuide(callBack);
    }
    
    //建筑升速引导，建筑的升速完毕按钮
    public void SetBattleJZOnCompleteSJJSGuide(Action callBack)
    {
        _curJianZhuManager.SetOnCompleteSJJSGuide(callBack);
    }
    
    //建筑升速引导，点击建筑的升速完毕按钮
    public void SetOnClickCompleteSJJSGuide(Action callBack)
    {
        _curJianZhuManager.SetOnClickCompleteSJJSGuide(callBack);
    }
    
    //升级完成之后刷新升级按钮红点
    public void RefreshSJButtonRedPoint()
    {
        _curJianZhuManager.RefreshSJButtonRedPoint();
    }
    
    //生产引导，高亮生产处按钮
    public void ShowShengChanBtnGuide(bool show)
    {
        _curShengChanManager.ShowShengChanBtnGuide(show);
    }
    
    //升级引导，高亮电厂科技按钮
    public void ShowDianLiangKeJiGuide(bool show)
    {
        _curJianZhuManager.ShowDianLiangKeJiGuide(show);
    }
    
    //升级引导，高亮产能科技按钮
    public void ShowChanNengKeJiGuide(bool show)
    {
        _curJianZhuManager.ShowChanNengKeJiGuide(show);
    }
    
    //升级引导，高亮容量科技按钮
    public void ShowRongLiangKeJiGuide(bool show)
    {
        _curJianZhuManager.ShowRongLiangKeJiGuide(show);
    }
    
    /// <summary>
    /// Turns the battle item's guide button on or off.
    /// </summary>
    public void ShowMeiRiShangXianGuide(bool show)
    {
        _curJianZhuManager.ShowMeiRiShangXianGuide(show);
    }
    
    //新手战斗引导，高亮战斗建筑升级按钮
    public void ShowMeiRiShangXianSJGuide(bool show)
    {
        _curJianZhuManager.ShowMeiRiShangXianSJGuide(show);
    }
    
    //新手战斗引导，高亮战斗建筑升速按钮
    public void ShowMeiRiShangXianSJJSGuide(bool show)
    {
        _curJianZhuManager.ShowMeiRiShangXianSJJSGuide(show);
    }
    
    //新手战斗引导，高亮战斗建筑升完速按钮
    public void ShowMeiRiShangXianSJJSCompleteGuide(bool show)
    {
        _curJianZhuManager.ShowMeiRiShangXianSJJSCompleteGuide(show);
    }

    /// <summary>
    /// The data service calls this on timeout with a close action, which is passed on together with
    /// the ad-wing parent and the current data.
    /// </summary>
    private void ShowHuoDongADWing(Action OnCloseADWing)
    {
        HuoDongAdWingUIViewModel.ShowHuoDongADWing(adWingParent,CurGongChangData,OnCloseADWing);
    }
}
