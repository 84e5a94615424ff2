/*
 * Highlights this item-grade tag when the chosen tag equals it; a null choice matches none.
 */
using BrireRel;
using UnityEngine;

public class HeiDongRewardPinJieTag : HeiDongRewardTagBase<ItemPinJie>
{
    public override void SetOnChooseTag(ItemPinJie? chooseTag)
    {
        tagWidget.SetColorEx(chooseTag == this.rewardTag ? choodeColor : notChoodeColor);
    }
}
