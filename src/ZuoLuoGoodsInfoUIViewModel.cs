/*
 * SetRewardInfo turns a reward into weapon data, fills the view's name, grade and attack labels,
 * then loads the weapon model from the pool and places it. OnClickDetailBtn passes the last shown
 * data to the callback set through SetOnClickDetailBtn.
 */
using System;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

/// <summary>
/// 武器的详情：名称、品阶、攻击力和武器模型，可以点开武器详情
/// </summary>
public class ZuoLuoGoodsInfoUIViewModel : GoodsInfoUIViewModel<ZuoLuoGoodsInfoUIView>
{
    private Action<ZuoLuoData> mOnClickDetailBtn;
    private ZuoLuoData data;

    public override async Task SetRewardInfo(JinxReward reward)
    {
        // The first character of the reward type is dropped and the rest is parsed as the weapon
        // id, so "X12" gives 12. int.Parse throws if the rest is not a number.
        var weaponData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService()
            .GetZuoLuoData(int.Parse(reward.rewardType.Substring(1)));
        //如果Id相同直接返回，不再做处理
        if (weaponData.Equals(data))
        {
            return;
        }
        data = weaponData;
        mUIView.SetLabGoodsName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(data.PartName));
        mUIView.SetLabPinJie(data.PinJie);
        mUIView.SetLabAtk(data.UIChuShiMeiLi, data.UITopMeiLi);
        GameObject model = await ObjectPool.DefaultObjectPool.GetWeaponFromPool(data.PartPrefabPath);
        // Without a Locate entry, the model gets a fixed position, rotation and scale. z is -30 in
        // both branches.
        if (data.Locate != null)
        {
            mUIView.ShowModel(model, new Vector3(data.Locate.IconPocation.x, data.Locate.IconPocation.y, -30),
                data.Locate.IconAngles, data.Locate.IconScale);
        }
        else
        {
            mUIView.ShowModel(model, new Vector3(0, 0, -30), new Vector3(-73, -180, 33), Vector3.one * 300);
        }
    }

    public void SetModelLayer(LayerEnum layerEnum)
    {
        mUIView.SetModelLayer(layerEnum);
    }

    public void SetOnClickDetailBtn(Action<ZuoLuoData> callback)
    {
        mOnClickDetailBtn = callback;
    }

    public override void OnClickDetailBtn()
    {
        mOnClickDetailBtn?.Invoke(data);
    }
}
