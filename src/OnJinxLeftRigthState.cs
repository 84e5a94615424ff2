/*
 * Attaches to an animator state but overrides enter and exit with empty bodies, so it does
 * nothing.
 */
using UnityEngine;

public class OnJinxLeftRigthState : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
