/*
 * Fills a goods-detail view from a reward. It looks up the part by the lower-cased reward type,
 * writes the name, grade and slot icon, loads the model from the object pool and places it, then
 * caches what the detail button will show. SetOnClickDetailBtn supplies the receiver, and
 * OnClickDetailBtn hands it either the single part or the whole set cached by the last
 * SetRewardInfo.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

/// <summary>
/// 衣服、发型的详情：名称、品阶、部位图标和模型，可以点开整套的预览
/// </summary>
public class ShanZhiGoodsInfoUIViewModel : GoodsInfoUIViewModel<ModelGoodsInfoUIView>
{
    private Action<Dictionary<ZBPartType, IPartData>, string> mOnClickDetailBtn;
    private Dictionary<ZBPartType, IPartData> YuLanNameData;
    private string YuLanName;
    private IPartData data;

    private ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();

    public override async Task SetRewardInfo(JinxReward reward)
    {
        var partData = mShanZhiManager.GetPartDataByPartId(reward.rewardType.ToLower());
        //如果Id相同直接返回，不再做处理
        if (partData.Equals(data))
        {
            return;
        }
        // Assigned before the model load awaits, so a second call for the same part during loading
        // returns early instead of loading it twice.
        data = partData;
        mUIView.SetLabGoodsName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(partData.PartName));
        mUIView.SetLabPinJie(partData.PinJie);
        SetGoodsTypeIcon(partData.PartType);
        // Execution pauses here; the name, grade and icon above are already shown while the model
        // loads.
        GameObject model = await ObjectPool.DefaultObjectPool.GetObjectFromPool(partData.PartPrefabPath);
        // Hair uses a fixed transform. Other parts use their Locate x and y with z at -30, and
        // parts without Locate fall back to a default pose.
        if (partData.PartType == ZBPartType.FaXing)
        {
            mUIView.ShowModel(model, new Vector3(-4.8f, -8.2f, -3.7f), new Vector3(0, 30, 0), Vector3.one * 3.2f);
        }
        else if (partData.Locate != null)
        {
            mUIView.ShowModel(model, new Vector3(partData.Locate.IconPocation.x, partData.Locate.IconPocation.y, -30),
                partData.Locate.IconAngles, partData.Locate.IconScale);
        }
        else
        {
            mUIView.ShowModel(model, new Vector3(0, 0, -30), new Vector3(-73, -180, 33), Vector3.one * 300);
        }
        CacheYuLanData(partData);
    }

    /// <summary>缓存点开预览时展示的整套数据</summary>
    private void CacheYuLanData(IPartData partData)
    {
        // A negative ShanZhiId means the part belongs to no set, so the preview shows only this
        // part under its own name.
        if (partData.ShanZhiId < 0)
        {
            YuLanNameData = new Dictionary<ZBPartType, IPartData> { { partData.PartType, partData } };
            YuLanName = partData.PartName;
        }
        else
        {
            var shanZhiData = mShanZhiManager.GetShanZhiData(partData.ShanZhiId);
            // Every part of the set is keyed by its slot, and the set's name becomes the title.
            YuLanNameData = shanZhiData.PartDataList.ToDictionaryEx(x => x.PartType, x => x);
            YuLanName = shanZhiData.EquipmentName;
        }
    }

    private void SetGoodsTypeIcon(ZBPartType partType)
    {
        // Part types not listed here keep whatever icon was set before.
        switch (partType)
        {
            case ZBPartType.YiFu:
                mUIView.SetGoodsTypeIcon("a1-yifu", AtlasTypes.Jinx_UI_Player0824);
                break;
            case ZBPartType.ShouTao:
                mUIView.SetGoodsTypeIcon("a1-shou", AtlasTypes.Jinx_UI_Player0824);
                break;
            case ZBPartType.KuZi:
                mUIView.SetGoodsTypeIcon("a1-kuzi", AtlasTypes.Jinx_UI_Player0824);
                break;
            case ZBPartType.XieZi:
                mUIView.SetGoodsTypeIcon("a1-xiezi", AtlasTypes.Jinx_UI_Player0824);
                break;
            case ZBPartType.FaXing:
                mUIView.SetGoodsTypeIcon("a1-maozi", AtlasTypes.Jinx_UI_Player0824);
                break;
        }
    }

    public void SetModelLayer(LayerEnum layerEnum)
    {
        mUIView.SetModelLayer(layerEnum);
    }

    public void SetOnClickDetailBtn(Action<Dictionary<ZBPartType, IPartData>, string> callback)
    {
        mOnClickDetailBtn = callback;
    }

    public override void OnClickDetailBtn()
    {
        // Before any SetRewardInfo has run, both values are null and are passed as null.
        mOnClickDetailBtn?.Invoke(YuLanNameData, YuLanName);
    }
}
