/*
 * Normal reward view. After the awaited base fill, it writes the reward's PinJie as text and tints
 * a widget with the colour that PinJie maps to.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongNormalGoodsInfo : NormalGoodsInfo<HeiDongRewardConfigBase>
{
    [SerializeField] private UILabel labPinJie;
    [SerializeField] private UIWidget colorPinJie;

    public override async Task SetRewardInfo(HeiDongRewardConfigBase reward)
    {
        await base.SetRewardInfo(reward);
        SetLabPinJie(reward.PinJie);
        SetPinJieColor(reward.PinJie.GetPinJieLabColor());
    }

    private void SetPinJieColor(Color32 color)
    {
        colorPinJie.SetColorEx(color);
    }

    private void SetLabPinJie(ItemPinJie pinJie)
    {
        labPinJie.SetTextEx(pinJie);
    }
}
