/*
 * Drives the 3-2-1 countdown display. For a count of 3, 2 or 1 it restarts the matching voice clip
 * at volume 0.6 and shows only the matching digit object.
 */
using BrireRel;
using UnityEngine;

public class JXDGBaoZou321DaoJiShiView : ViewBase
{
    [SerializeField] private GameObject _gobjOne;
    [SerializeField] private GameObject _gobjTwo;
    [SerializeField] private GameObject _gobjThree;

    private AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }
    #region 外部调用

    public void SetDaoJiShiShow(int LeftTimes)
    {
        switch (LeftTimes)
        {
            case 3:
                // The clip is stopped before it plays, so showing the same count twice restarts it
                // instead of layering a second copy.
                mAudioService.StopAudio("TimeVo3");
                mAudioService.PlaytAudio("TimeVo3", 0.6f, false);
                break;
            case 2:
                mAudioService.StopAudio("TimeVo2");
                mAudioService.PlaytAudio("TimeVo2", 0.6f, false);
                break;
            case 1:
                mAudioService.StopAudio("TimeVo1");
                mAudioService.PlaytAudio("TimeVo1", 0.6f, false);
                break;
        }
        // Any other value, such as 0, plays no clip and hides all three digits.
        UIViewEx.SetActiveEx(_gobjOne, LeftTimes == 1);
        UIViewEx.SetActiveEx(_gobjTwo, LeftTimes == 2);
        UIViewEx.SetActiveEx(_gobjThree, LeftTimes == 3);
    }
    #endregion

}
