/*
 * Puts the four building level-up item views (battle, production, power and pool) behind one
 * component. Callers use it to set callbacks, show the items, refresh or query red points and
 * toggle guide highlights without reaching each view. It holds no state beyond the four serialized
 * references, which must be assigned in the inspector.
 */
using UnityEngine;
using System;
using PreviewLabs;
using BrireRel;


public class GongChangJianZhuManager : MonoBehaviour
{
    [SerializeField]private GongChangBattleJianZhuLVUpItemViewModel _battleJianZhuVM;
    [SerializeField]private GongChangShengChanJianZhuLVUpItemViewModel shengChanJianZhuVm;
    [SerializeField]private GongChangDianLiangJianZhuLVUpItemViewModel dianLiangJianZhuVm;
    [SerializeField]private GongChangRongQiJianZhuLVUpItemViewModel poolJianZhuVm;
    /// <summary>
    /// All four items get the same three callbacks. The view method takes the success action before
    /// the skip action, the reverse of this method's parameter order.
    /// </summary>
    public void InietJianZhuHuoBiBuZhuCB(Action NoHuoBiCallBack, Action<JianZhuType> OnClickSkipTimesDo,Action ClickLevelUpSuceesDO)
    {
        _battleJianZhuVM.SetClickLevelUpCallBack(NoHuoBiCallBack, ClickLevelUpSuceesDO, OnClickSkipTimesDo);
        // Only the battle item also counts a successful free YuanShi claim as a level-up success.
        _battleJianZhuVM.SetOnGetFreeYuanShiSuccess(ClickLevelUpSuceesDO);
        shengChanJianZhuVm.SetClickLevelUpCallBack(NoHuoBiCallBack,ClickLevelUpSuceesDO,OnClickSkipTimesDo);
        dianLiangJianZhuVm.SetClickLevelUpCallBack(NoHuoBiCallBack,ClickLevelUpSuceesDO,OnClickSkipTimesDo);
        poolJianZhuVm.SetClickLevelUpCallBack(NoHuoBiCallBack, ClickLevelUpSuceesDO, OnClickSkipTimesDo);
    }

    public void ShowGongChangJianZhu()
    {
        _battleJianZhuVM.ShowView(true);
        shengChanJianZhuVm.ShowView(true);
        dianLiangJianZhuVm.ShowView(true);
        poolJianZhuVm.ShowView(true);
    }
    
    /// <summary>
    /// Level-up success hooks exist here for three items; the battle item has none.
    /// </summary>
    public void SetShengChanJianZhuLevelUpCB(Action LevelUpCallBack)
    {
        shengChanJianZhuVm.SetLevelUpSuccessDo(LevelUpCallBack);
    }
    
    public void SetDianLiangJianZhuLevelUpCB(Action LevelUpCallBack)
    {
        dianLiangJianZhuVm.SetLevelUpSuccessDo(LevelUpCallBack);
    }

    public void SetPoolJianZhuLevelUpCB(Action LevelUpCallBack)
    {
        poolJianZhuVm.SetLevelUpSuccessDo(LevelUpCallBack);
    }

    public void SetBattleJZOnClickSJGuide(Action callBack)
    {
        _battleJianZhuVM.SetOnClickSJGuide(callBack);
    }
    
    public void SetOnClickSJJSButtonGuide(Action callBack)
    {
        _battleJianZhuVM.SetOnClickSJJSButtonGuide(callBack);
    }
    
    public void SetOnCompleteSJJSGuide(Action callBack)
    {
        _battleJianZhuVM.SetOnCompleteSJJSGuide(callBack);
    }
    
    public void SetOnClickCompleteSJJSGuide(Action callBack)
    {
        _battleJianZhuVM.SetOnClickCompleteSJJSGuide(callBack);
    }

    public void RefreshSJButtonRedPoint()
    {
        _battleJianZhuVM.RefreshSJButtonRedPoint();
        shengChanJianZhuVm.RefreshSJButtonRedPoint();
        dianLiangJianZhuVm.RefreshSJButtonRedPoint();
        poolJianZhuVm.RefreshSJButtonRedPoint();
    }

    /// <summary>
    /// Checked in order battle, production, power, pool, and checking stops at the first true
    /// result.
    /// </summary>
    public bool HaveRedPoint()
    {
        return _battleJianZhuVM.GetHaveRedPoint() || shengChanJianZhuVm.GetHaveRedPoint() ||
               dianLiangJianZhuVm.GetHaveRedPoint() || poolJianZhuVm.GetHaveRedPoint();
    }

    /// <summary>
    /// Guide mapping: DianLiang uses the power item, ChanNeng the production item, RongLiang the
    /// pool item and MeiRiShangXian the battle item.
    /// </summary>
    public void ShowDianLiangKeJiGuide(bool show)
    {
        dianLiangJianZhuVm.ShowGuideBtn(show);
    }

    public void ShowChanNengKeJiGuide(bool show)
    {
        shengChanJianZhuVm.ShowGuideBtn(show);
    }

    public void ShowRongLiangKeJiGuide(bool show)
    {
        poolJianZhuVm.ShowGuideBtn(show);
    }

    public void ShowMeiRiShangXianGuide(bool show)
    {
        _battleJianZhuVM.ShowGuideBtn(show);
    }

    /// <summary>
    /// These three battle guides use their own methods on the battle item, not ShowGuideBtn.
    /// </summary>
    public void ShowMeiRiShangXianSJGuide(bool show)
    {
        _battleJianZhuVM.ShowMeiRiShangXianSJGuide(show);
    }
    
    public void ShowMeiRiShangXianSJJSGuide(bool show)
    {
        _battleJianZhuVM.ShowMeiRiShangXianSJJSGuide(show);
    }
    
    public void ShowMeiRiShangXianSJJSCompleteGuide(bool show)
    {
        _battleJianZhuVM.ShowMeiRiShangXianSJJSCompleteGuide(show);
    }
}
