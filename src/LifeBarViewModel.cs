/*
 * A view model holding five bindable properties for a LifeBarView. OnInite subscribes each
 * property to the matching view setter, so assigning Value updates the widget. IniteLifeInfo calls
 * Inite, then sets the count and a full slider. AddLifeBar shows the count, refreshes the color
 * and sets the fill ratio. The perfect and normal bar changes go straight to the view.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(LifeBarView))]
public class LifeBarViewModel : ViewModeBase<LifeBarView> {
    BindableProperty<string> XueIconSprName = new BindableProperty<string>(true, null);
    BindableProperty<float> LiftCount = new BindableProperty<float>(true, 0f);
    BindableProperty<Color32> LifeBarSprColor = new BindableProperty<Color32>(true, new Color32());
    BindableProperty<bool> YuanPanShow = new BindableProperty<bool>(true, false);
    BindableProperty<float> SlideXueValue = new BindableProperty<float>(true, 0f);

    public void ShowXueICONYuanPan(bool isShow) {
        YuanPanShow.Value = isShow;
    }

    public void PreChangeToPerfectBar() {
        mUIView.PreChangeToPerfectBar();
    }

    public void ChangeToNormalBar() {
        mUIView.ChangeToNormalBar();
    }

    public void IniteLifeInfo(float blood) {
        Inite();
        LiftCount.Value = blood;
        SlideXueValue.Value = 1f;
    }
    public void AddLifeBar(float CurBlood, float MaxBlood) {
        // Negative blood is displayed as 0, but the ratio below still uses the raw value; for
        // example, -2 of 10 gives a fill of -0.2.
        if (CurBlood >= 0) {
            LiftCount.Value = CurBlood;
        }
        else {
            LiftCount.Value = 0;
        }

        RefreshLifeBarColor(CurBlood, MaxBlood);

        // For example, 3 of 4 blood gives a fill of 0.75.
        float Value = CurBlood / MaxBlood;
        SlideXueValue.Value = Value;

    }

    public void SetGreenLifeBar() {
        LifeBarSprColor.Value = new Color32(153, 204, 34, 255);
    }

    public void SetLanLifeBar() {
        LifeBarSprColor.Value = new Color32(68, 187, 187, 255);
    }

    public void RefreshLifeBarColor(float Curblood, float MaxBlood) {
        // Full blood uses the SetGreenLifeBar color, blood above 1 but below full uses 255,172,0,
        // and 1 or less is red. For example, 4 of 5 is not green, while 1 of 5 is red.
        if (Curblood == MaxBlood) {
            LifeBarSprColor.Value = new Color32(153, 204, 34, 255);
        }
        else if (Curblood > 1) {
            LifeBarSprColor.Value = new Color32(255, 172, 0, 255);
        }
        else {
            LifeBarSprColor.Value = Color.red;
        }
    }

    public override void AutoRefreshData() {
    }

    protected override void OnInite() {
        XueIconSprName.AddEvent(mUIView.SetXueIconSpr);
        LiftCount.AddEvent(mUIView.SetXueCount);
        LifeBarSprColor.AddEvent(mUIView.SetLifeBarValeColor);
        YuanPanShow.AddEvent(mUIView.ShowXueICON);
        SlideXueValue.AddEvent(mUIView.SetSliderXue);
    }

    protected override void OnRest() {
    }
}
