/*
 * Holds the sale banner's three purchase buttons and its countdown, and exposes setters that
 * forward price text and original-price visibility to them. SetBuyStatus picks which single button
 * is shown, and SetDaoJiShi starts the countdown when one is assigned.
 */
using System;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class HolidaySaleBannerUIViewBase : ViewBase
{
    [SerializeField]
    private DaoJishiTool DaoJishi;

    [SerializeField]
    private BuyButtonUIView ZhiGouBuyBtn;

    [SerializeField]
    private BuyButtonUIView DianQuanBuyBtn;

    [SerializeField]
    private BuyButtonUIView DouZuanBuyBtn;

    public void SetLabZhiGouPrice(string price)
    {
        ZhiGouBuyBtn.SetLabPrice(price);
    }

    public void SetLabDianQuanPrice(string price)
    {
        DianQuanBuyBtn.SetLabPrice(price);
    }

    public void SetLabYuanJiaZhiGouPrice(string price)
    {
        ZhiGouBuyBtn.SetLabYuanJia(price);
    }

    public void SetLabYuanJiaDianQuanPrice(string price)
    {
        DianQuanBuyBtn.SetLabYuanJia(price);
    }

    public void ShowGobjZhiGouYuanJia(bool show)
    {
        ZhiGouBuyBtn.ShowGobjYuanJia(show);
    }

    public void ShowGobjDianQuanYuanJia(bool show)
    {
        DianQuanBuyBtn.ShowGobjYuanJia(show);
    }

    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn?.SetLabPrice(price);
    }

    public void SetLabYuanJiaDouZuanPrice(string price)
    {
        DouZuanBuyBtn?.SetLabYuanJia(price);
    }

    public void ShowGobjDouZuanYuanJia(bool show)
    {
        DouZuanBuyBtn?.ShowGobjYuanJia(show);
    }

    public void SetBuyStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        // Exactly one button ends up active: DianQuan whenever it is allowed, otherwise DouZuan if
        // allowed, otherwise ZhiGou. E.g. (false, true) shows only DouZuan, and (true, true) shows
        // only DianQuan.
        if (canUseDianQuan)
        {
            UIViewEx.SetActiveEx(DianQuanBuyBtn, true);
            UIViewEx.SetActiveEx(ZhiGouBuyBtn, false);
            UIViewEx.SetActiveEx(DouZuanBuyBtn, false);
        }
        else
        {
            UIViewEx.SetActiveEx(DianQuanBuyBtn, false);
            UIViewEx.SetActiveEx(ZhiGouBuyBtn, !canUseDouZuan);
            UIViewEx.SetActiveEx(DouZuanBuyBtn, canUseDouZuan);
        }
    }
    
    /// <summary>
    /// Without an assigned countdown nothing happens and onTimeOut is never scheduled.
    /// </summary>
    public void SetDaoJiShi(System.DateTime endTime, System.Action onTimeOut)
    {
        if (DaoJishi != null)
        {
            DaoJishi.enabled = true;
            DaoJishi.StartRefreshDaoJiShi(endTime, onTimeOut);
            DaoJishi.gameObject.SetActive(true);
        }
    }
}
