/*
 * Reward tip view that, each time it is shown, restarts its TaskReward animation from the
 * beginning and plays the SFX_GetBag sound once without looping.
 */
using UnityEngine;
using BrireRel;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class GameGetRewardTipsView : UISprLabView{

    [SerializeField]
    private Animation Anima;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    public override void DoShow()
    {
        base.DoShow();
        Anima.Stop("TaskReward");
        Anima.Play("TaskReward");
        mAudioService.PlaytAudio("SFX_GetBag", 1f, false);
    }
}
