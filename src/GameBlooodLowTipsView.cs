/*
 * Shows a full-screen tinted texture and a looping heartbeat sound as a low-blood warning, and
 * hides both again. The tint depends on GameGate.LockByPower.
 */
using BrireRel;

using UnityEngine;

/// <summary>
/// 血量低提示功能
/// </summary>
public class GameBlooodLowTipsView : ViewBase
{
    [SerializeField]
    private UITexture BloodTexture;
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    public void ShowLastBlood_TeXiao()
    {
        // The tint is chosen before the texture is activated, so it appears with the colour for
        // the current lock state.
        if (GameGate.LockByPower)
        {
            Color32 color32 = new(173, 75, 255, 255);
            BloodTexture.SetColorNoAlpha(color32);
        }
        else
        {
            BloodTexture.SetColorNoAlpha(Color.red);
        }
        BloodTexture.gameObject.SetActive(true);
        mAudioService.PlayLoopAudio("SFX_Heartbeat", 0.5f);
        mAudioService.SetVolumeByName("BGM_Jinx", 0.5f);
    }
    public void HideLastBlood_TeXiao()
    {
        // The heartbeat is stopped only while the texture is active, so repeated hide calls send
        // no extra stop requests.
        if (BloodTexture.gameObject.activeSelf)
        {
            BloodTexture.gameObject.SetActive(false);
            mAudioService.StopAudio("SFX_Heartbeat");
        }
    }
}
