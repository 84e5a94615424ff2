/*
 * On every frame of the animator state it is attached to, stops the player's model tween and calls
 * SetPosition(true). Leaving the state calls SetLocalPostionToORiginal(true).
 */
using UnityEngine;

public class OnDiveMovePlayer : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.sharedPlayer().KillModelTween();
        Player.sharedPlayer().SetPosition(true);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.sharedPlayer().SetLocalPostionToORiginal(true);
    }
}
