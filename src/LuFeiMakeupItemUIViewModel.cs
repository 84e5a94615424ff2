/*
 * Binds one makeup detail to a list cell, reloading the icon only when a different object is
 * bound, and passes itself to the click callback.
 */
using UnityEngine;

[RequireComponent(typeof(LuFeiItemUIView))]
public class LuFeiMakeupItemUIViewModel : ShiYongItemViewModelBase<LuFeiMakeupItemUIViewModel, LuFeiItemUIView>, ILuFeiItemUIViewModelBase
{
    ILuFeiDetailData curData;
    public ILuFeiDetailData CurData
    {
        get
        {
            return curData;
        }
    }

    public ILuFeiBaseData CurBaseData
    {
        get
        {
            return curData;
        }
    }

    public void SetData(ILuFeiDetailData data)
    {
        // With interface-typed operands, != compares references, so the icon is not reloaded when
        // the same object is bound again.
        if (curData==null||curData!=data)
        {
            curData =data;
            mUIView.SetItemIcon(data.SpriteIcon);
        }
        RefreshItem();
    }

    public override void RefreshItem()
    {
        mUIView.SetItemIsOwn(curData.IsOwn);
    }

    protected override void OnClickItem()
    {
        clickItemCallBack?.Invoke(this);
    }
}
