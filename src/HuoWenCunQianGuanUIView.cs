/*
 * A Unity view that forwards setter calls to serialized references assigned in the inspector:
 * label text, GameObject visibility, and price text on three BuyButtonUIView instances.
 * SetBuyButtonStatus alone decides which purchase button shows; price setters only fill text.
 */
using UnityEngine;
using BrireRel;

public class HuoWenCunQianGuanUIView : BrireRel.ViewBase
{
    [SerializeField]
    UILabel LabYiCunQianCount;
    

    [SerializeField]
    GameObject GobjBuyButton;

    [SerializeField]
    GameObject GobjQuQianButton;

    [SerializeField]
    GameObject GobjDaoJiShi;


    [SerializeField]
    UILabel LabIntor;


    [CustomLabel("点券促销按钮")]
    [SerializeField]
    BuyButtonUIView DianQuanBuyBtn;
    [CustomLabel("直购促销按钮")]
    [SerializeField]
    BuyButtonUIView ZhiGouBuyBtn;
    [SerializeField]
    BuyButtonUIView DouZuanBuyBtn;

    public void SetLabYiCunQianCount(string text)
    {
        LabYiCunQianCount.SetTextEx(text);
    }
    public void ShowGobjBuyButton(bool show)
    {
        GobjBuyButton.SetActiveEx(show);
    }
    public void ShowQuQianButton(bool show)
    {
        GobjQuQianButton.SetActiveEx(show);
    }
    public void ShowGobjDaoJiShi(bool show)
    {
        GobjDaoJiShi.SetActiveEx(show);
    }

    public void SetLabIntor(string text)
    {
        LabIntor.SetTextEx(text);
    }

    /// <summary>
    /// These three setters change only DouZuanBuyBtn's text and original-price element, not whether
    /// the button itself is visible.
    /// </summary>
    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPrice(price);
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
    /// Exactly one button ends up active, and canUseDianQuan overrides canUseDouZuan: (true, true)
    /// shows only DianQuanBuyBtn, (false, true) only DouZuanBuyBtn, (false, false) only
    /// ZhiGouBuyBtn.
    /// </summary>
    public void SetBuyButtonStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        if (canUseDianQuan)
        {
            DianQuanBuyBtn.SetActiveEx(true);
            ZhiGouBuyBtn.SetActiveEx(false);
            DouZuanBuyBtn.SetActiveEx(false);
        }
        else
        {
            DianQuanBuyBtn.SetActiveEx(false);
            ZhiGouBuyBtn.SetActiveEx(!canUseDouZuan);
            DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
        }
    }
    public void SetLabDianQuanPrice(string price)
    {
        DianQuanBuyBtn.SetLabPrice(price);
    }
    public void SetLabZhiGouPrice(string price)
    {
        ZhiGouBuyBtn.SetLabPrice(price);
    }
}
