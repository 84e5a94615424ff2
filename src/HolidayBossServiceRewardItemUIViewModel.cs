/*
 * After the base config is applied, writes the config's Cost value into the item's description
 * label as text.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HolidayBossServiceRewardItemUIView))]
public class
    HolidayBossServiceRewardItemUIViewModel : HolidayBossRewardItemMode<HolidayBossServiceRewardItemUIView>
{
    public override void SetConfig(HolidayBossRewardConfig config)
    {
        base.SetConfig(config);
        mUIView.SetRewardDescrib($"{config.Cost}");
    }
}
