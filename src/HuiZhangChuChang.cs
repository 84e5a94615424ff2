/*
 * Plays fixed sound effects through the audio service, which the property looks up from the shared
 * factory on every access. Each method plays one or two clips by name, at volume 0.6 or 1.0, with
 * false as the third argument.
 */
using UnityEngine;

public class HuiZhangChuChang : MonoBehaviour
{
    AudioService audioService =>JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    void SfxKeji()
    {
        audioService.PlaytAudio("KejiTaskIn", 0.6f, false);
    }

    void SfxTaskIn()
    {
        audioService.PlaytAudio("SFX_TaskIn", 0.6f, false);
    }

    void SfxHuiZhangChange()
    {
        audioService.PlaytAudio("SFX_HuiZhangBigChange", 1.0f, false);
        audioService.PlaytAudio("SFX_AttackKeji1", 1.0f, false);
    }

    void SfxHuiZhangChangeStp1()
    {
        audioService.PlaytAudio("SFX_Buy_Succeed", 1.0f, false);
    }

    void SfxHuiZhangChangeStp2()
    {
        audioService.PlaytAudio("SFX_ElectircSword_Attack", 1.0f, false);
        audioService.PlaytAudio("SFX_Attack1", 1.0f, false);
    }
}
