/*
 * Holds a sale item's buy button and count label and writes the price and count text into them.
 */
using BrireRel;
using UnityEngine;

public class DianQuanSaleUIview : ViewBase
{
    [CustomLabel("点券购买按钮")] 
    [SerializeField] private BuyButtonUIView DianQuanGouMaiBth;
    [CustomLabel("购买点券数量")] 
    [SerializeField] private UILabel labDianQuanCount;
    [CustomLabel("点卷价格文本")]
    [SerializeField] private UILabel DianQuanJiaGe;
    

    /// <summary>
    /// SetGouMaiPrice and SetDianQuanPrice both write to the same price label on the buy button.
    /// </summary>
    public void SetGouMaiPrice(string price)
    {
        DianQuanGouMaiBth.SetLabPrice(price);
    }

    public void SetDianQuanPrice(string price)
    {
        DianQuanGouMaiBth.SetLabPrice(price);
    }
    
    public void SetDianQuanCount(string count)
    {
        labDianQuanCount.SetTextEx(count);
    }
}
