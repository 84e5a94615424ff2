/*
 * Banner view for the YiTong sale: it shows one buy button with its price and hides the original
 * price.
 */
using BrireRel;
using UnityEngine;

public class YiTongSaleBannerUIView : ViewBase
{
    
    [SerializeField] private BuyButtonUIView ZhiGouBuyBtn = null;
    
    protected override void DoInitialize()
    {
        base.DoInitialize();

        // The original price is hidden once, when the view is set up.
        this.ZhiGouBuyBtn.ShowGobjYuanJia(false);
    }

    public void SetLabZhiGouPrice(string price)
    {
        ZhiGouBuyBtn.SetLabPrice(price);
    }
    
}
