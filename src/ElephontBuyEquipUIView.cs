/*
 * Drives two purchase buttons, a direct-purchase one and a DianQuan one. Each setter forwards
 * price text, original-price (YuanJia) text or original-price visibility to one button.
 * SetBuyStatus then chooses which of the two buttons is active from two flags.
 */
using BrireRel;
using UnityEngine;

public class ElephontBuyEquipUIView : ViewBase
{
    [SerializeField]
    BuyButtonUIView ZhiGouBuyBtn;
    [SerializeField]
    BuyButtonUIView DianQuanBuyBtn;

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
        // YuanJia setters write the separate original-price label, not the current price set
        // above.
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

    //以下是钻石礼券

    public void SetLabDouZuanPrice(string price)
    {
    }

    

    public void SetLabYuanJiaDouZuanPrice(string price)
    {
    }

    

    public void ShowGobjDouZuanYuanJia(bool show)
    {
    }

    public void SetBuyStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        // DianQuan wins: when it is usable only its button shows, whatever canUseDouZuan is.
        if (canUseDianQuan)
        {
            UIViewEx.SetActiveEx(DianQuanBuyBtn, true);
            UIViewEx.SetActiveEx(ZhiGouBuyBtn, false);
        }
        else
        {
            UIViewEx.SetActiveEx(DianQuanBuyBtn, false);
            // Without DianQuan, the direct button shows only if DouZuan is also unusable; e.g.
            // (false, true) leaves both buttons hidden.
            UIViewEx.SetActiveEx(ZhiGouBuyBtn, !canUseDouZuan);
        }
    }

    
}
