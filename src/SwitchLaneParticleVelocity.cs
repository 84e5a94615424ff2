/*
 * Listens for in-game left and right lane switch notifications. On each switch it sets the public
 * gravityX and forceX values to a signed maximum and tweens both linearly back to zero. A left
 * switch gives positive values and a right switch gives negative ones.
 */
using UnityEngine;
using DG.Tweening;

public class SwitchLaneParticleVelocity : MonoBehaviour
{
    public float maxForceLeftRight = 15.0f;
    public float gravityX;

    public float maxForceX = 15.0f;
    public float forceX;

    public float maxAngleUpwards = 15.0f;

    public float timeFactor = 3.0f;

	void Start ()
	{
        // Registration happens in Start, so the component misses any switch that fires before
        // Start runs.
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
	}

    void onSwitchLeft()
    {
        gravityX = maxForceLeftRight;

        Sequence sequence = DOTween.Sequence();
        // Duration is the player's leftRightTime divided by timeFactor. For example, if
        // leftRightTime is 0.3 and timeFactor is 3, gravityX fades to zero in 0.1 seconds.
        sequence.Append(DOTween.To(() => gravityX, x => gravityX = x, 0.0f, Player.sharedPlayer().leftRightTime / timeFactor).SetEase(Ease.Linear));
        sequence.Play();


        forceX = maxForceX;

        // forceX gets its own sequence with the same duration and ease, so it reaches zero
        // together with gravityX.
        Sequence sequenceX = DOTween.Sequence();
        sequenceX.Append(DOTween.To(() => forceX, x => forceX = x, 0.0f, Player.sharedPlayer().leftRightTime / timeFactor).SetEase(Ease.Linear));
        sequenceX.Play();
    }

    void onSwitchRight()
    {
        // Mirror of onSwitchLeft with negated starting values.
        gravityX = -maxForceLeftRight;

        Sequence sequence = DOTween.Sequence();
        sequence.Append(DOTween.To(() => gravityX, x => gravityX = x, 0.0f, Player.sharedPlayer().leftRightTime / timeFactor).SetEase(Ease.Linear));
        sequence.Play();


        forceX = -maxForceX;

        Sequence sequenceX = DOTween.Sequence();
        sequenceX.Append(DOTween.To(() => forceX, x => forceX = x, 0.0f, Player.sharedPlayer().leftRightTime / timeFactor).SetEase(Ease.Linear));
        sequenceX.Play();
    }
}
