/*
 * Shows a reward's model under a fixed anchor point in the goods detail view, one model at a time.
 * A new model replaces the previous one and sends it back to the object pool, and its layer can be
 * changed afterwards.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 用模型展示道具的道具详情界面（武器、衣服、头像）
/// </summary>
public class ModelGoodsInfoUIView : GoodsInfoUIView
{
    [SerializeField]
    private Transform trfModelPoint;

    [SerializeField]
    private UILabel labPinJie;

    private GameObject partModel;

    public void SetLabPinJie(ItemPinJie pinJie)
    {
        labPinJie.SetPinJieLabel(pinJie);
    }

    /// <summary>
    /// 把新加载的模型挂到模型点上摆好，原来的模型回收到对象池
    /// </summary>
    public void ShowModel(GameObject model, Vector3 localPosition, Vector3 localEulerAngles, Vector3 localScale)
    {
        // The local position, rotation and scale set below are all relative to this anchor point.
        model.transform.parent = trfModelPoint;
        RecycleItemModel();
        partModel = model;
        partModel.transform.localPosition = localPosition;
        partModel.transform.localEulerAngles = localEulerAngles;
        partModel.transform.localScale = localScale;
    }

    public void RecycleItemModel()
    {
        if (partModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(partModel);
            partModel = null;
        }
    }

    public void SetModelLayer(LayerEnum layerEnum)
    {
        // Only meaningful after ShowModel, since RecycleItemModel leaves no model to change.
        NGUITools.SetLayer(partModel, (int)layerEnum);
    }
}
