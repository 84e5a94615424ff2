/*
 * Places a monster on its path. ResetDatas resets the RoadFollower, resets the Monster when it is
 * active, and moves this object to the path pose for zProportion. It then sets the first child's
 * rotation, and its local x and y from bornLocalPosition. SetMonsterINbornPostion repeats only the
 * pose placement and the follower proportion, without resetting anything.
 */
using UnityEngine;

// > 与RoadFollow配合使用
// bornLocalPosition = OBJECT'S position in ***world coordinates*** set in editor.
public class PathAwareObjectChildForMonster : PathAwareObject
{
    public override void ResetDatas()
    {
        RoadFollower roadFollower = gameObject.GetComponentInChildren<RoadFollower>();
        if (roadFollower != null)
        {
            roadFollower.Reset(true);

            roadFollower.enabled = activeAtStart;
            roadFollower.setPath(path);
            roadFollower.setCurrentProportion(zProportion);
            Monster monster = gameObject.GetComponent<Monster>();


            PositionAndRotation tempPosRot = RoadFollower.getPositionByProportion(path, zProportion);

            GameObject childObj = transform.gameObject;
            // activeSelf checks only this object's own flag, not its parents'.
            if (monster.gameObject.activeSelf)
            {
                monster.Reset();
            }


            childObj.transform.position = tempPosRot.position;
            // Here the rotation goes on the first child, while the position goes on this object.
            childObj.transform.GetChild(0).rotation = tempPosRot.rotation;

            // The child's own local z is kept, and y is lifted one unit; a stored (3, 0, 5) gives
            // local x 3 and y 1.
            childObj.transform.GetChild(0).localPosition = new Vector3(bornLocalPosition.x, bornLocalPosition.y + 1, childObj.transform.GetChild(0).localPosition.z);
            if (childObj.transform.GetChild(0).GetComponent<BasicLeftRigthMovement>() != null)
            {
                // The lane index is x divided by 3, truncated toward zero: 3 gives 1, -3 gives -1,
                // and 4.5 gives 1.
                childObj.transform.GetChild(0).GetComponent<BasicLeftRigthMovement>().SetCurrentLeftRigthIndex((int)(bornLocalPosition.x / 3));
            }
        }
    }

    public string test;


    public void SetMonsterINbornPostion()
    {
        PositionAndRotation tempPosRot = RoadFollower.getPositionByProportion(path, zProportion);
        GameObject childObj = transform.gameObject;
        childObj.transform.position = tempPosRot.position;
        childObj.transform.GetChild(0).rotation = tempPosRot.rotation;
        RoadFollower roadFollower = gameObject.GetComponentInChildren<RoadFollower>();
        if (roadFollower != null)
        {

            roadFollower.setCurrentProportion(zProportion);
        }
    }
}
