/*
 * Reward view that, after the base fill, writes the PinJie text and tints a widget with its
 * colour. Its model comes from the pool by the given prefab path and is parented under the model
 * point. RecycleItemModel returns partModel to that pool when one exists.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongTouXiangGoodsInfo : TouXiangGoodsInfo<HeiDongRewardConfigBase>
{
    [SerializeField] private UILabel labPinJie;
    [SerializeField] private UIWidget colorPinJie;

    public override async Task SetRewardInfo(HeiDongRewardConfigBase reward)
    {
        await base.SetRewardInfo(reward);
        SetLabPinJie(reward.PinJie);
        SetPinJieColor(reward.PinJie.GetPinJieLabColor());
    }

    protected override async Task<GameObject> LoadItemModel(string PrePath)
    {
        GameObject model =
            await MonoSingleton<HeiDongObjectPool>.ShareSingleTon.GetObjectFromPool(PrePath);
        // Assigning transform.parent keeps the object's world position; only the parent changes
        // here.
        model.transform.parent = trfModelPoint;
        return model;
    }

    public override void RecycleItemModel()
    {
        if (partModel != null)
        {
            MonoSingleton<HeiDongObjectPool>.ShareSingleTon.returnObjectToPool(partModel);
        }
    }


    private void SetPinJieColor(Color32 color)
    {
        colorPinJie.SetColorEx(color);
    }

    private void SetLabPinJie(ItemPinJie pinJie)
    {
        labPinJie.SetTextEx(pinJie);
    }
}
