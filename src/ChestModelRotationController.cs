/*
 * Turns the object about its local Y axis by speed degrees each frame, or holds it at zero
 * rotation while isIcon is set. Start, OnEnable and Reset all zero the rotation.
 */
using UnityEngine;

public class ChestModelRotationController : MonoBehaviour {
    public float speed = 0;
    public bool isIcon = false;
    void Start () {
        this.transform.localEulerAngles = Vector3.zero;
    }

    private void OnEnable()
    {
        this.transform.localEulerAngles = Vector3.zero;
    }

    void Update () {
        if (!isIcon)
        {
            transform.localRotation *= Quaternion.Euler(
        0,
        speed,
        0
        );
        }
        else
        {
            this.transform.localEulerAngles = Vector3.zero;
        }
       
    }

    public void Reset()
    {
        this.transform.localEulerAngles = Vector3.zero;
    }
}
