/*
 * Button view that starts its single countdown tool with an end time and a finish callback.
 */
using System;
using BrireRel;
using UnityEngine;

/// 限时折扣按钮
public class WuSuoPuLimitSaleBtnUIView : ViewBase
{
    [SerializeField]
    private DaoJishiTool LimitSaleButtonDaoJiShi;
    /// <summary>
    /// The Unity object bool check skips an unassigned or destroyed tool; otherwise the tool is
    /// enabled, started and its object activated, in that order.
    /// </summary>
    public void SetLimitSaleButtonDaoJiShi(DateTime endTime, Action onFinishCallback)
    {
        if (LimitSaleButtonDaoJiShi)
        {
            LimitSaleButtonDaoJiShi.enabled = true;
            LimitSaleButtonDaoJiShi.StartRefreshDaoJiShi(endTime, onFinishCallback);
            LimitSaleButtonDaoJiShi.gameObject.SetActive(true);
        }
    }
}
