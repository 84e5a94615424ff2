/*
 * Drives one item cell in the list, turning the current ZuoLuoData into view state. The five tag
 * flags start true and are wired to view setters in OnInite, so each later Value assignment
 * reaches the view. RefreshItem derives the label, background, tags and model tint from curData
 * and the data service. The 3D model is taken from ZuoLuoObjectPool, placed and tinted by owned
 * state, and RecycleItemModel resets it and hands it back to the pool.
 */
using System;
using UnityEngine;
using BrireRel;
using DG.Tweening;

[RequireComponent(typeof(ZuoLuoItemUIView))]
public class ZuoLuoItemUIViewModel : ZBItemUIViewModelBase<ZuoLuoItemUIViewModel, ZuoLuoItemUIView, ZuoLuoData>
{
    /// <summary>
    /// Looked up through the service factory on every access rather than cached.
    /// </summary>
    private ZuoLuoManager dataService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    private BindableProperty<bool> needShowEffcetTag = new BindableProperty<bool>(true);
    private BindableProperty<bool> needShowFreeTag = new BindableProperty<bool>(true);
    private BindableProperty<bool> needShowBuyTag = new BindableProperty<bool>(true);
    private BindableProperty<bool> needShowUpgradeTag = new BindableProperty<bool>(true);
    private BindableProperty<bool> needShowBrokenTag = new BindableProperty<bool>(true);
    /// <summary>
    /// Each tag property is subscribed to its matching view method here, which is what lets
    /// RefreshItem and the Show methods update the view just by setting Value.
    /// </summary>
    protected override void OnInite()
    {
        base.OnInite();

        needShowEffcetTag.AddEvent(mUIView.ShowGobjEffcet);
        needShowFreeTag.AddEvent(mUIView.ShowGobjFree);
        needShowBuyTag.AddEvent(mUIView.ShowGobjCanBuy);
        needShowUpgradeTag.AddEvent(mUIView.ShowGobjCanUpgrade);
        needShowBrokenTag.AddEvent(mUIView.ShowGobjBrokenTag);
    }

    /// <summary>
    /// The new marker needs both the service's new flag and ownership, so unowned items never show
    /// it. The background colour picks the owned or unowned variant with the same PinJie.
    /// </summary>
    public override void RefreshItem()
    {
        bool ownState = curData.IsOwnForSort;
        SetPartIsNew(dataService.GetZuoLuoIsNew(curData.UniqueIdInt) && ownState);
        RefreshLevelLab();

        if (ownState) {
            mUIView.ChangeBgColorY(curData.PinJie);
        } else {
            mUIView.ChangeBgColorN(curData.PinJie);
        }

        //Buff
        needShowBuffTag.Value = curData.YouQianRenType != NewBuffType.NOTYPE;
        //光效
        needShowEffcetTag.Value = curData.DaoGuangConfig.IsSpecial;
        needShowBrokenTag.Value = curData.SuoLong;
        //试用状态
        SetIsTry(false);

        // Cleared first so a reused cell never keeps the previous item's free tag; only the
        // unowned branch below can raise it again.
        needShowFreeTag.Value = false;

        RefreshPartModelColor();

        mUIView.SortBuffEffcetGrid();

        if (!ownState) {
            var upModeType = curData.UnlockConfig.UnlockType;

            if ((upModeType == ItemUnlockType.Light || upModeType == ItemUnlockType.Dark) ||//抽卡
                upModeType == ItemUnlockType.FollowUs)//免费
            {
                var topMeiLi = dataService.GetOwnMaxLevelZuoLuoMeiLi();
                var needMeiLi = FaLaoHuHang.JieFaLaoZheng(curData.ChuShiMeiLi);
                // Example: an owned maximum of 5 against a required 5 shows the tag, while a
                // required 6 leaves it false.
                if (topMeiLi >= needMeiLi) {
                    needShowFreeTag.Value = true;
                }
            }
        }
    }

    /// <summary>
    /// Async void, so callers are not told when it finishes; the callback gets the pooled model and
    /// the layer it was given once the pool await completes.
    /// </summary>
    protected override async void GetPartModel(Action<GameObject, LayerEnum> CallBack,LayerEnum layerEnum)
    {
        var partModel = await MonoSingleton<ZuoLuoObjectPool>.ShareSingleTon.GetWeaponFromPool(this.curData.PartPrefabPath);
        CallBack?.Invoke(partModel, layerEnum);
    }

    public void ShowBuyTag(bool needShowBuyTag)
    {
        this.needShowBuyTag.Value = needShowBuyTag;
    }

    public void ShowUpgradeTag(bool needShowUpgradeTag)
    {
        this.needShowUpgradeTag.Value = needShowUpgradeTag;
    }

    /// <summary>
    /// Example: with SuoLong set the label reads "3"; otherwise it reads "3 / 10" from UIMeiLi and
    /// UITopMeiLi. The null check lets the list call this on a recycled cell.
    /// </summary>
    public void RefreshLevelLab()
    {
        if (curData == null) {
            return;
        }
        if (curData.SuoLong) {
            mUIView.SetLabLevel(curData.UIMeiLi.ToString());
        } else {
            mUIView.SetLabLevel($"{curData.UIMeiLi} / {curData.UITopMeiLi}");
        }
    }
    protected override void OnClickItem()
    {
        clickItemCallBack?.Invoke(this);
    }

    /// <summary>
    /// Uses the icon transform from Locate when present, and otherwise falls back to a fixed
    /// position, rotation and unit scale.
    /// </summary>
    protected override void SetModelZuoBiao()
    {
        if (partModel == null) {
            return;
        }
        if(curData.Locate != null) {
            partModel.transform.localPosition = curData.Locate.IconPocation;
            partModel.transform.localEulerAngles = curData.Locate.IconAngles;
            partModel.transform.localScale = curData.Locate.IconScale;
        } else {
            partModel.transform.localPosition = new Vector3(0, 0, -30);
            partModel.transform.localEulerAngles = new Vector3(-73, -180, 33);
            partModel.transform.localScale = Vector3.one;
        }

    }

    /// <summary>
    /// Owned items get their original colours back, while unowned ones get the not-owned look from
    /// the model's shader data manager.
    /// </summary>
    protected override void RefreshPartModelColor()
    {
        if (partModel == null) {
            return;
        }
        if (curData.IsOwnForSort) {
            partModel.GetComponent<ZuoLuoShaderDataManager>().RestOrigColor();
        } else {
            partModel.GetComponent<ZuoLuoShaderDataManager>().SetNotToOwn();
        }
    }

    protected override void ResetModel()
    {
        if(partModel == null) {
            return;
        }
        partModel.GetComponent<ZuoLuoShaderDataManager>().RestOrigColor();

    }

    /// <summary>
    /// Clearing curData makes a second call do nothing.
    /// </summary>
    public override void RecycleItem()
    {
        if(curData != null) {
            SetOnUse(false);
            RecycleItemModel();
            curData = null;
        }
    }

    /// <summary>
    /// Colours are reset and the saved layer is restored before the model goes back to the pool, so
    /// the next user gets it unchanged. Nulling partModel makes the later model methods return
    /// early.
    /// </summary>
    public override void RecycleItemModel()
    {
        if (partModel == null) {
            return;
        }
        ResetModel();
        NGUITools.SetLayer(partModel, beforeLayer);
        MonoSingleton<ZuoLuoObjectPool>.ShareSingleTon.returnObjectToPool(partModel);
        partModel = null;
    }
}
