/*
 * Each frame, including in edit mode, sets the world rotation of SelfTransform to zero;
 * SelfTransform defaults to this object's own transform.
 */
using UnityEngine;
[ExecuteInEditMode]
public class ZiDongFaceCamera : MonoBehaviour
{
    [SerializeField] Transform SelfTransform;
    [SerializeField] Transform TargetTransform;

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
