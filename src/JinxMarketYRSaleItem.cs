/*
 * View for a YR sale item. On top of the base sale view it adds a yurenbi count label and two
 * extra-reward slots, each filled from a sprite name, an atlas and a count text.
 */
using BrireRel;
using UnityEngine;

public class JinxMarketYRSaleItem : HuoDongSaleWithRMBUIView
{
    [SerializeField] private UILabel LabYuRenBiCount;

    [SerializeField] protected UISprLabView ExtraReward1;
    [SerializeField] protected UISprLabView ExtraReward2;

    public void SetYuRenCoinCount(string count)
    {
        LabYuRenBiCount.SetTextEx(count);
    }

    /// <summary>
    /// This is virtual so that subclasses can apply visibility rules after the slot has been
    /// filled.
    /// </summary>
    public virtual void SetExtraReward1(string sprName, AtlasTypes atlasTypes, string count)
    {
        ExtraReward1.SetSprite(sprName, atlasTypes);
        ExtraReward1.SetUILabel(count);
    }

    public virtual void SetExtraReward2(string sprName, AtlasTypes atlasTypes, string count)
    {
        ExtraReward2.SetSprite(sprName, atlasTypes);
        ExtraReward2.SetUILabel(count);
    }
}
