/*
 * Listens to basic movement callbacks for the Monster on the same object and reacts only to a
 * super jump. At the jump climax it starts the descent and stops the jump animation. When the fall
 * ends it restores the monster's speed and clears isSuperjumping; the other callbacks are empty.
 */
using UnityEngine;

public class MonsterBasicMovementListener : MonoBehaviour, BaisicMovementListener
{
    private Monster mo;

    private void Start()
    {
        mo = base.transform.GetComponent<Monster>();
    }

    public void TurnOver()
    {
    }

    public void FallStart()
    {
    }

    public void FallOver()
    {
        if (mo.isSuperjumping)
        {
            mo.superJumpManager.SetSpeedToOrigin();
            mo.isSuperjumping = false;
        }
    }

    public void LandOver()
    {
    }

    public void RollOver()
    {
    }

    public void ClimbOver()
    {
    }

    public void JumpClimax()
    {
        if (mo.isSuperjumping)
        {
            mo.superJumpManager.SuperJumpDown();
            mo.monsterAnimationController.PlayStopJumpAnimation();
        }
    }

    public void TreadOver()
    {
    }

    public void ClimbStatusDefeult()
    {
    }
}
