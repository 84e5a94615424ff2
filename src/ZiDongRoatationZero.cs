/*
 * Keeps SelfTransform, or this object when it is unset, at zero world rotation every frame,
 * including in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode]
public class ZiDongRoatationZero : MonoBehaviour
{
    [SerializeField] Transform SelfTransform;

    void Awake()
    {
        if (SelfTransform == null)
        {
            SelfTransform = transform;
        }
    }

    void Update()
    {
        SelfTransform.eulerAngles = Vector3.zero;
    }

}
