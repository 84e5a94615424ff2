/*
 * Binds one skin's data to a list cell and shows whether it is owned. Its new badge combines two
 * flags, so either a new detail or an obtainable skin lights it.
 */
using UnityEngine;

[RequireComponent(typeof(LuFeiItemUIView))]
public class LuFeiItemUIViewModel : ShiYongItemViewModelBase<LuFeiItemUIViewModel, LuFeiItemUIView>, ILuFeiItemUIViewModelBase
{
    LuFeiData curData;
    public LuFeiData CurData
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

    bool mHaveNewDetail;
    bool mCanGet;

    public void SetData(LuFeiData data)
    {
        // The object casts force a reference comparison, so the icon is reloaded only when a
        // different object is bound; ownership is refreshed on every call.
        if (curData==null||(object)curData!=(object)data)
        {
            curData =data;
            mUIView.SetItemIcon(data.SkinIcon);
        }
        RefreshItem();
    }

    public override void RefreshItem()
    {
        mUIView.SetItemIsOwn( curData.IsOwn);
    }

    protected override void OnClickItem()
    {
        clickItemCallBack?.Invoke(this);
    }

    public void SetHaveNewDetail(bool have)
    {
        mHaveNewDetail =have;
        // The badge is the OR of both flags: after SetCanGet(false) the badge stays on if a new
        // detail is still flagged.
        SetPartIsNew(mHaveNewDetail||mCanGet);
    }

    public void SetCanGet(bool can)
    {
        mCanGet = can;
        SetPartIsNew(mHaveNewDetail||mCanGet);
    }
}
