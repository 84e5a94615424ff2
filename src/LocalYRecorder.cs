/*
 * Remembers a local y at reset; through the base Start this is its own starting local y, which
 * InvincibleAutoJump reads.
 */
using UnityEngine;

public class LocalYRecorder : PoolObjectBehavior
{
	protected float localY;

	public float GetLocalY()
	{
		return localY;
	}

	public override void Reset (Transform bornTransform, Transform localTransform)
	{
		localY = localTransform.localPosition.y;
	}
}
