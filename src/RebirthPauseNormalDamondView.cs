/*
 * Presents a timed offer for a normal diamond pack. It holds a count label, a countdown slider and
 * three purchase buttons. The view model sets the buttons' prices and, through SetBuyButtonStatus,
 * which single button is visible.
 */
using BrireRel;
using UnityEngine;

public class RebirthPauseNormalDamondView : ViewBase
{
    [SerializeField]
    private UILabel _labZuanShiCount;
    [SerializeField]
    private UISlider _sliderDaoJiShi;
    [SerializeField]
    private BuyButtonUIView ZhiGouButton;
    [SerializeField]
    private BuyButtonUIView DianQuanButton;
    [SerializeField]
    private BuyButtonUIView DouZuanBuyBtn;

    public void SetSliderDaoJiShi(float Value)
    {
        _sliderDaoJiShi.value = Value;
    }

    public void SetZunShiCount(string Count)
    {
        UIViewEx.SetTextEx(_labZuanShiCount, Count);
    }

    public void SetZhiGouPrice(string price)
    {
        ZhiGouButton.SetLabPrice(price);
    }

    public void SetDianQuanPrice(string price)
    {
        DianQuanButton.SetLabPrice(price);
    }

    public void SetLabDouZuanPrice(string price)
    {
        DouZuanBuyBtn.SetLabPrice(price);
    }

    /// <summary>
    /// If canUseDianQuan is true, only DianQuanButton shows. Otherwise canUseDouZuan selects
    /// DouZuanBuyBtn over ZhiGouButton, so (false, false) shows ZhiGouButton alone.
    /// </summary>
    public void SetBuyButtonStatus(bool canUseDianQuan, bool canUseDouZuan)
    {
        if (canUseDianQuan)
        {
            UIViewEx.SetActiveEx(DianQuanButton, true);
            UIViewEx.SetActiveEx(ZhiGouButton, false);
            UIViewEx.SetActiveEx(DouZuanBuyBtn, false);
            return;
        }
        UIViewEx.SetActiveEx(DianQuanButton, false);
        UIViewEx.SetActiveEx(ZhiGouButton, !canUseDouZuan);
        UIViewEx.SetActiveEx(DouZuanBuyBtn, canUseDouZuan);
    }
}
