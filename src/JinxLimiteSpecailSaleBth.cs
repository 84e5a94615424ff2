/*
 * Button for a single sale entry that keeps the sale ID, a click handler, an optional countdown
 * and a purchase-success callback. On click it passes its ID and its own success handler to the
 * click handler. When the purchase succeeds it hides itself and runs the stored callback.
 */
using System;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class JinxLimiteSpecailSaleBth : MonoBehaviour
{


    [SerializeField]
    private DaoJishiTool mDaojishiTool;

    private Action<string, Action> ClickFunc;
    private Action BuySuccessCallBack;
    private string SaleID; //每日礼包ID

    /// <param name="_SaleID">礼包ID</param>
    /// <param name="_ClickFun">点击回调</param>
    /// <param name="ticks">结束时间</param>
    /// <param name="_BuySuccessCallBack">购买成功回调</param>
    /// <param name="_TimeOutCallBack">倒计时结束回调</param>
    public void IniteSpecailSaleBth(string _SaleID, Action<string, Action> _ClickFun, long ticks, Action _BuySuccessCallBack = null,
        Action _TimeOutCallBack = null)
    {
        SaleID = _SaleID;
        ClickFunc = _ClickFun;
        SetDaojishi(ticks, _TimeOutCallBack);
        BuySuccessCallBack = _BuySuccessCallBack;
    }

    private void SetDaojishi(long ticks,Action _TimeOutCallBack = null)
    {
        // A ticks value of 0 means no countdown: the tool is not started and its object is hidden.
        // Any other value is read as DateTime ticks and counted down to.
        if (ticks != 0)
        {
            DateTime dt = new DateTime(ticks);
            mDaojishiTool.enabled = true;
            mDaojishiTool.StartRefreshDaoJiShi(dt, _TimeOutCallBack);
        }
        mDaojishiTool.gameObject.SetActive(ticks != 0);
    }

    private void ClickShowBanner()
    {
        if (ClickFunc!= null)
        {
            // The click handler receives DoBuySuccessCallBack, so it decides when the purchase
            // counts as successful.
            ClickFunc(SaleID, DoBuySuccessCallBack);
        }
    }

    private void DoBuySuccessCallBack()
    {
        // Hides this button before running the callback.
        this.gameObject.SetActive(false);
        if (BuySuccessCallBack != null)
        {
            BuySuccessCallBack();
            // The callback is cleared after running, so a repeated success runs it only once.
            BuySuccessCallBack = null;
        }
    }
}
