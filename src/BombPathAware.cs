/*
 * Repositions a pooled bomb tool monster on its path when it is reset. The child RoadFollower is
 * reset and given the path and proportion, the monster state is reset, and the first child gets
 * the path point's position and rotation, its saved horizontal offset, and the matching lane
 * index.
 */
using UnityEngine;

/// <summary>
/// 炸弹工珠的PathAware
/// </summary>
public class BombPathAware : PathAwareObject
{
    public override void ResetDatas()
    {
        RoadFollower rf = gameObject.GetComponentInChildren<RoadFollower>();
        // Nothing is reset when no RoadFollower child exists.
        if(rf != null)
        {
            rf.Reset(true);
            rf.enabled = activeAtStart;
            rf.setPath(path);
            rf.setCurrentProportion(zProportion);
            PositionAndRotation placeAndRotation = RoadFollower.getPositionByProportion(path, zProportion);//获取该obj在path中对应的点及旋转
            GameObject target = transform.gameObject;
            transform.GetComponent<BombToolMonster>().Reset();
            target.transform.position = placeAndRotation.position;
            target.transform.GetChild(0).rotation = placeAndRotation.rotation;
            target.transform.GetChild(0).localPosition = new Vector3(bornLocalPosition.x, bornLocalPosition.y, target.transform.GetChild(0).localPosition.z);//设置碰撞体的水平位置
            // The lane index is the horizontal offset divided by 3 and truncated, so x = 6 gives
            // lane 2 and x = -3 gives lane -1.
            target.transform.GetChild(0).GetComponent<BasicLeftRigthMovement>().SetCurrentLeftRigthIndex((int)(bornLocalPosition.x / 3));
        }
    }
}
