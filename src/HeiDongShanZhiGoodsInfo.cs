/*
 * Reward view that takes its part model from the pool, keyed by the part's prefab path, and
 * parents it under the model point. RecycleItemModel returns it to the same pool. After the base
 * fill, it also sets the PinJie label.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongShanZhiGoodsInfo : ShanZhiGoodsInfo<HeiDongRewardConfigBase>
{
    public override async Task SetRewardInfo(HeiDongRewardConfigBase reward)
    {
        await base.SetRewardInfo(reward);
        SetLabPinJie(reward.PinJie);
    }

    protected override async Task<GameObject> LoadItemModel(IPartData partData)
    {
        GameObject model =
            await MonoSingleton<HeiDongObjectPool>.ShareSingleTon.GetObjectFromPool(partData.PartPrefabPath);
        model.transform.parent = trfModelPoint;
        return model;
    }

    public override void RecycleItemModel()
    {
        // Nothing is returned to the pool when no model has been loaded yet.
        if (partModel != null)
        {
            MonoSingleton<HeiDongObjectPool>.ShareSingleTon.returnObjectToPool(partModel);
        }
    }
}
