/*
 * Shared base view for sale items, with three alternative buy buttons and a currency amount label.
 * SetBuyButtonStatus chooses which single button is active. The price setters write into each
 * button independently, so hidden buttons keep their text.
 */
using BrireRel;
using UnityEngine;

public class JXDGSaleUIViewBase : ViewBase
{
    [CustomLabel("点券促销按钮")]
    [SerializeField]
    BuyButtonUIView JXDGDianQuanBuy;

    [CustomLabel("直购促销按钮")]
    [SerializeField]
    BuyButtonUIView JXDGZhiGouBuy;

    [SerializeField]
    BuyButtonUIView DouZuanBuyBtn;

    [CustomLabel("促销货币数量文本")]
    [SerializeField]
    UILabel JXDGZhanChangBiShuLiang;

    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPrice(price);
    }

    public void SetBuyButtonStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        // The DianQuan button takes priority whenever it is allowed; otherwise DouZuan is shown if
        // allowed, else ZhiGou. Exactly one button is active in every case; for example, (false,
        // true) shows only DouZuanBuyBtn.
        if (canUseDianQuan)
        {
            JXDGDianQuanBuy.SetActiveEx(true);
            JXDGZhiGouBuy.SetActiveEx(false);
            DouZuanBuyBtn.SetActiveEx(false);
        }
        else
        {
            JXDGDianQuanBuy.SetActiveEx(false);
            JXDGZhiGouBuy.SetActiveEx(!canUseDouZuan);
            DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
        }
    }

    public void SetLabDianQuanPrice(string price)
    {
        JXDGDianQuanBuy.SetLabPrice(price);
    }

    public void SetLabZhiGouPrice(string price)
    {
        JXDGZhiGouBuy.SetLabPrice(price);
    }
    public void SetZhanChangBiShuLiang(string zhanChangBiShuLiang)
    {
        JXDGZhanChangBiShuLiang.SetTextEx(zhanChangBiShuLiang);
    }
}
