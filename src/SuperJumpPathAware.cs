/*
 * On path reset, passes this object's world Z and Y to the SuperJumpTrriger on its first child as
 * the jump's start point.
 */
using UnityEngine;

public class SuperJumpPathAware : PathAwareObject
{
    public override void ResetDatas()
    {
        transform.GetChild(0).GetComponent<SuperJumpTrriger>().SetInitialData(transform.position.z, transform.position.y);
    }
}
