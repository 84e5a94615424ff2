/*
 * Shows the GongChangGuanZiLevelUp view, then passes the given JianZhuPinJie to it; init and reset
 * do nothing.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GongChangGuanZiLevelUpView))]
public class GongChangGuanZiLevelUpViewModel : ViewModeBase<GongChangGuanZiLevelUpView>
{
    protected override void OnInite()
    {
    }

    protected override void OnRest()
    {
    }
    public void SetGuanZiParticalState(JianZhuPinJie CurPinJie)
    {
        ShowView(true);
        mUIView.SetGuanZiShengJiState(CurPinJie);
    }
}
