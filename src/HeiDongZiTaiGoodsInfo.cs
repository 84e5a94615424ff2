/*
 * Reward view that adds a PinJie label, filled through SetPinJieLabel after the base class has set
 * up the rest of the reward.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongZiTaiGoodsInfo : ZiTaiGoodsInfo<HeiDongRewardConfigBase>
{
    [SerializeField] private UILabel labPinJie;

    public override async Task SetRewardInfo(HeiDongRewardConfigBase reward)
    {
        await base.SetRewardInfo(reward);
        SetLabPinJie(reward.PinJie);
    }


    private void SetLabPinJie(ItemPinJie pinJie)
    {
        labPinJie.SetPinJieLabel(pinJie);
    }
}
