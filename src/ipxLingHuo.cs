/*
 * On Awake, when IpxConfigData reports ShiPeiType.Gao, applies the serialized position, rotation
 * and scale to Win. Win defaults to this object's transform.
 */
using UnityEngine;

public class ipxLingHuo : MonoBehaviour
{
    [SerializeField]
    private Transform Win;
    [SerializeField]
    private Vector3 Pos;
    [SerializeField]
    private Vector3 Rot;
    [SerializeField]
    private Vector3 Sca;
    void Awake()
    {
        if (Win == null)
        {
            Win = transform;
        }
        if (IpxConfigData.GetShiPeiType == ShiPeiType.Gao)
        {
            WinInit();
        }
    }

    private void WinInit()
    {
        // A zero vector means "leave unchanged", so a zero position, rotation or scale cannot be
        // applied this way.
        if (Pos != Vector3.zero)
        {
            SetPos();
        }
        if (Rot != Vector3.zero)
        {
            SetRot();
        }
        if (Sca != Vector3.zero)
        {
            SetSca();
        }
    }


    private void SetPos()
    {
        Win.localPosition = Pos;
    }

    private void SetSca()
    {
        Win.localScale = Sca;
    }

    private void SetRot()
    {
        Win.localEulerAngles = Rot;
    }
}
