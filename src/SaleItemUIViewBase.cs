/*
 * Drives a sale item's widgets: three buy buttons for different payment types, a buy-or-got
 * toggle, and an optional countdown. Callers push strings and flags into it, and it keeps no state
 * beyond its serialized references. SetBuyBtnState decides which single buy button is visible,
 * while the price setters only change labels, so hidden buttons can still receive prices.
 */
using BrireRel;
using System;
using UnityEngine;

public class SaleItemUIViewBase : ViewBase
{
    [SerializeField]
    protected BuyButtonUIView buyBtn_DianQuan;

    [SerializeField]
    private BuyButtonUIView buyBtn_ZhiGou;

    [SerializeField]
    private BuyButtonUIView DouZuanBuyBtn;

    [SerializeField]
    private GameObject gobjBuyBtn;

    [SerializeField]
    private GameObject gobjGotBtn;

    [SerializeField]
    protected DaoJishiTool DaoJishi;

    [SerializeField]
    protected GameObject gobjDaoJishi;

    /// <summary>
    /// The buy and got objects are always opposite, so passing false shows the got object and hides
    /// the buy one.
    /// </summary>
    public virtual void SetCanBuyState(bool canBuy)
    {
        gobjBuyBtn.SetActiveEx(canBuy);
        gobjGotBtn.SetActiveEx(!canBuy);
    }

    public virtual void SetDianQuanPrice(string price)
    {
        buyBtn_DianQuan.SetLabPriceEx(price);
    }

    public virtual void SetDianQuanYuanJia(string price)
    {
        buyBtn_DianQuan.SetLabYuanJiaEx(price);
    }

    public virtual void ShowGobjDianQuanYuanJia(bool show)
    {
        buyBtn_DianQuan.ShowGobjYuanJiaEx(show);
    }

    public virtual void SetZhiGouPrice(string price)
    {
        buyBtn_ZhiGou.SetLabPriceEx(price);
    }

    public virtual void SetZhiGouYuanJia(string price)
    {
        buyBtn_ZhiGou.SetLabYuanJiaEx(price);
    }

    public virtual void ShowGobjZhiGouYuanJia(bool show)
    {
        buyBtn_ZhiGou.ShowGobjYuanJiaEx(show);
    }

    /// <summary>
    /// Unlike the other two buttons, this one is updated through the setters without the Ex suffix.
    /// </summary>
    public virtual void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPrice(price);
    }

    public virtual void SetLabYuanJiaDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabYuanJia(price);
    }

    public virtual void ShowGobjDouZuanYuanJia(bool show)
    {
        DouZuanBuyBtn.ShowGobjYuanJia(show);
    }

    /// <summary>
    /// Exactly one button is shown. canUseDianQuan takes priority; otherwise canUseDouZuan chooses
    /// DouZuan over ZhiGou, so (false, false) shows ZhiGou.
    /// </summary>
    public void SetBuyBtnState(bool canUseDianQuan, bool canUseDouZuan)
    {
        if (canUseDianQuan)
        {
            buyBtn_DianQuan.SetActiveEx(true);
            buyBtn_ZhiGou.SetActiveEx(false);
            DouZuanBuyBtn.SetActiveEx(false);
        }
        else
        {
            buyBtn_DianQuan.SetActiveEx(false);
            buyBtn_ZhiGou.SetActiveEx(!canUseDouZuan);
            DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
        }
    }

    public virtual void SetDaojishiLabel(DateTime nextDate, Action onTimeout)
    {
        // A missing countdown tool is skipped without error, and gobjDaoJishi is left unchanged.
        if (DaoJishi != null)
        {
            DaoJishi.enabled = true;
            DaoJishi.StartRefreshDaoJiShi(nextDate, onTimeout);
            DaoJishi.gameObject.SetActive(true);
        }
    }

    public virtual void ShowDaoJiShi(bool show)
    {
        gobjDaoJishi.SetActiveEx(show);
    }
}
