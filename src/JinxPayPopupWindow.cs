/*
 * Payment-method popup that shows a price and reports either the chosen way or a cancellation
 * through one-shot callbacks. DoShow hides the WeChat, Alipay and contact buttons and shows the
 * other two options. Choosing a way passes 0 or 1 to the pay callback, clears it and hides the
 * popup. Closing passes a localized cancellation text to the close callback, clears it and hides
 * the popup.
 */
using System;
using UnityEngine;
using BrireRel;
using YooAsset;

public class JinxPayPopupWindow : ViewBase
{
    [SerializeField]
    UILabel labPrice;
    [SerializeField]
    GameObject wechat;
    [SerializeField]
    GameObject alipay;
    [SerializeField]
    GameObject xsolla;
    [SerializeField]
    GameObject googleAppStore;
    [SerializeField]
    GameObject ContackUsBtn;

    Action<int> mOnClickPayWay = null; //0 微信 1 支付宝
    Action<string> mOnCloseWindow = null;

    public override void DoShow()
    {
        base.DoShow();
        wechat.SetActive(false);
        alipay.SetActive(false);
        
        xsolla.SetActive(true);
        googleAppStore.SetActive(true);
        ContackUsBtn.SetActive(false);
    }

    public void SetPrice(string price)
    {
        UIViewEx.SetTextEx(labPrice, price);
    }

    public void SetClickPayWayCallBack(Action<int> OnClickPayWay)
    {
        mOnClickPayWay = OnClickPayWay;
    }

    public void SetOnCloseWindow(Action<string> OnCloseWindow)
    {
        mOnCloseWindow = OnCloseWindow;
    }

    private void ClickWeChatPay()
    {
        ClickWayButton(0);
    }

    private void ClickAliPay()
    {
        ClickWayButton(1);
    }

    /// <summary>
    /// The callback is cleared after it is called, so a second click before hiding does nothing.
    /// </summary>
    private void ClickWayButton(int way)
    {
        if (mOnClickPayWay != null)
        {
            mOnClickPayWay(way);
            mOnClickPayWay = null;
        }

        DoHide();
    }

    /// <summary>
    /// Any hide drops the pay callback, so one must be set again before each show.
    /// </summary>
    public override void DoHide()
    {
        base.DoHide();
        if (mOnClickPayWay != null)
        {
            mOnClickPayWay = null;
        }
    }

    /// <summary>
    /// The close callback is cleared only here, not in DoHide, so it survives a hide that follows a
    /// pay choice.
    /// </summary>
    private void CloseWindow()
    {
        if(mOnCloseWindow!=null)
        {
            mOnCloseWindow(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UserCancelsPament"));
            mOnCloseWindow = null;
        }
        DoHide();
    }

    private void ClickContackUs()
    {
        
    }
}
