/*
 * Hands out item view models from a serialized pool in order: GetPartItem marks the next one used
 * and advances OnShowPartItemCount, so the items before that index are the shown ones. The bulk
 * methods act only on those shown items, and ResetItems recycles them, clears the string-keyed map
 * and rewinds the count for reuse.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class ZBRowBase<TMode> : ViewBase where TMode : IZBItemUIViewModelBase
{
    [SerializeField]
    protected List<TMode> partItemList;
    public int RealIndex;

    protected int OnShowPartItemCount = 0;
    /// <summary>
    /// Throws once every pooled item is out; check HaveEmptyItem first.
    /// </summary>
    protected TMode GetPartItem()
    {
        var item = partItemList[OnShowPartItemCount++];
        item.SetOnUse(true);
        return item;
    }


    public void EnabledDrag(bool enabled)
    {
        for (int i = 0; i < OnShowPartItemCount; i++)
        {
            partItemList[i].EnabledDrag(enabled);
        }
    }
    public void EnabledBoxCollider(bool enabled)
    {
        for (int i = 0; i < OnShowPartItemCount; i++)
        {
            partItemList[i].EnabledBoxCollider(enabled);
        }
    }

    public void LoadItemModel()
    {

        for (int i = 0; i < OnShowPartItemCount; i++)
        {
            partItemList[i].LoadItemModel(LayerEnum.weaponclip);
        }
    }
    public void RecycleItemModel()
    {
        for (int i = 0; i < OnShowPartItemCount; i++)
        {
            partItemList[i].RecycleItemModel();
        }
    }
    public bool HaveEmptyItem()
    {
        return OnShowPartItemCount < partItemList.Count;
    }
    public int ItemCount()
    {

        return partItemList.Count;
    }
    /// <summary>
    /// Never filled here; only ResetItems clears it, and GetUseItems returns this live map, not a
    /// copy.
    /// </summary>
    protected Dictionary<string, TMode> mTempCurViewPartItems = new Dictionary<string, TMode>();

    public virtual void ResetItems()
    {
        for (int i = 0; i < OnShowPartItemCount; i++)
        {
            partItemList[i].RecycleItem();
        }
        mTempCurViewPartItems.Clear();
        OnShowPartItemCount = 0;
    }

    public Dictionary<string, TMode> GetUseItems()
    {
        return mTempCurViewPartItems;
    }
}
