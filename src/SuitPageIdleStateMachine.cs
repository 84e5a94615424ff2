/*
 * Same idle-state flag as the role page behaviour, but in its own static field. Each enter and
 * exit also logs the new value, so both transitions can be followed in the console.
 */
using UnityEngine;


public class SuitPageIdleStateMachine : StateMachineBehaviour
{
    public static bool S_IsOnIdleState;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        S_IsOnIdleState = true;
        Debug.Log("OnStateEnter_IsOnIdleState===" + S_IsOnIdleState);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        S_IsOnIdleState = false;
        Debug.Log("OnStateExit_IsOnIdleState===" + S_IsOnIdleState);
    }


}
