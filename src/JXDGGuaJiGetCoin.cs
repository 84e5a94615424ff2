/*
 * Plays the coin pickup sound at full volume. It stops the clip first, so a repeated call restarts
 * it instead of layering it.
 */
using BrireRel;
using UnityEngine;

public class JXDGGuaJiGetCoin : MonoBehaviour
{
    private AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }
    #region 外部调用

    public void PlayCoinAudio()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio("SFX_pick_up_coin");
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_pick_up_coin", 1f, false);
    }
    #endregion
}
