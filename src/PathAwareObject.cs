/*
 * Stores a path, a proportion along it and a birth position, then places the object there.
 * setBornPosition saves all three and calls ResetDatas. ResetDatas resets the RoadFollower found
 * in this object or its children, gives it the path and proportion, and moves the first child to
 * the matching pose. Subclasses override ResetDatas to place the object differently.
 */
using UnityEngine;

// > 与RoadFollow配合使用
// bornLocalPosition = OBJECT'S position in ***world coordinates*** set in editor.
public class PathAwareObject : MonoBehaviour
{

    [SerializeField]
    protected bool activeAtStart = false;

    protected float zProportion; // z / this.roadLength + zProportionOffset
    protected Path path;
    protected Vector3 bornLocalPosition;

    public Path getBornPath()
    {
        return path;
    }

    public float GetBornZProportion()
    {
        return zProportion;
    }

    public Vector3 GetBornLocalPosition()
    {
        return bornLocalPosition;
    }

    public virtual void setBornPosition(Path _path, float _zProportion, Vector3 _bornLocalPosition)
    {
        path = _path;
        zProportion = _zProportion;
        bornLocalPosition = _bornLocalPosition;

        ResetDatas();
    }

    public virtual void ResetDatas()
    {
        // If no RoadFollower is found, nothing is reset or moved.
        RoadFollower roadFollower = gameObject.GetComponentInChildren<RoadFollower>();
        if (roadFollower != null)
        {
            roadFollower.Reset(true);

            // The follower stays disabled unless activeAtStart is set in the inspector.
            roadFollower.enabled = activeAtStart;
            roadFollower.setPath(path);
            roadFollower.setCurrentProportion(zProportion);

            PositionAndRotation tempPosRot = RoadFollower.getPositionByProportion(path, zProportion);

            GameObject childObj = transform.GetChild(0).gameObject;
            childObj.transform.position = tempPosRot.position;
            childObj.transform.rotation = tempPosRot.rotation;
            // Applied after the world rotation, this turns the child 180 degrees about its own up
            // axis, so it faces backward along the path.
            childObj.transform.localRotation *= Quaternion.Euler(0, 180, 0);
        }
    }
}
