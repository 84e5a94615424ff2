/*
 * Moves the object by a random offset along its own right axis (leftX to rightX) and forward axis
 * (-randomZ to randomZ), at Start and on each pool Reset.
 */
using UnityEngine;

public class RandomLocationPlacer : PoolObjectBehavior
{
    public float leftX = 0;
    public float rightX = 0;
    public float randomZ = 0;

    void Start()
    {
        Reset(null, null);
    }

    public override void Reset(Transform bornTransform, Transform localTransform)
    {
        float x = Random.Range(leftX, rightX);
        float z = Random.Range(-randomZ, randomZ);
        Vector3 pos = transform.position;
        Debug.LogWarning("z " + z);
        // The offset is added to the current position, so each Reset moves on from where the
        // object already is.
        pos += transform.right * x + transform.forward * z;
        transform.position = pos;
    }
}
