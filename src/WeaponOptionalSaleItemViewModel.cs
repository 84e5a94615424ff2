/*
 * Binds one ZuoLuoData entry to a list cell in the weapon sale UI. RefreshItem marks the cell new
 * only for owned parts, sets the level label, picks the owned or unowned background by PinJie and
 * flags the buff tag. The 3D model comes asynchronously from ZuoLuoObjectPool and is placed from
 * the data's Locate values or a fixed default. Recycling restores the model's earlier layer,
 * returns it to the pool and unbinds the data.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(WeaponOptionalSaleItemView))]
public class WeaponOptionalSaleItemViewModel : ZBItemUIViewModelBase<WeaponOptionalSaleItemViewModel,
    WeaponOptionalSaleItemView, ZuoLuoData>
{
    public System.Action<ZuoLuoData> OnClickTryButton;

    private ZuoLuoManager dataService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();


    public override void RefreshItem()
    {
        bool IsPartOwn = curData.IsOwnForSort;
        //判定是否是新的部件
        SetPartIsNew(dataService.GetZuoLuoIsNew(curData.UniqueIdInt) & IsPartOwn);
        RefreshLevelLab();
        if (IsPartOwn)
        {
            mUIView.ChangeBgColorY(curData.PinJie);
        }
        else
        {
            mUIView.ChangeBgColorN(curData.PinJie);
        }

        needShowBuffTag.Value = curData.YouQianRenType != NewBuffType.NOTYPE;
        SetIsTry(false);
        RefreshPartModelColor();
    }

    protected override async void GetPartModel(System.Action<GameObject, LayerEnum> CallBack, LayerEnum layerEnum)
    {
        GameObject partModel = await BrireRel.MonoSingleton<ZuoLuoObjectPool>.ShareSingleTon
            .GetWeaponFromPool(curData.PartPrefabPath, false, false);
        // Runs after the pool lookup completes, so the callback can fire after RefreshItem has
        // already returned.
        CallBack?.Invoke(partModel, layerEnum);
    }

    public void RefreshLevelLab()
    {
        if (curData == null)
        {
            return;
        }

        // Locked data shows only the current value; otherwise current and top are shown, e.g. "5 /
        // 10".
        if (curData.SuoLong)
        {
            mUIView.SetLabLevel(curData.UIMeiLi.ToString());
        }
        else
        {
            mUIView.SetLabLevel($"{curData.UIMeiLi} / {curData.UITopMeiLi}");
        }
    }

    protected override void OnClickItem()
    {
        clickItemCallBack?.Invoke(this);
    }

    protected override void SetModelZuoBiao()
    {
        if (partModel == null) return;

        if (curData.Locate != null)
        {
            partModel.transform.localPosition = curData.Locate.IconPocation;
            partModel.transform.localEulerAngles = curData.Locate.IconAngles;
            partModel.transform.localScale = curData.Locate.IconScale;
        }
        else
        {
            // Fallback pose used when the data carries no Locate values.
            partModel.transform.localPosition = new Vector3(0, 0, -30f);
            partModel.transform.localEulerAngles = new Vector3(-73f, -180f, 33f);
            partModel.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 设置调色盘
    /// </summary>
    protected override void RefreshPartModelColor() { }

    protected override void ResetModel()
    {
    }

    public override void RecycleItem()
    {
        if (curData != null)
        {
            // Guarded by curData and ending with curData = null, so a second call does nothing.
            SetOnUse(false);
            RecycleItemModel();
            curData = null;
        }
    }

    public override void RecycleItemModel()
    {
        if (partModel == null) return;
        ResetModel();
        // The layer is restored before the model goes back to the pool, and partModel is cleared
        // so repeated calls return early.
        NGUITools.SetLayer(partModel, beforeLayer);
        BrireRel.MonoSingleton<ZuoLuoObjectPool>.ShareSingleTon.returnObjectToPool(partModel);
        partModel = null;
    }

    private void ClickRetryWeaponTryAnima()
    {
        OnClickTryButton?.Invoke(curData);
    }
}
