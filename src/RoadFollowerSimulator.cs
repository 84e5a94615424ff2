/*
 * Places its parent on a path at a given proportion every LateUpdate, in edit mode as well, so a
 * follower's pose can be previewed. Position and rotation are interpolated between path points,
 * then shifted sideways. Start or setPath must supply the path and its width factor first.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RoadFollowerSimulator : MonoBehaviour
{
    private int index;
    public const float ROAD_WIDTH = 3.5f;
    public Path pathScript;
    public float proportion = 0;
    private float currentRoadWidthFactor;
    private float lerpTime;
    private Player player;

    public void setPath(Path newPath) 
    {
        newPath.ClearPathDic();
        this.pathScript = newPath;

        currentRoadWidthFactor = newPath.roadWidthFactor;
    }


    // Start is called before the first frame update
    void Start()
    {
        currentRoadWidthFactor = 3f;
        currentRoadWidthFactor = pathScript.roadWidthFactor;

        pathScript.ClearPathDic();
    }

    // Late is good for simulator
    void LateUpdate()
    {
        if(pathScript == null)
        {

            return;

        }
        proportion = Mathf.Clamp(proportion, 0, 1);
        float scaledPosition = proportion * (pathScript.GetPathLength() - 1);
        // Index is the end point of the current segment, capped at the last point. With 5 points
        // and proportion 0.6, scaled is 2.4, index is 3 and lerpTime is 0.4, which lies between
        // points 2 and 3. At proportion 1, index is 4 and lerpTime is 1.
        index = Mathf.Min(Mathf.FloorToInt(scaledPosition) + 1, Mathf.Max(pathScript.GetPathLength() - 1, 1));
        lerpTime = Mathf.Clamp01(scaledPosition - (index - 1));
        // This is reached only when the path has fewer than two points, so there is no segment.
        if (index >= pathScript.GetPathLength())
        {
            return;
        }
        transform.parent.transform.position =
            Vector3.Lerp(pathScript.GetPathElement(index - 1),
            pathScript.GetPathElement(index),
            lerpTime);


        Quaternion rotationTemp;
        // Blends the orientations of the current and next segments; on the last segment, only that
        // segment's own orientation is used.
        if (index < pathScript.GetPathLength() - 1)
        {
            rotationTemp = Quaternion.Lerp(Quaternion.LookRotation(pathScript.GetPathElement(index) - pathScript.GetPathElement(index - 1),
                pathScript.GetNormalElement(index * 2 - 1)),
            Quaternion.LookRotation(pathScript.GetPathElement(index + 1) - pathScript.GetPathElement(index),
            pathScript.GetNormalElement((index + 1) * 2 - 1)),
             lerpTime);
        }
        else
        {
            rotationTemp = Quaternion.LookRotation(pathScript.GetPathElement(index) - pathScript.GetPathElement(index - 1),
                pathScript.GetNormalElement(index * 2 - 1));
        }
        
        transform.parent.rotation = rotationTemp;

        Vector3 posOrigin = transform.parent.position;
        // Shifts the parent left by ROAD_WIDTH over the width factor, so a factor of 3.5 moves it
        // one unit.
        transform.parent.position = posOrigin + ROAD_WIDTH / currentRoadWidthFactor * (-transform.parent.right);
    }

}
