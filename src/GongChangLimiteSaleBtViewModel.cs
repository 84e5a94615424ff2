/*
 * View model for a limited-sale button. It forwards countdown setup, pausing and time extensions
 * to its required view, and holds one click action that runs when the sale window is opened.
 * Registering a new action replaces the previous one.
 */
using System;
using BrireRel;
using UnityEngine;

/// <summary>
/// 工厂版本哦你活动销售按钮
/// </summary>
[RequireComponent(typeof(GongChangLimiteSaleBtView))]
public class GongChangLimiteSaleBtViewModel : ViewModeBase<GongChangLimiteSaleBtView>
{
    private GongChangHDDataService CurGongChangData
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();
        }
    }
    Action ClickBthDo = null;
    public void SetClickBthDo(Action clickBthDo)
    {
        ClickBthDo = clickBthDo;
    }

    public void SetDaoJiShi(DateTime endTime, Action onTimeOut)
    {
        mUIView.SetLimitSaleButtonDaoJiShi(endTime, onTimeOut);
    }

    protected void OpenSaleWindows()
    {
        // Does nothing when no action has been registered.
        ClickBthDo?.Invoke();
    }
    public void PauseDaoJiShi(bool pause)
    {
        mUIView.PauseDaoJiShi(pause);
    }

    public void AddEndTime(long haoMiao)
    {
        mUIView.AddEndTime(haoMiao);
    }
}
