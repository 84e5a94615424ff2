/*
 * Moves its object along +Z; Move works only on its first call, and Update steps it by speed times
 * Player.dt each frame.
 */
using UnityEngine;

public class FeverAuxiliaryRoadMover : PathAwareObject
{
    float originPostionZ;
    private float moveLengh = 100;
    private bool isMoving;
    private float movingSpeed;
    private bool haveMoved;
    void Update()
    {
        if (isMoving)
        {
            this.transform.position += new Vector3(0, 0, movingSpeed * Player.dt);
            // Starts at 0 and sums the distance moved; at 100 or more it stops, but only while the
            // player has control.
            originPostionZ += movingSpeed * Player.dt;
            if (originPostionZ >= moveLengh && Player.sharedPlayer().isControl)
            {
                isMoving = false;
            }
        }
    }

    public void Move(float speed)
    {
        if (!haveMoved)
        {
            this.isMoving = true;
            this.movingSpeed = speed;
            haveMoved = true;
        }
    }
}
