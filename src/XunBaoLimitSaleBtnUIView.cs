/*
 * Starts the limit-sale button's DaoJishiTool when it is assigned: it enables the component,
 * passes the end time and callback, then activates its object.
 */
using System;
using UnityEngine;

public class XunBaoLimitSaleBtnUIView : BrireRel.ViewBase
{
    [SerializeField]
    private DaoJishiTool LimitSaleButtonDaoJiShi;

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
