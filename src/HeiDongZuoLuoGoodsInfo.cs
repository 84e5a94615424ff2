/*
 * Reward view whose model comes from the pool's weapon getter, keyed by the base data's prefab
 * path, and goes back to the same pool on recycle. The PinJie label is set after the base fill.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongZuoLuoGoodsInfo : ZuoLuoGoodsInfo<HeiDongRewardConfigBase>
{
    public override async Task SetRewardInfo(HeiDongRewardConfigBase reward)
    {
        await base.SetRewardInfo(reward);
        SetLabPinJie(reward.PinJie);
    }

    protected override async Task<GameObject> LoadItemModel()
    {
        GameObject model =
            await MonoSingleton<HeiDongObjectPool>.ShareSingleTon.GetWeaponFromPool(data.PartPrefabPath, true, false);
        model.transform.parent = trfModelPoint;
        return model;
    }

    public override void RecycleItemModel()
    {
        // Guards against recycling before any model was loaded.
        if (partModel != null)
        {
            MonoSingleton<HeiDongObjectPool>.ShareSingleTon.returnObjectToPool(partModel);
        }
    }
}
