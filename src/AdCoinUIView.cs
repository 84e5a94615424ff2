/*
 * Passive view for the ad-coin panel. Each setter pushes one value into a serialized label, slider
 * or red-point object through the BrireRel.UIViewEx helpers. AdCoinUIViewModel drives it, and the
 * view keeps no state beyond these inspector references.
 */
using UnityEngine;

public class AdCoinUIView : BrireRel.ViewBase
{

    [SerializeField]
    private UILabel labGetAdCoinTips;
    [SerializeField]
    private UISlider sliderJinDu;
    [SerializeField]
    private UILabel labJinDu;
    [SerializeField]
    private GameObject gobjRedPoint;
    [SerializeField]
    private UILabel labCanGetCount;

    public void SetGetAdCoinTips(string text)
    {
        BrireRel.UIViewEx.SetTextEx(labGetAdCoinTips, text);
    }

    public void SetJinDu(float value)
    {
        BrireRel.UIViewEx.SetValueEx(sliderJinDu, value);
    }

    public void SetJinDuLab(string text)
    {
        BrireRel.UIViewEx.SetTextEx(labJinDu, text);
    }

    public void ShowRedPoint(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(gobjRedPoint, show);
    }

    public void SetCanGetCount(int count)
    {
        BrireRel.UIViewEx.SetTextEx(labCanGetCount, count);
    }
}
