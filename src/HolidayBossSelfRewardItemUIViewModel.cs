/*
 * Sets the highlight to layer 29, including its children, on init. On each config it shows the
 * super frame for big rewards and the normal frame otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(HolidayBossSelfRewardItemUIView))]
public class HolidayBossSelfRewardItemUIViewModel : HolidayBossRewardItemMode<HolidayBossSelfRewardItemUIView>
{
    protected override void OnInite()
    {
        base.OnInite();
        mUIView.SetSuperGiftGuangLayer(29,true);
    }

    public override void SetConfig(HolidayBossRewardConfig config)
    {
        base.SetConfig(config);
        mUIView.ShowGobjSuper(config.IsBig);
        mUIView.ShowGobjNormal(!config.IsBig);
    }
}
