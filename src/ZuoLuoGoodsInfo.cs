/*
 * Fills a model-based reward slot for a weapon: parses the weapon id from the reward type and
 * shows its localized name, grade and attack range. It then loads the weapon prefab from the pool
 * under the model anchor and places it. The last shown weapon is cached so the same reward is not
 * applied twice. A detail callback, set through SetOnClickDetailBtn, receives the weapon data
 * currently shown.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 物品图标节点类（武器）
/// </summary>
public class ZuoLuoGoodsInfo<IReward> : ZBGoodsInfoBase<IReward> where IReward : IRewardConfig
{
    [SerializeField]
    private UILabel labAtk;
    private System.Action<ZuoLuoData> mOnClickDetailBtn;
    protected ZuoLuoData data;
    private ZuoLuoManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();

    public override async System.Threading.Tasks.Task SetRewardInfo(IReward reward)
    {
        // Drops the first character of the reward type and parses the rest as an integer id, so
        // "x12" gives 12. int.Parse throws if the remainder is not numeric.
        var weaponData = mShanZhiManager.GetZuoLuoData(int.Parse(reward.rewardType.Substring(1)));
        //如果Id相同直接返回，不再做处理
        if (weaponData.Equals(data))
        {
            return;
        }

        data = weaponData;
        //设置名称
        SetLabGoodsName(
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage(data.PartName));
        //设置品阶
        SetLabPinJie(data.PinJie);
        //设置攻击力
        SetLabAtk(data.UIChuShiMeiLi,data.UITopMeiLi);
        //加载模型
        GameObject go = await LoadItemModel();
        RecycleItemModel();
        partModel = go;
        // Uses the weapon's own icon placement when it has one, and a fixed pose otherwise. Z is
        // -30 in both cases.
        if (data.Locate != null)
        {
            partModel.transform.localPosition = new Vector3(data.Locate.IconPocation.x,
                data.Locate.IconPocation.y, -30);
            partModel.transform.localEulerAngles = data.Locate.IconAngles;
            partModel.transform.localScale = data.Locate.IconScale;
        }
        else
        {
            partModel.transform.localPosition = new Vector3(0, 0, -30);
            partModel.transform.localEulerAngles = new Vector3(-73, -180, 33);
            partModel.transform.localScale = Vector3.one * 300;
        }
    }

    /// <summary>
    /// 获取模型
    /// </summary>
    /// <returns></returns>
    protected virtual async System.Threading.Tasks.Task<GameObject> LoadItemModel()
    {
        GameObject model = await ObjectPool.DefaultObjectPool.GetWeaponFromPool(data.PartPrefabPath);
        model.transform.parent = trfModelPoint;
        return model;
    }

    /// <summary>
    /// 回收物品
    /// </summary>
    public virtual void RecycleItemModel()
    {
        if (partModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(partModel);
        }
    }
    
    /// <summary>
    /// 点击武器节点详情
    /// </summary>
    private void OnClickWeaponDetailBtn()
    {
        OnClickDetailBtn();
    }

    public override void OnClickDetailBtn()
    {
        mOnClickDetailBtn?.Invoke(data);
    }

    public void SetOnClickDetailBtn(System.Action<ZuoLuoData> callback)
    {
        mOnClickDetailBtn = callback;
    }

    private void SetLabAtk(int min, int max)
    {
        // Shows the attack range as min and max separated by a slash, so 10 and 25 give "10 / 25".
        labAtk.SetTextEx($"{min} / {max}");
    }
}
