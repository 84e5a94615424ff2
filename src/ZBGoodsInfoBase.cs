using BrireRel;
using UnityEngine;

/// <summary>
/// 装备物品基类
/// </summary>
/// <typeparam name="IReward"></typeparam>
public abstract class ZBGoodsInfoBase<IReward> : ModelGoodsInfoBase<IReward> where IReward : IRewardConfig
{
    [SerializeField]
    private UILabel labPinJie;

    public abstract void OnClickDetailBtn();

    /// <summary>
    /// 设置、模型Layer
    /// </summary>
    public void SetModelLayer(LayerEnum layerEnum)
    {
        NGUITools.SetLayer(partModel,(int)layerEnum);
    }
    /// <summary>
    /// 设置品阶
    /// </summary>
    /// <param name="pinJie"></param>
    protected void SetLabPinJie(ItemPinJie pinJie)
    {
        labPinJie.SetPinJieLabel(pinJie);
    }
}
