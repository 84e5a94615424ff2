/*
 * On each state entry, starts the looping climb sound and a climb particle, passing false where
 * OnJinxClimbLeft passes true.
 */
using UnityEngine;

public class OnJinxClimbRight : StateMachineBehaviour
{
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mAudioService.PlayLoopAudio("SFX_Climb");
        Player.sharedPlayer().particleActiveManager.CreateClimbParticle(false);
    }
}
