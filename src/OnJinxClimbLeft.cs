/*
 * Starts the looping climb sound and a climb particle when its animator state is entered, at most
 * once until the state exits.
 */
using UnityEngine;

public class OnJinxClimbLeft : StateMachineBehaviour
{
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    bool isEnter = false;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!isEnter)
        {
            mAudioService.PlayLoopAudio("SFX_Climb");
            Player.sharedPlayer().particleActiveManager.CreateClimbParticle(true);
            isEnter = true;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clearing the guard lets the next entry play the effects again.
        isEnter = false;
    }
}
