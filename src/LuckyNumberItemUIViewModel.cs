/*
 * Holds two bindable flags for one lucky-number item. OnInite links them to the view, so each
 * value set through SetIsNow or SetIsOwn is passed on to SetItemStatus or ShowOwnTag.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(LuckyNumberItemUIView))]
public class LuckyNumberItemUIViewModel : ViewModeBase<LuckyNumberItemUIView>
{
    BindableProperty<bool> mIsNow = new BindableProperty<bool>(true, false);
    BindableProperty<bool> mIsOwn = new BindableProperty<bool>(true, false);

    [HideInInspector]
    public LuckyNumberItemUIViewModel NextItem;

    protected override void OnInite()
    {
        mIsNow.AddEvent(mUIView.SetItemStatus);
        mIsOwn.AddEvent(mUIView.ShowOwnTag);
    }


    public void SetIsOwn(bool isOwn)
    {
        mIsOwn.Value = isOwn;
    }

    public void SetIsNow(bool isNow)
    {
        mIsNow.Value = isNow;
    }

}
