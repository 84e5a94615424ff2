/*
 * Abstract base for selectable items: OnInite binds mOnChoose to the view's SetOnChoose, so
 * SetOnChoose updates the highlight through that binding; subclasses supply the click action.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(NewbieNieLianItemUIView))]
public abstract class NewbieNieLianItemUIViewModel : ViewModeBase<NewbieNieLianItemUIView>
{
    protected abstract void OnClickItem();

    protected override void OnInite()
    {
        base.OnInite();

        mOnChoose.AddEvent(mUIView.SetOnChoose, -1, true);
    }

    public void SetOnChoose(bool onChoose)
    {
        mOnChoose.Value = onChoose;
    }

    private BindableProperty<bool> mOnChoose = new BindableProperty<bool>(true, false);
}
