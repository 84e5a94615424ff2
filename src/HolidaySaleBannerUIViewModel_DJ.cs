/*
 * Replaces the UI music with the looping BGM_DJ track once the banner view shows, and restores UI
 * music when the object is destroyed.
 */
using UnityEngine;

public class HolidaySaleBannerUIViewModel_DJ : HolidaySaleBannerUIViewModel_Equipment
{
    private void OnDestroy()
    {
        mAudioService.StopBGM("BGM_DJ");
        mAudioService.PlayUIBGM();
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        mAudioService.StopUIBGM();
        mAudioService.PlayBGM("BGM_DJ", 1f, true, true, 1f);
    }
}
