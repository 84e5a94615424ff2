/*
 * Runs one preset row. InitYuSheList stores the preset and a callback, then shows the index and
 * the five part models. SaveYuSheToCurEquip overwrites the preset's ids with the currently
 * equipped parts and saves only if something changed. EquipToCurYuShe passes the preset back
 * through the stored callback. InitYuSheList must run first, because the other two use what it
 * stores.
 */
using BrireRel;
using UnityEngine;

public abstract class ShanZhiYuSheItemListUIViewModelBase<TView> : ViewModeBase<TView>
  where TView : ShanZhiYuSheItemListUIView
{
    protected ShanZhiManager dataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
        }
    }

    /// <summary>
    /// Stores the reference it is given, so SaveYuSheToCurEquip changes the caller's own object.
    /// </summary>
    protected ShanZhiYuSheData curYuSheData;

    protected System.Action<ShanZhiYuSheData> mOnClickEquipToYuShe;

    public virtual void InitYuSheList(ShanZhiYuSheData data, System.Action<ShanZhiYuSheData> callback)
    {
        mOnClickEquipToYuShe = callback;
        curYuSheData = data;

        mUIView.SetLabIndex(data.Index);

        mUIView.SetYiFuModel(curYuSheData.YiFuId);
        mUIView.SetShouTaoModel(curYuSheData.ShouTaoId);
        mUIView.SetKuZiModel(curYuSheData.KuZiId);
        mUIView.SetXieZiModel(curYuSheData.XieZiId);
        mUIView.SetFaXingModel(curYuSheData.FaXingId);
    }

    protected virtual void SaveYuSheToCurEquip()
    {
        // Gets the default equipment parts for argument 0. Each part's PartType decides which
        // preset id it is compared with.
        var allEquips = dataService.GetDefaultEquipmentParts(0);
        var needSave = false;
        // If two parts share a type, the one that comes later in Values decides the stored id.
        foreach (var part in allEquips.Values)
        {
            switch (part.PartType)
            {
                case ZBPartType.YiFu:
                    // Example: if the stored YiFuId is "a" and the equipped id is "b", needSave is
                    // set, "b" is stored and only that slot's model reloads.
                    if (!curYuSheData.YiFuId.Equals(part.UniqueId))
                    {
                        needSave = true;
                        curYuSheData.YiFuId = part.UniqueId;
                        mUIView.SetYiFuModel(curYuSheData.YiFuId);
                    }
                    break;
                case ZBPartType.ShouTao:
                    if (!curYuSheData.ShouTaoId.Equals(part.UniqueId))
                    {
                        needSave = true;
                        curYuSheData.ShouTaoId = part.UniqueId;
                        mUIView.SetShouTaoModel(curYuSheData.ShouTaoId);
                    }
                    break;

                case ZBPartType.KuZi:
                    if (!curYuSheData.KuZiId.Equals(part.UniqueId))
                    {
                        needSave = true;
                        curYuSheData.KuZiId = part.UniqueId;
                        mUIView.SetKuZiModel(curYuSheData.KuZiId);
                    }
                    break;

                case ZBPartType.XieZi:
                    if (!curYuSheData.XieZiId.Equals(part.UniqueId))
                    {
                        needSave = true;
                        curYuSheData.XieZiId = part.UniqueId;
                        mUIView.SetXieZiModel(curYuSheData.XieZiId);
                    }
                    break;
                case ZBPartType.FaXing:
                    if (!curYuSheData.FaXingId.Equals(part.UniqueId))
                    {
                        needSave = true;
                        curYuSheData.FaXingId = part.UniqueId;
                        mUIView.SetFaXingModel(curYuSheData.FaXingId);
                    }
                    break;
                // Part types other than these five are ignored.
                default:
                    break;
            }
        }

        // Saves once, after the loop, and only when at least one id was different.
        if (needSave) { dataService.SaveYuSheData(curYuSheData); }
    }

    protected virtual void EquipToCurYuShe()
    {
        // Does nothing if no callback was given.
        mOnClickEquipToYuShe?.Invoke(curYuSheData);
    }
}
