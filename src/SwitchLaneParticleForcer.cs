/*
 * On a lane switch, sets a sideways gravity of plus or minus 4 along the player's parent's right
 * axis. It then eases that gravity linearly to zero over leftRightTime / 0.3, and Update writes it
 * into the global Physics.gravity each frame.
 */
using UnityEngine;

public class SwitchLaneParticleForcer : MonoBehaviour
{
    public float gravityX;
    public float tailStart;
    public float tailEnd;
    public float tailDuration;
    public float TailTotaltime;


    private float maxForceLeftRight = 4f;
    private float timeFactor = 0.3f;

    public void startTweenTailGravityX(float _TailTotaltime, float _tailEnd)
    {
        tailStart = gravityX;
        tailEnd = _tailEnd;
        // A tailDuration of 0 starts the tween, and -1 marks it as finished.
        tailDuration = 0;
        TailTotaltime = _TailTotaltime;
    }

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
    }

    void Update()
    {
        // Replaces the whole gravity vector, so the result points only along that axis. It uses
        // the value from the previous frame's tween step.
        Physics.gravity = Player.sharedPlayer().transform.parent.right.normalized * gravityX;

        if (tailDuration >= 0)
        {
            tailDuration += Player.dt;
            // Example: with leftRightTime 0.3 the total is 1 second, so after 0.5 s gravityX = 4 +
            // (0 - 4) * 0.5 = 2.
            var tween = tailDuration / TailTotaltime;
            gravityX = tailStart + (tailEnd - tailStart) * (tween);

            // The last frame step can push tween past 1, so this snaps to tailEnd and stops the
            // tween.
            if (tween >= 1)
            {
                gravityX = tailEnd;
                tailDuration = -1;
            }
        }
    }

    void onSwitchLeft()
    {
        gravityX = maxForceLeftRight;
        startTweenTailGravityX(Player.sharedPlayer().leftRightTime / timeFactor, 0);
    }

    void onSwitchRight()
    {
        gravityX = -(maxForceLeftRight);
        startTweenTailGravityX(Player.sharedPlayer().leftRightTime / timeFactor, 0);
    }
}
