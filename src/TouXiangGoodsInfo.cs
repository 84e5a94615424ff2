/*
 * Fills a model-based reward slot for a user icon: resolves the icon by sprite name, sets a fixed
 * localized name and type badge, then loads the icon prefab from the object pool under the model
 * anchor. The last applied icon is cached so that repeating the same reward skips all of this
 * work.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

/// <summary>
/// 物品图标节点类（头像）
/// </summary>
public class TouXiangGoodsInfo<IReward> : ModelGoodsInfoBase<IReward> where IReward : IRewardConfig
{
    /// <summary>
    /// The icon applied last. It is compared with each new lookup result so the model is not
    /// reloaded needlessly.
    /// </summary>
    private UserIcon data;
    public override async System.Threading.Tasks.Task SetRewardInfo(IReward reward)
    {
        var  userIcon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(reward.rewardType, true);
        //如果Id相同直接返回，不再做处理
        if (userIcon.Equals(data))
        {
            return;
        }
        data = userIcon;
        //设置名称
        SetLabGoodsName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Chest_UseICON_RewardName"));
        //设置类型显示类型图标
        SetGoodsTypeIcon("a1-touXiang",AtlasTypes.Jinx_UI_Player0824);
        //加载模型
        GameObject go = await LoadItemModel(userIcon.PrePath);
        // The new model is fetched before the old one goes back to the pool, so the old model
        // stays shown during the await.
        RecycleItemModel();
        partModel = go;
        partModel.SetActive(false);
        partModel.transform.localPosition = Vector3.zero;
        partModel.transform.localEulerAngles = Vector3.zero ;
        partModel.transform.localScale = Vector3.one;
        partModel.SetActive(true);
    }

    /// <summary>
    /// 获取模型
    /// </summary>
    /// <returns></returns>
    protected virtual async Task<GameObject> LoadItemModel(string PrePath)
    {
        GameObject model = await ObjectPool.DefaultObjectPool.GetObjectFromPool(PrePath);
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
}
