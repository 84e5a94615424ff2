/*
 * While the attached animator state runs, each frame where the player's vertical velocity is at
 * most 1 kills the model tween and calls SetPosition(false). Leaving the state always calls
 * SetLocalPostionToORiginal(false).
 */
using UnityEngine;

public class OnSwitchToJumpDown : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.sharedPlayer().basicMovement.GetVelocityY() <= 1)
        {
            Player.sharedPlayer().KillModelTween();
            Player.sharedPlayer().SetPosition(false);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.sharedPlayer().SetLocalPostionToORiginal(false);
    }
}
