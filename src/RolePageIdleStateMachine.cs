/*
 * Sets a static flag to true while an animator is in a state using this behaviour, and to false on
 * exit. The flag is shared by all instances, so the latest enter or exit decides it.
 */
using UnityEngine;


public class RolePageIdleStateMachine : StateMachineBehaviour
{
    public static bool S_IsOnIdleState;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        S_IsOnIdleState = true;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        S_IsOnIdleState = false;
    }


}
