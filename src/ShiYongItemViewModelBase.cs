/*
 * Generic view-model base for item cells. It holds the item's flags as bindable properties, stores
 * a click callback typed to the concrete model, and forwards guide display to its
 * ShiYongItemViewBase view. The setters only write property values, so what the view shows depends
 * on the handlers that derived classes attach. Derived classes supply the click handling and the
 * refresh.
 */
using BrireRel;
using System;

public abstract class ShiYongItemViewModelBase<TMode, TView> : ViewModeBase<TView>, IShiYongItemViewModelBase where TMode : IShiYongItemViewModelBase where TView : ShiYongItemViewBase
{
    protected BindableProperty<bool> isNew = new BindableProperty<bool>(true, false);

    protected BindableProperty<bool> onEquiped = new BindableProperty<bool>(true, false);

    protected BindableProperty<bool> onChoose = new BindableProperty<bool>(true, false);

    protected BindableProperty<bool> onUse = new BindableProperty<bool>(true, false);

    protected BindableProperty<bool> isOwn = new BindableProperty<bool>(true, false);

    protected Action<TMode> clickItemCallBack;

    public void SetPartIsNew(bool isNew)
    {
        this.isNew.Value = isNew;
    }

    public void SetPartOnChoose(bool onChoose)
    {
        this.onChoose.Value = onChoose;
    }

    public void SetPartOnEquiped(bool onEquiped)
    {
        this.onEquiped.Value = onEquiped;
    }

    public void SetOnUse(bool onUse)
    {
        this.onUse.Value = onUse;
    }

    public void SetIsOwn(bool isOwn)
    {
        this.isOwn.Value = isOwn;
    }

    public void SetClickItemCallBack(Action<TMode> callBack)
    {
        clickItemCallBack = callBack;
    }

    /// <summary>
    /// Every click hides the guide. OnClickItem runs only while onUse is true, so an item marked
    /// not in use does nothing else on a click.
    /// </summary>
    protected void ClickItem()
    {
        ShowGuide(false);
        if (onUse.Value)
        {
            OnClickItem();
        }
    }

    protected abstract void OnClickItem();

    public abstract void RefreshItem();

    public void ShowGuide(bool show)
    {
        mUIView.ShowGuide(show);
    }
}
