/*
 * Base for resettable components; Start calls Reset once, passing its own transform as both
 * arguments.
 */
using UnityEngine;

public abstract class PoolObjectBehavior : MonoBehaviour
{
	public abstract void Reset(Transform bornTransform, Transform localTransform);

    void Start()
    {
        Reset(transform, transform);
    }
}
