/*
 * Extends the sale entry with two more buy buttons and chooses which single button is shown.
 * SetBuyBtnState decides visibility, while the price setters only fill labels.
 */
using UnityEngine;
using BrireRel;

public class HuoDongSaleWithRMBUIView : HuoDongSaleItemUIView
{
    [SerializeField] private BuyButtonUIView buyBtn_ZhiGou;
    [SerializeField] private BuyButtonUIView DouZuanBuyBtn;

    public void SetZhiGouPrice(string price)
    {
        buyBtn_ZhiGou.SetLabPriceEx(price);
    }
    
    public void SetZhiGouYuanJia(string price)
    {
        buyBtn_ZhiGou.SetLabYuanJiaEx(price);
    }

    public void ShowGobjZhiGouYuanJia(bool show)
    {
        buyBtn_ZhiGou.ShowGobjYuanJiaEx(show);
    }

    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPriceEx(price);
    }
    public void SetLabYuanJiaDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabYuanJia(price);
    }
    public void ShowGobjDouZuanYuanJia(bool show)
    {
        DouZuanBuyBtn.ShowGobjYuanJia(show);
    }

    /// <summary>
    /// Exactly one button stays active, and canUseDianQuan takes priority over canUseDouZuan:
    /// (true, true) shows only buyBtn_DianQuan, (false, true) shows only DouZuanBuyBtn, and (false,
    /// false) shows only buyBtn_ZhiGou.
    /// </summary>
    public void SetBuyBtnState(bool canUseDianQuan, bool canUseDouZuan)
    {
        // canUseDouZuan is ignored in this branch.
        if (canUseDianQuan)
        {
            buyBtn_DianQuan.SetActiveEx<BuyButtonUIView>(true);
            buyBtn_ZhiGou.SetActiveEx<BuyButtonUIView>(false);
            DouZuanBuyBtn.SetActiveEx<BuyButtonUIView>(false);
        }
        else
        {
            buyBtn_DianQuan.SetActiveEx<BuyButtonUIView>(false);
            buyBtn_ZhiGou.SetActiveEx<BuyButtonUIView>(!canUseDouZuan);
            DouZuanBuyBtn.SetActiveEx<BuyButtonUIView>(canUseDouZuan);
        }
    }
}
