/*
 * Bobs the object up and down in local space, scaling each step by the player's frame delta and
 * clock scale.
 */
using UnityEngine;

public class UpAndDown : MonoBehaviour
{
    float speed = 1.0f;
    float maxOffset = 0.3f;
    bool isMovingUp;
    void Update ()
    {
        transform.Translate(0, speed * Player.dt * Player.sharedPlayer().clockScale * (isMovingUp?1:-1), 0, Space.Self);
        // The move happens before the check, so y can overshoot ±0.3 by one frame's step before
        // the direction flips.
        if (transform.localPosition.y >= maxOffset)
        {
            isMovingUp = false;
        }
        else if (transform.localPosition.y < -maxOffset)
        {
            isMovingUp = true;
        }
	}
}
