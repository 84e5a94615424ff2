/*
 * Drives one part item in a list: RefreshItem reads the bound part data to set the new flag, buff
 * tag, model tint and owned or unowned background. The part model comes from ShanZhiObjectPool by
 * prefab path and is tinted through a ZBShaderDataManager added on demand. Recycling restores
 * colors and layer before returning the model to the pool.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(ZBPartItemUIView))]
public class ZBPartItemUIViewModel : ZBItemUIViewModelBase<ZBPartItemUIViewModel, ZBPartItemUIView, IPartData>
{
    /// <summary>
    /// Resolved from the shared factory on every access rather than cached.
    /// </summary>
    private ShanZhiManager dataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory()
                .GetShanZhiDataService();
        }
    }

    /// <summary>
    /// FaXing parts use a fixed pose, other parts use their Locate icon transform when present,
    /// else a default pose scaled 300; z stays -30 in every case.
    /// </summary>
    protected override void SetModelZuoBiao()
    {
        if (partModel == null)
            return;
        if (curData.PartType == ZBPartType.FaXing)
        {
            partModel.transform.localPosition = new Vector3(0, -23, -30);
            partModel.transform.localEulerAngles = new Vector3(0, 30, 0);
            partModel.transform.localScale = Vector3.one * 3.6f;
        }
        else if (curData.Locate != null)
        {
            partModel.transform.localPosition = new Vector3(curData.Locate.IconPocation.x, curData.Locate.IconPocation.y,
                -30);
            partModel.transform.localEulerAngles = curData.Locate.IconAngles;
            partModel.transform.localScale = curData.Locate.IconScale;
        }
        else
        {
            partModel.transform.localPosition = new Vector3(0, 0, -30);
            partModel.transform.localEulerAngles = new Vector3(-73, -180, 33);
            partModel.transform.localScale = Vector3.one * 300;
        }

        // FaXing parts also lift the model parent by 15 on y; all others reset it to 0.
        mUIView.GetModelParent().localPosition = new Vector3(0,
            curData.PartType == ZBPartType.FaXing ? 15 : 0);
    }


    /// <summary>
    /// Both part-type branches do the same thing: add a ZBShaderDataManager if missing, initialise
    /// it and restore original colors; nothing happens without data or a model.
    /// </summary>
    protected override void ResetModel()
    {
        if (curData != null)
        {
            if (curData.PartType == ZBPartType.FaXing)
            {
                if (partModel)
                {
                    if (partModel.GetComponent<ZBShaderDataManager>() == null)
                    {
                        partModel.AddComponent<ZBShaderDataManager>();
                    }

                    partModel.GetComponent<ZBShaderDataManager>().IniteData();
                    partModel.GetComponent<ZBShaderDataManager>().RestOrigColor();
                }
            }
            else
            {
                if (partModel)
                {
                    if (partModel.GetComponent<ZBShaderDataManager>() == null)
                    {
                        partModel.AddComponent<ZBShaderDataManager>();
                    }

                    partModel.GetComponent<ZBShaderDataManager>().IniteData();
                    partModel.GetComponent<ZBShaderDataManager>().RestOrigColor();
                }
            }
        }
    }

    public override void RefreshItem()
    {
        if (curData == null)
        {
            return;
        }

        // Ownership decides the new flag, model tint and background color variant.
        bool owned = curData.IsOwnForSort;
        // An unowned part never shows as new, even if the data service flags it.
        SetPartIsNew(dataService.GetZBPartIsNew(curData) && owned);
        needShowBuffTag.Value = curData.ShanZhiHaveBuff;
        RefreshPartModelColor();
        SetIsTry(false);
        if (!owned)
        {
            mUIView.ChangeBgColorN(curData.PinJie);
        }
        else
        {
            mUIView.ChangeBgColorY(curData.PinJie);
        }
    }

    /// <summary>
    /// Unowned parts are tinted by SetNotToOwn, owned ones get original colors back; the shader
    /// manager is added first when missing.
    /// </summary>
    protected override void RefreshPartModelColor()
    {
        if (partModel == null)
        {
            return;
        }

        if (!curData.IsOwnForSort)
        {
            if (partModel.GetComponent<ZBShaderDataManager>() == null)
            {
                partModel.AddComponent<ZBShaderDataManager>();
            }

            partModel.GetComponent<ZBShaderDataManager>().IniteData();
            partModel.GetComponent<ZBShaderDataManager>().SetNotToOwn();
        }
        else
        {
            if (partModel.GetComponent<ZBShaderDataManager>() == null)
            {
                partModel.AddComponent<ZBShaderDataManager>();
            }

            partModel.GetComponent<ZBShaderDataManager>().IniteData();
            partModel.GetComponent<ZBShaderDataManager>().RestOrigColor();
        }
    }

    protected override void OnClickItem()
    {
        clickItemCallBack?.Invoke(this);

        if (this.onGuideClicked != null)
        {
            this.onGuideClicked();
        }
    }

    public override void RecycleItem()
    {
        // Runs only while data is bound, so a repeat recycle does nothing; curData is cleared last
        // because RecycleItemModel calls ResetModel, which reads it.
        if (curData != null)
        {
            SetOnUse(false);
            RecycleItemModel();
            curData = null;
        }
    }

    /// <summary>
    /// Reads the prefab path before awaiting the pool, then passes the model and requested layer to
    /// the callback.
    /// </summary>
    protected async override void GetPartModel(System.Action<GameObject, LayerEnum> callBack, LayerEnum layerEnum)
    {
        var partPath = curData.PartPrefabPath;
        
        var model = await MonoSingleton<ShanZhiObjectPool>.ShareSingleTon.GetObjectFromPool(partPath);

        callBack?.Invoke(model, layerEnum);
    }

    public override void RecycleItemModel()
    {
        if (partModel == null)
        {
            return;
        }

        // Colors and layer are restored before pooling so the next user gets the object in its
        // earlier state; nulling partModel makes repeat calls return early.
        ResetModel();
        NGUITools.SetLayer(partModel, beforeLayer);
        MonoSingleton<ShanZhiObjectPool>.ShareSingleTon.returnObjectToPool(this.partModel);
        partModel = null;
    }

    /// <summary>
    /// Invoked after clickItemCallBack on each click, when set.
    /// </summary>
    public System.Action onGuideClicked;
}
