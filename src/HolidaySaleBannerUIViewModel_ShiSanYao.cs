/*
 * After the banner shows, calls the audio service's delayed-playback method with the SFX_Dasixi
 * effect and the BGM_UIJinx track.
 */
using BrireRel;
using UnityEngine;

public class HolidaySaleBannerUIViewModel_ShiSanYao : HolidaySaleBannerUIViewModel_Equipment
{
    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        mAudioService.PlayAudioDelayResuceBGM("SFX_Dasixi", 1f, "BGM_UIJinx", 1f);
    }
}
