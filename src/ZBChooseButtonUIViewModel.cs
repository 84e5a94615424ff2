/*
 * Abstract view model for a choose button. In OnInite it binds the new, chosen and equipped flags
 * to the ZBChooseButtonUIView, and it stores a config plus two callbacks typed to that config.
 * Derived classes decide what a click does and when the callbacks fire.
 */
using System;
using BrireRel;
using UnityEngine;

public abstract class ZBChooseButtonUIViewModel<T, TConfig> : ViewModeBase<T> where T : ZBChooseButtonUIView where TConfig : new()
{
    protected BindableProperty<bool> mIsNew = new BindableProperty<bool>(true, false);
    protected BindableProperty<bool> mOnChoose = new BindableProperty<bool>(true, false);
    protected BindableProperty<bool> mOnEquiped = new BindableProperty<bool>(true, false);
    protected TConfig curConfig;

    protected Action<TConfig> mChangeZiTai;
    protected Action<TConfig> mChangCurEquip;

    protected override void OnInite()
    {
        base.OnInite();
        mIsNew.AddEvent(mUIView.ShowRedPoint);
        mOnChoose.AddEvent(mUIView.SetChooseState);
        mOnEquiped.AddEvent(mUIView.ShowGobjOnEquip);
    }

    public virtual void InitChooseButton(TConfig config, bool isChoose, Action<TConfig> changeYuLan, Action<TConfig> changCurEquip)
    {
        curConfig = config;
        mChangeZiTai = changeYuLan;
        mChangCurEquip = changCurEquip;
        mOnChoose.Value = isChoose;
        // Both flags take isChoose, so a button that starts chosen also starts marked as equipped.
        mOnEquiped.Value = isChoose;
    }

    public void ResetOnChoose()
    {
        // SetOnChoose runs only when the flag is false, so an override is not called again for a
        // button that is already chosen.
        if (!mOnChoose.Value)
        {
            SetOnChoose();
        }
    }

    protected virtual void SetOnChoose()
    {
        mOnChoose.Value = true;
    }

    protected virtual void SetOnEquiped()
    {
        mOnEquiped.Value = true;
    }

    protected abstract void OnClickChooseBtn();
}
