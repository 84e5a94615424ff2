/*
 * Price display for a sale entry with one buy button; each setter passes its string to that
 * button's price, original-price or visibility call.
 */
using UnityEngine;
using BrireRel;

public class HuoDongSaleItemUIView : ViewBase
{
    [SerializeField] protected BuyButtonUIView buyBtn_DianQuan;

    public void SetDianQuanPrice(string price)
    {
        buyBtn_DianQuan.SetLabPriceEx(price);
    }
    
    public void SetDianQuanYuanJia(string price)
    {
        buyBtn_DianQuan.SetLabYuanJiaEx(price);
    }

    public void ShowGobjDianQuanYuanJia(bool show)
    {
        buyBtn_DianQuan.ShowGobjYuanJiaEx(show);
    }
}
