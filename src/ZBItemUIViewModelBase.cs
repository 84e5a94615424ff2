/*
 * Abstract equipment item view model. In OnInite it binds the buff, try-on and quality properties
 * to the item view, and it tracks the current part data and the loaded 3D model. LoadItemModel
 * asks the derived class for a model. OnGetPartModel then recycles the previous model and moves
 * the new one to the requested layer under the view's model parent. Finally the derived class
 * positions and colours it.
 */
using BrireRel;
using System;
using UnityEngine;

public abstract class ZBItemUIViewModelBase<TMode, TView, TData> : ShiYongItemViewModelBase<TMode, TView>, IZBItemUIViewModelBase where TMode : IZBItemUIViewModelBase where TView : ZBItemUIViewBase where TData : IZBBaseData
{

    protected BindableProperty<bool> needShowBuffTag = new BindableProperty<bool>(true, false);
    protected BindableProperty<bool> needShowTryTag = new BindableProperty<bool>(true, false);

    protected BindableProperty<ItemPinJie> pinJie = new BindableProperty<ItemPinJie>(true, ItemPinJie.C);

    public TData CurPart
    {
        get
        {
            return curData;
        }
    }

    protected TData curData;
    protected GameObject partModel;

    protected override void OnInite()
    {
        base.OnInite();
        needShowBuffTag.AddEvent(mUIView.ShowGobjBuff);
        needShowTryTag.AddEvent(mUIView.ShowGobjTryBiaoshi);
        pinJie.AddEvent(mUIView.SetLabPinJie);
    }

    public void SetData(TData part)
    {
        // The data and quality are replaced only for a different part. The guide is hidden and
        // RefreshItem called on every call, even with the same part.
        if (curData == null || !curData.Equals(part))
        {
            curData = part;
            pinJie.Value = part.PinJie;
        }
        ShowGuide(false);
        RefreshItem();
    }

    protected int beforeLayer = 22;
    public void LoadItemModel(LayerEnum layerEnum = LayerEnum.weaponclip)
    {
        // Loading is skipped when no part is set or while the shared static CanLoadItemModel is
        // false.
        if (curData == null || !IZBItemUIViewModelBase.CanLoadItemModel)
        {
            return;
        }
        GetPartModel(OnGetPartModel, layerEnum);
    }

    protected abstract void GetPartModel(Action<GameObject, LayerEnum> CallBack, LayerEnum layerEnum);
    private void OnGetPartModel(GameObject gobj, LayerEnum layerEnum)
    {
        RecycleItemModel();
        partModel = gobj;
        if (partModel != null)
        {
            // Records the model's own layer before switching it. beforeLayer stays 22 until a
            // model has loaded.
            beforeLayer = partModel.layer;
            NGUITools.SetLayer(partModel, (int)layerEnum);
            partModel.transform.parent = mUIView.GetModelParent();
            // Positioning and colouring come after parenting, so they apply to the model under the
            // view's model parent.
            SetModelZuoBiao();
            RefreshPartModelColor();
        }
    }
    protected abstract void SetModelZuoBiao();
    protected abstract void RefreshPartModelColor();

    public void EnabledDrag(bool enabled)
    {
        // Requires a UIDragScrollView on this GameObject.
        GetComponent<UIDragScrollView>().enabled = enabled;
    }

    public void EnabledBoxCollider(bool enabled)
    {
        mUIView.EnabledBoxCollider(enabled);
    }

    public abstract void RecycleItemModel();
    public void SetIsTry(bool isTry)
    {
        needShowTryTag.Value = isTry;
    }

    protected abstract void ResetModel();

    public abstract void RecycleItem();
}
