/*
 * Highlights this item-type tag when the chosen tag equals it; a null choice matches none.
 */
using BrireRel;
using UnityEngine;

public class HeiDongRewardRewardTypeTag : HeiDongRewardTagBase<ItemTag>
{
    public override void SetOnChooseTag(ItemTag? chooseTag)
    {
        tagWidget.SetColorEx(chooseTag == this.rewardTag ? choodeColor : notChoodeColor);
    }
}
