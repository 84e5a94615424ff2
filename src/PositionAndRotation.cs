/*
 * Pairs a Vector3 position and a Quaternion rotation in one object.
 */
using UnityEngine;

public class PositionAndRotation
{
    public Vector3 position;
    public Quaternion rotation;
}
