/*
 * On Awake under ShiPeiType.Gao, raises Win by YPosOffset and sets its scale to Scale on all axes.
 * Win defaults to this object's transform.
 */
using UnityEngine;

public class ipxScaleQuasavikChar : MonoBehaviour
{
    [SerializeField]
    private Transform Win;

    [SerializeField]
    private float Scale = 1.6f;

    [SerializeField]
    private float YPosOffset;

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
        Vector3 curPos = Win.localPosition;
        Win.localPosition = new Vector3(curPos.x, curPos.y + YPosOffset, curPos.z);
        // The scale is replaced, not multiplied as in ipxScale, so any scale set in the scene is
        // discarded. The default gives (1.6, 1.6, 1.6).
        Win.localScale = Vector3.one * Scale;
    }
}
