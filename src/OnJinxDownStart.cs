/*
 * On state exit, replays "downStart" while the player still rolls and neither crashDie nor fallDie
 * is set, so the state repeats.
 */
using UnityEngine;

public class OnJinxDownStart : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.sharedPlayer().basicMovement.isRoll && !Player.sharedPlayer().crashDie &&
            !Player.sharedPlayer().fallDie)
        {
            animator.Play("downStart");
        }
    }
}
