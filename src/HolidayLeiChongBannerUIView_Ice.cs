/*
 * View with two labels: one takes tip text through SetTextEx, the other shows an item grade
 * through SetPinJieLabel.
 */
using BrireRel;
using UnityEngine;

public class HolidayLeiChongBannerUIView_Ice : HolidayLeiChongBannerUIViewBase
{
    [SerializeField] private UILabel labGetTips;
    [SerializeField] private UILabel labPinJie;

    public void SetLabGetTips(string tips)
    {
        BrireRel.UIViewEx.SetTextEx(labGetTips, tips);
    }
    public void SetLabPinJie(ItemPinJie pinJie)
    {
        XinZBExpansion.SetPinJieLabel(labPinJie, pinJie);
    }
}
