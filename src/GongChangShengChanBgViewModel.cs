/*
 * Keeps two BindableProperty flags, both starting true, that OnInite binds to the view's rainbow
 * and ten-mode background setters; the public setters only change the values and leave the view
 * update to those bindings.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GongChangShengChanBgView))]
public class GongChangShengChanBgViewModel : ViewModeBase<GongChangShengChanBgView>
{
    private BindableProperty<bool> RaiBowState = new BindableProperty<bool>(true);
    private BindableProperty<bool> IsTenMode = new BindableProperty<bool>(true);
    protected override void OnInite()
    {
        RaiBowState.AddEvent(mUIView.SetBgisRainBowMode, -1, true);
        IsTenMode.AddEvent(mUIView.SetBgIsTenMode, -1, true);
    }
    public void SetBgisRainBowMode(bool isRainBow)
    {
        RaiBowState.Value = isRainBow;
    }

    public void SetBgIsTenMode(bool isTenMode)
    {
        IsTenMode.Value = isTenMode;
    }

}
