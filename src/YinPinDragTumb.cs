/*
 * Plays a configured clip through the audio service when a press on this object ends, either as a
 * sound effect or as voice.
 */
using UnityEngine;

public class YinPinDragTumb : MonoBehaviour
{
    [SerializeField] private PlayType _playType;
    [SerializeField] private string soundName;

    private void OnPress(bool isPressed)
    {
        // Press-down is ignored, so playback happens only on release.
        if (isPressed)
        {
            return;
        }
        switch (_playType)
        {
            case PlayType.Sound:
                JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYinXiao(soundName, 1f);
                break;
            case PlayType.PeiYin:
                JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYuYin(soundName, 1f);
                break;
        }
    }

    private enum PlayType
    {
        Sound = 0,
        PeiYin = 1
    }
}
