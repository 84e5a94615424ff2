/*
 * Adds a serialized model anchor transform and a slot for the currently loaded model to the goods
 * base.
 */
using BrireRel;
using UnityEngine;
using Task = System.Threading.Tasks.Task;

/// <summary>
/// 模型物品基类
/// </summary>
/// <typeparam name="IReward"></typeparam>
public abstract class ModelGoodsInfoBase<IReward> : GoodsInfoBase<IReward> where IReward : IRewardConfig
{
    [SerializeField]
    protected Transform trfModelPoint;
    protected GameObject partModel;
}
