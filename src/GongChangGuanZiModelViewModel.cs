/*
 * Forwards JianZhuPinJie and rainbow-state changes to GongChangGuanZiModelView without keeping
 * state of its own, and hides the level-up particle on each automatic refresh.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GongChangGuanZiModelView))]
public class GongChangGuanZiModelViewModel : ViewModeBase<GongChangGuanZiModelView>
{
    protected override void OnInite()
    {
    }

    protected override void OnRest()
    {
        
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        mUIView.HideShengjiPartical();
    }
    public void SetGuanZiPinJie(JianZhuPinJie PinJie)
    {
        mUIView.SetGuanZiPinJie(PinJie);
    }
    public void ShowShengJiPartTiCal(JianZhuPinJie PinJie)
    {
        mUIView.ShowShengjiPartical(PinJie);
    }
    public void ShowGuanZiRainBowState(bool isRainBow)
    {
        mUIView.ShowGuanZiRainBowState(isRainBow);
    }
}
