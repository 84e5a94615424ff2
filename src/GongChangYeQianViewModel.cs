/*
 * Tab button view model that forwards selection state and tab type to its view. It drives the
 * view's red point through a bindable flag that starts as true.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GongChangYeQianView))]
public class GongChangYeQianViewModel : ViewModeBase<GongChangYeQianView>
{
    BindableProperty<bool> HaveRedPoint = new BindableProperty<bool>(true);
    protected override void OnInite()
    {
        HaveRedPoint.AddEvent(mUIView.ShowRedPoint);
    }

    public void SetButtonState(bool isChoose)
    {
        mUIView.SetButtonState(isChoose);
    }

    public GCHDYeQianType GetCurYeQianTyp()
    {
        return mUIView.GetCurYeQianTyp();
    }
    public void SetHaveRedPoint(bool have)
    {
        HaveRedPoint.Value = have;
    }
}
