/*
 * Plays BGM_Kitten_Disco instead of the UI music after the banner shows; closing the window first
 * runs the base close, then stops that track and restores UI music.
 */
using UnityEngine;

public class HolidaySaleBannerUIViewModel_MaoMao : HolidaySaleBannerUIViewModel_Equipment
{
    public override void CloseWindow()
    {
        base.CloseWindow();
        mAudioService.StopBGM("BGM_Kitten_Disco");
        mAudioService.PlayUIBGM();
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        mAudioService.StopUIBGM();
        mAudioService.PlayBGM("BGM_Kitten_Disco", 1f, true, true, 1f);
    }
}
