/*
 * On Awake, when IpxConfigData.IsShiPeiGao is set, this shifts Win, which defaults to this
 * object's own transform, by the configured offsets and scales it.
 */
using UnityEngine;

public class ipxScale_DaoGuang : MonoBehaviour
{

    [SerializeField]
    private float Scale = 0.9f;
    [SerializeField]
    private Transform Win;

    [SerializeField]
    private float YPosOffset;

    [SerializeField]
    private bool NeedX;

    [SerializeField]
    private float XPosOffset;


    private void Awake()
    {
        if (Win == null)
        {
            Win = this.transform;
        }
        if (IpxConfigData.IsShiPeiGao)
        {
            WinScaleChange();
        }
    }


    private void WinScaleChange()
    {
		float XChangePos;
        Vector3 tempPos = Win.localPosition;
		if (NeedX)
		{
            XChangePos = XPosOffset;
		}
        else
		{
            XChangePos = 0;
		}
        // For example, a position of (10,20,0) with YPosOffset 5 and NeedX off becomes (10,25,0).
        // A scale of 1 becomes 0.9 with the default Scale.
        Win.localPosition = new Vector3(tempPos.x + XChangePos, tempPos.y + YPosOffset, tempPos.z);
        Win.localScale *= Scale;
    }

}
