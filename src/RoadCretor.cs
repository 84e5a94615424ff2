/*
 * Spawns the next road pieces from an object pool, driven by a static lane-status state machine
 * shared by every instance. Each CreateRoad call orients new pieces using the end direction of the
 * current path and the edge of the first child's mesh. It then either advances a left or right
 * branch through curve, straight and end pieces, or, at a split, spawns left and right start
 * sections plus a freezer and sets the status to TBD until the player's lane picks the branch.
 * OnDestroy nulls the static path references.
 */
using UnityEngine;

public class RoadCretor : MonoBehaviour
{
    private GameObject nextRoad;
    public GameObject wayPoint;

    public static RoadLeftRightStatus leftRightStatus = RoadLeftRightStatus.NORMAL;
    public static RoadLeftRightStatus lastLeftRightStatus = RoadLeftRightStatus.SPLIT;

    private static Path nextRoadPath;

    public static Path leftStartSection;
    public static Path rightStartSection;
    
    protected virtual void OnDestroy() {
        leftStartSection = null;
        rightStartSection = null;
        nextRoadPath = null;
        }

    public void CreateRoad()
    {
        // Logic in Wayslot
        Path pathScript = gameObject.transform.parent.gameObject.GetComponentsInChildren<Path>()[0];
        // While the status is TBD, a path with width factor 3 only creates road when the player is
        // on the lane matching its isLeft side; the call from the other side returns early.
        if (Mathf.Abs(pathScript.roadWidthFactor - 3f) < 0.001 && leftRightStatus == RoadLeftRightStatus.TBD) {
            if (pathScript.isLeft && !Player.sharedPlayer().isOnLeftLane()) {
                return;
            } else if (!pathScript.isLeft && !Player.sharedPlayer().isOnRightLane()) {
                return;
            }
        }
        // For safety. Seems a good idea to define all the logics in wayslot, but hard to debug.
        if (leftRightStatus == RoadLeftRightStatus.TBD) {
            // If the status is still TBD here, the player's current lane decides the branch.
            leftRightStatus = Player.sharedPlayer().isOnLeftLane() ? RoadLeftRightStatus.LEFT1 : RoadLeftRightStatus.RIGHT1;
        }

        // Logic for create normal road
        string nextRoadName = "road-seaaaa";
        // This is the direction of the path's final segment, from its second-last point to its
        // last, so the path needs at least two points.
        Vector3 roadDerection = pathScript.GetPathElement(pathScript.GetPathLength() - 1) - pathScript.GetPathElement(pathScript.GetPathLength() - 2);

        GameObject lastRoad = transform.parent.GetChild(0).gameObject;
        Vector3[] verts = lastRoad.GetComponent<MeshFilter>().mesh.vertices;

        // Only the last two vertices are converted to world space, and their difference is taken
        // as the road edge direction.
        for (int i = verts.Length - 2; i < verts.Length ; i++)
        {
            verts[i] = lastRoad.transform.TransformPoint(verts[i]);
        }
        Vector3 side = verts[verts.Length - 1] - verts[verts.Length - 2];
        Vector3 forward = roadDerection;

        Vector3 cr = new Vector3(forward.y * side.z, forward.z * side.x, forward.x * side.y);
        // Component by component this equals Vector3.Cross(side, forward). The piece therefore
        // faces along that normal with forward as its up.
        Vector3 ret = new Vector3(forward.z*side.y, forward.x*side.z,forward.y*side.x) - cr;

        Quaternion rotation2 = Quaternion.LookRotation(ret, forward);
        // Right is the opposite of forward crossed with that normal, and it offsets the two start
        // sections at a split.
        var crossDirection = Vector3.Cross(forward,ret).normalized;
        var right = -crossDirection;

        // Stores the status as it was before this call's transition.
        lastLeftRightStatus = leftRightStatus;
        int pathLength = pathScript.GetPathLength();

        // New left or right road
        if (leftRightStatus != RoadLeftRightStatus.SPLIT)
        {
            // Each branch state names a piece and advances. State 2 spawns a curve and moves to 3,
            // 3 spawns an end or straight piece and moves to 4, 4 moves to 5 with the default
            // piece, and 5 returns to NORMAL. LEFT1, RIGHT1 and NORMAL keep their status and spawn
            // the default piece.
            if (leftRightStatus == RoadLeftRightStatus.LEFT2)
            {
                nextRoadName = "pipecurveleft";
                leftRightStatus = RoadLeftRightStatus.LEFT3;
            }
            else if (leftRightStatus == RoadLeftRightStatus.RIGHT2)
            {
                nextRoadName = "pipecurveright";
                leftRightStatus = RoadLeftRightStatus.RIGHT3;
            }
            else if (leftRightStatus == RoadLeftRightStatus.LEFT3)
            {
                nextRoadName = "pipestraightleftEnd";
                leftRightStatus = RoadLeftRightStatus.LEFT4;
            }
            else if (leftRightStatus == RoadLeftRightStatus.RIGHT3)
            {
                nextRoadName = "pipestraightright";
                leftRightStatus = RoadLeftRightStatus.RIGHT4;
            }
            else if(leftRightStatus == RoadLeftRightStatus.LEFT4)
            {
                leftRightStatus = RoadLeftRightStatus.LEFT5;
            }
            else if (leftRightStatus == RoadLeftRightStatus.RIGHT4)
            {
                leftRightStatus = RoadLeftRightStatus.RIGHT5;
            }
            else if (leftRightStatus == RoadLeftRightStatus.LEFT5 || leftRightStatus == RoadLeftRightStatus.RIGHT5)
            {
                leftRightStatus = RoadLeftRightStatus.NORMAL;
            }
            ObjectPool.DefaultObjectPool.GetObjectFromPool(objectName: nextRoadName, CallBack: (GameObject gameobject) => {
                nextRoad = gameobject;
                nextRoadPath = nextRoad.transform.GetChild(0).gameObject.GetComponent<Path>();
                // Rotation is set before position because the offset below uses the new piece's
                // right vector.
                nextRoad.transform.rotation = rotation2;
                nextRoad.transform.position = new Vector3(pathScript.GetPathElement(pathLength - 1).x, pathScript.GetPathElement(pathLength - 1).y, pathScript.GetPathElement(pathLength - 1).z) + RoadFollower.roadWidth / pathScript.roadWidthFactor * nextRoad.transform.right;
                nextRoadPath.ClearPathDic();
                Player.sharedPlayer().basicMovement.roadFollower.pathAhead = nextRoadPath;

                // The status is read when the callback runs, so a status that reached NORMAL
                // during this call becomes SPLIT, sending the following call into the split
                // branch.
                if (leftRightStatus == RoadLeftRightStatus.NORMAL)
                {
                    leftRightStatus = RoadLeftRightStatus.SPLIT;
                }
            });
        }
        // New big road and left and right start road
        else
        {
            // The split point is the path end pushed along crossDirection by roadWidth over the
            // width factor. The freezer sits here, and the two start pieces are offset from it
            // along right.
            Vector3 currentRoadEnd =new Vector3(pathScript.GetPathElement(pathScript.GetPathLength() - 1).x, pathScript.GetPathElement(pathScript.GetPathLength() - 1).y, pathScript.GetPathElement(pathScript.GetPathLength() - 1).z) + crossDirection * RoadFollower.roadWidth / pathScript.roadWidthFactor;
            leftRightStatus = RoadLeftRightStatus.TBD;
     

            ObjectPool.DefaultObjectPool.GetObjectFromPool(objectName: "pipestraightleftStart", CallBack: (GameObject goleft) => {
                GameObject piper = goleft;
                Path tempPath = piper.transform.GetChild(0).gameObject.GetComponent<Path>();
                leftStartSection = tempPath;

                piper.transform.position = currentRoadEnd + Player.WIDTH_LEFT * right;
                piper.transform.rotation = rotation2;
                tempPath.ClearPathDic();
            });


            ObjectPool.DefaultObjectPool.GetObjectFromPool(objectName: "pipestraightright", CallBack: (GameObject goright) => {
                GameObject piper = goright;
              // for  right  start road
                Path tempPath = piper.transform.GetChild(0).gameObject.GetComponent<Path>();

                rightStartSection = tempPath;

                piper.transform.position = currentRoadEnd + Player.WIDTH_RIGHT * right;
                piper.transform.rotation = rotation2;

                tempPath.ClearPathDic();
            });


            ObjectPool.DefaultObjectPool.GetObjectFromPool(objectName: "LeftRightFreezer", CallBack: (GameObject go) => {
                        GameObject freeziner = go;
                        freeziner.transform.rotation = rotation2;
                        freeziner.transform.position = currentRoadEnd;
            });


        }
    }
}
