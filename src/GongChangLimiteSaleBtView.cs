/*
 * Wraps the countdown tool on a limited-sale button. SetLimitSaleButtonDaoJiShi starts it with an
 * end time and a timeout callback and shows it. PauseDaoJiShi and AddEndTime pause it or push its
 * end time further out.
 */
using BrireRel;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GongChangLimiteSaleBtView : ViewBase
{
    [SerializeField]
    private DaoJishiTool LimitSaleButtonDaoJiShi;

    public void SetLimitSaleButtonDaoJiShi(DateTime endTime, Action onTimeOut)
    {
        // Unity's overloaded bool test skips this when the tool is unassigned or destroyed.
        if (LimitSaleButtonDaoJiShi)
        {
            // The component is enabled before the countdown starts, so a tool that was disabled
            // runs again.
            LimitSaleButtonDaoJiShi.enabled = true;
            LimitSaleButtonDaoJiShi.StartRefreshDaoJiShi(endTime, onTimeOut);
            LimitSaleButtonDaoJiShi.gameObject.SetActive(true);
        }
    }

    public void PauseDaoJiShi(bool pause)
    {
        LimitSaleButtonDaoJiShi.Pause(pause);
    }

    public void AddEndTime(long haoMiao)
    {
        LimitSaleButtonDaoJiShi.AddEndTime(haoMiao);
    }
}
