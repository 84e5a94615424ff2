/*
 * On Awake under ShiPeiType.Gao, shifts Win by the offsets and multiplies its current scale by
 * Scale. Win defaults to this object's transform.
 */
using UnityEngine;

public class ipxScale : MonoBehaviour
{
    [SerializeField]
    private Transform Win;

    [SerializeField]
    private float Scale = 1.1f;

    [SerializeField]
    private float YPosOffset;

    [SerializeField]
    private bool NeedX;

    [SerializeField]
    private float XPosOffset;

    void Awake()
    {
        if (Win == null)
        {
            Win = transform;
        }
        if (IpxConfigData.GetShiPeiType == ShiPeiType.Gao)
        {
            WinScaleChange();
        }
    }

    private void WinScaleChange()
    {
        float x;
        Vector3 curPos = Win.localPosition;
        // XPosOffset applies only when NeedX is set. For example, position (10, 20, 0) with
        // YPosOffset 5 and NeedX off becomes (10, 25, 0).
        if (NeedX)
        {
            x = XPosOffset;
        }
        else
        {
            x = 0;
        }
        Win.localPosition = new Vector3(curPos.x + x, curPos.y + YPosOffset, curPos.z);
        // The existing scale is multiplied, so 2 with the default 1.1 gives 2.2.
        Win.localScale *= Scale;
    }
}
