/*
 * Tracks whether the player has entered a slope. Reset clears that flag and stores the local Y of
 * the given transform.
 */
using UnityEngine;

public class SlopeResetter : LocalYRecorder
{
    public bool hasEntered;

    public override void Reset(Transform bornTransform, Transform localTransform)
    {
        hasEntered = false;
        localY = localTransform.localPosition.y;
    }
}
