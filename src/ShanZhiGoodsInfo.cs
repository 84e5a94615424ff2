/*
 * Shows one clothing or hairstyle part reward. It looks the part up by its lowercased reward id,
 * fills in the name, grade and type icon, loads the part's model from the shared pool under the
 * model point, and caches preview data for the detail button. The field data holds the part most
 * recently asked for, and it is checked after every await. If a slower earlier load finishes after
 * a newer request, its model goes back to the pool and its preview data is not cached. The manager
 * supplies the detail callback, which receives the cached part dictionary and name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

/// <summary>
/// 物品图标节点类（衣服）
/// </summary>
public class ShanZhiGoodsInfo<IReward> : ZBGoodsInfoBase<IReward> where IReward : IRewardConfig
{
    /// <summary>
    /// Only the latest callback is kept; each set replaces the previous one.
    /// </summary>
    private System.Action<Dictionary<ZBPartType, IPartData>, string> mOnClickDetailBtn;

    /// <summary>
    /// Preview parts keyed by part type, plus the name shown for them. Both are filled only after a
    /// model load completes for the current part.
    /// </summary>
    private Dictionary<ZBPartType, IPartData> YuLanNameData;
    private string YuLanName;
    private IPartData data;
    private ShanZhiManager mShanZhiManager =>
        JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();

    public override async System.Threading.Tasks.Task SetRewardInfo(IReward reward)
    {
        // The reward type is lowercased before it is used as the part id.
        var  partData = mShanZhiManager.GetPartDataByPartId(reward.rewardType.ToLower());
        //如果Id相同直接返回，不再做处理
        if (partData.Equals(data))
        {
            return;
        }
        // Set before any await, so a newer call overwrites it and earlier calls can detect that
        // they are stale.
        data = partData;
        //设置名称
        SetLabGoodsName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(partData.PartName));
        //设置品阶
        SetLabPinJie(partData.PinJie);
        //设置类型显示类型图标
        SetGoodsTypeIcon(partData);
        //加载模型
        await SetItemModel(partData);
        // Example: reward A starts loading, then reward B sets data to B. When A's load ends, the
        // model is pooled and A stops here, so the preview stays B's.
        if (!partData.Equals(data))
        {
            return;
        }
        //缓存预览数据
        CacheYuLanData(partData);
    }

    /// <summary>
    /// 获取模型
    /// </summary>
    /// <param name="partData"></param>
    /// <returns></returns>
    protected virtual async Task<GameObject> LoadItemModel(IPartData partData)
    {
        // Assigning parent keeps the world position, but SetItemModel then sets the local
        // position, rotation and scale, so the final placement is local to the model point.
        GameObject model = await ObjectPool.DefaultObjectPool.GetObjectFromPool(partData.PartPrefabPath);
        model.transform.parent = trfModelPoint;
        return model;
    }

    /// <summary>
    /// 回收物品
    /// </summary>
    public virtual void RecycleItemModel()
    {
        // Returns the currently displayed model, if there is one, to the shared pool.
        if (partModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(partModel);
        }
    }

    /// <summary>
    /// 加载模型展示到界面上
    /// </summary>
    /// <param name="partData"></param>
    /// <returns></returns>
    private async Task SetItemModel(IPartData partData)
    {
        GameObject go = await LoadItemModel(partData);
        // A model loaded for a part that is no longer current goes straight back to the pool.
        if (!partData.Equals(data))
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(go);
            return;
        }
        // The old model is recycled only after the new one is confirmed current, so it stays
        // visible while the new one loads.
        RecycleItemModel();
        partModel = go;
        // Hairstyles use a fixed pose. Other parts take it from their Locate config, or from the
        // default below.
        if (partData.PartType == ZBPartType.FaXing) {
            partModel.transform.localPosition = new Vector3(-4.8f, -8.2f, -3.7f);
            partModel.transform.localEulerAngles = new Vector3(0, 30, 0);
            partModel.transform.localScale = Vector3.one * 3.2f;
        } else {
            if (partData.Locate != null)
            {
                // Only x and y come from the config; z is always -30.
                partModel.transform.localPosition = new Vector3(partData.Locate.IconPocation.x,
                    partData.Locate.IconPocation.y, -30);
                partModel.transform.localEulerAngles = partData.Locate.IconAngles;
                partModel.transform.localScale = partData.Locate.IconScale;
            }
            else
            {
                // Default pose for parts with no Locate config.
                partModel.transform.localPosition = new Vector3(0, 0, -30);
                partModel.transform.localEulerAngles = new Vector3(-73, -180, 33);
                partModel.transform.localScale = Vector3.one * 300;
            }
        }
    }

    /// <summary>
    /// 缓存预览展示配置数据
    /// </summary>
    /// <param name="partData"></param>
    private void CacheYuLanData(IPartData partData)
    {
        YuLanNameData = new Dictionary<ZBPartType, IPartData>();

        // A negative ShanZhiId marks a part that is not in any set, so the preview shows just that
        // part under its own name. Otherwise the preview shows all parts of the set, keyed by part
        // type, under the set's equipment name.
        if (partData.ShanZhiId < 0)
        {
            YuLanNameData.Add(partData.PartType, partData);
            YuLanName = partData.PartName;
        }
        else
        {
            
            var shanZhiData = mShanZhiManager.GetShanZhiData(partData.ShanZhiId);

            YuLanNameData = shanZhiData.PartDataList.ToDictionaryEx(x => x.PartType, x => x);                                                      
            YuLanName = shanZhiData.EquipmentName;
        }
    }

    /// <summary>
    /// 设置类型图标
    /// </summary>
    /// <param name="partData"></param>
    private void SetGoodsTypeIcon(IPartData partData)
    {
        // Part types not listed here set no icon and leave the current one in place.
        switch (partData.PartType)
        {
            case ZBPartType.YiFu:
                //衣服图标
                SetGoodsTypeIcon("a1-yifu", AtlasTypes.Jinx_UI_Player0824);
                break;
            case ZBPartType.ShouTao:
                SetGoodsTypeIcon("a1-shou", AtlasTypes.Jinx_UI_Player0824);
                //手套图标
                break;
            case ZBPartType.KuZi:
                //裤子图标
                SetGoodsTypeIcon("a1-kuzi", AtlasTypes.Jinx_UI_Player0824);
                break;
            case ZBPartType.XieZi:
                //鞋子图标
                SetGoodsTypeIcon("a1-xiezi", AtlasTypes.Jinx_UI_Player0824);
                break;
            case ZBPartType.FaXing:
                //帽子图标
                SetGoodsTypeIcon("a1-maozi", AtlasTypes.Jinx_UI_Player0824);
                break;
        }
    }

    public override void OnClickDetailBtn()
    {
        // Both values are null until the first load for this view completes.
        mOnClickDetailBtn?.Invoke(YuLanNameData, YuLanName);
    }

    public void SetOnClickDetailBtn(System.Action<Dictionary<ZBPartType, IPartData>, string> callback)
    {
        mOnClickDetailBtn = callback;
    }
}
