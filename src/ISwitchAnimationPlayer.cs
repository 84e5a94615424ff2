/*
 * Exposes an Animator and a call to reset its runtime animator.
 */
using UnityEngine;
public interface ISwitchAnimationPlayer
{
    Animator objAnimator { get; }
    void ResetRuntimeAnimator();
}
