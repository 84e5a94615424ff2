/*
 * A daily-ad version of the YR sale item view. It switches between a buy button and a got button,
 * and hides any extra-reward slot whose count does not parse to a positive number.
 */
using BrireRel;
using UnityEngine;

public class JinxMarketYRDailyAdItem : JinxMarketYRSaleItem
{
    [SerializeField] private GameObject BuyButton;
    [SerializeField] private GameObject GotButton;

    public void RefreshBuyButton(bool canBuy)
    {
        BuyButton.SetActiveEx(canBuy);
        GotButton.SetActiveEx(!canBuy);
    }

    public override void SetExtraReward1(string sprName, AtlasTypes atlasTypes, string count)
    {
        base.SetExtraReward1(sprName, atlasTypes, count);
        // The base class fills the slot first, and this line then hides it for a count such as
        // "0", so only positive counts stay visible.
        ExtraReward1.SetActiveEx(IntTool.Parse(count) > 0);
    }

    public override void SetExtraReward2(string sprName, AtlasTypes atlasTypes, string count)
    {
        base.SetExtraReward2(sprName, atlasTypes, count);
        ExtraReward2.SetActiveEx(IntTool.Parse(count) > 0);
    }
}
