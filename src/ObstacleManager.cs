/*
 * Streams objects from level patterns onto the road ahead of the player, fetching them from a
 * shared object pool and handing them back once the player has passed them. Update throttles the
 * work. It picks a pattern through selectNextObstacleSet and then lets generateMoreObstacles walk
 * that pattern's node indices, a couple at a time. AdjustObstaclesWithData maps each node's
 * pattern-space z onto the current or previous road Path through zPassedRoadCount, the shared
 * offset measured in road lengths. activateGameObject then places a pooled object there and files
 * it into the tracking lists. Road-switch notifications feed the next Path in, and generation
 * stalls whenever a node does not fit before the end of the current road.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{


    /// <summary>
    /// Indices into nowPatternNodeData.levelNodeList giving the order in which the current
    /// pattern's nodes are generated; currentIndexID is the next one to place, and the pattern is
    /// done when it equals the array length.
    /// </summary>
    private int[] childIndices;
    private int currentIndexID = 0;

    /// 
    /// 当前走过的道路总长度与所有墙板的总长度的比值
    /// 注意：表示路径前进的道路长度总和，因此该值可大于1
    /// 
    private float zPassedRoadCount = 0f;

    private float lastPassedRoadCount = 0f; // the road length passed when last object is put

    private const float frontlineDist = 240f; // the distance we generate obstacles in front of us


    /// <summary>
    /// World position of the most recently placed node; it is compared with the player to decide
    /// whether the front line is already far enough ahead.
    /// </summary>
    private Vector3 frontPoint;

    /// 
    /// 墙板过短
    /// 即：当前关卡需要的长度无法容纳当前道路
    /// 与道路是否拉伸无关。
    /// 
    private bool stretchedToNoRoad = false;

    ///
    /// when is false, we don't start select next pattern
    /// Patten在未选中下一个时为假，一旦选择下一个Pattern被调用则重置为[真]
    ///
    /// >这里涉及Pattern的生成流程
    /// 每次生成前会检查是否需要选择下一个Pattern
    ///
    private bool selectNextOne = false;

    private Path nextPath; // the new road to be stretched to
    private Path currentPath;
    private Path previousPath; // the previous road


    private PatternSelector patternSelector;
    public float patternInterval;

    /// <summary>
    /// Pooled non-road objects in generation order; removeObstacles and Cleanup hand them back to
    /// the pool.
    /// </summary>
    private LinkedList<GameObject> usedObjects;
    /// <summary>
    /// Objects whose names start with LVL_ (road pieces). activateGameObject caps this list at
    /// three entries, and removeObstacles uses a far larger distance threshold for it.
    /// </summary>
    private LinkedList<GameObject> usedRealRoadObjects;

    /// <summary>
    /// Root-level scratch object used only to compute a placement transform; having no parent, its
    /// local and world values coincide.
    /// </summary>
    private GameObject dummyChild;

    public static string NEXT_ROAD_KEY = "nextRoad";

    public bool switchAtRoadStartOnly = false; // true for RoadBlockSelector

    private bool shouldSwitchAtNextRoad = false;

    private bool paused = false;

    public bool onePathOnly = false; // first test verison

    public static int GoSlepDis = -5;         //物件消失化范围

    public static int MonsterSlepDis = -10;         //怪物消失化范围

    /// <summary>
    /// Distance behind the player along z at which removeObstacles returns an ordinary object to
    /// the pool.
    /// </summary>
    public static int RoadGoSlepDis = -60;         //地面消失化范围

    private List<GameObject> relivePointObjects;

    private List<GameObject> VelveRenZoubi;           //飞行路线

    private LevelData nowPatternNodeData;

    private LevelMapDataService levelMapDataService;

    /// <summary>
    /// Milliseconds accumulated from Time.deltaTime, with -1 meaning "not yet run", used to
    /// throttle generation in Update.
    /// </summary>
    private int timestamp = -1;

    private GameObject dummyPattern; // dummy pattern

    public float fixedYPosition;

    private void SetupObservers()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_TO_NEXT_ROAD);
    }


    //性能统计
    public static Dictionary<string, float> objectGenerationTimes = new Dictionary<string, float>();
    /// <summary>
    /// Names of objects whose generation time went up compared with the largest time recorded so
    /// far; objectGenerationTimes keeps that largest time per name.
    /// </summary>
    public static HashSet<string> slowGenObjects = new HashSet<string>();

    void Awake()
    {
        // Observers are registered here so that pause, resume, reset and road-switch notifications
        // reach this component.
        usedObjects = new LinkedList<GameObject>();
        usedRealRoadObjects = new LinkedList<GameObject>();
        levelMapDataService = JinxServiceFactory.SharedJinxServiceFactory().GetLevelManager().GetLevelDataService();
        patternSelector = gameObject.GetComponent<PatternSelector>();
        selectNextOne = true;
        relivePointObjects = new List<GameObject>();
        VelveRenZoubi = new List<GameObject>();
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_PAUSE_OBSTACLE_MANAGER);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_RESUME_OBSTACLE_MANAGER);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_RESET_OBSTACLE_MANAGER);
        SetupObservers();

        dummyChild = new GameObject("dummy obstacle child");
        dummyPattern = new GameObject("dummy patytern");
    }

    /// <summary>
    /// Returns every tracked object to the pool except those whose names start with
    /// road-xiang-start, then resets the generation state so that the next pattern starts from
    /// scratch.
    /// </summary>
    void Cleanup()
    {
        foreach (var childObj in usedObjects)
        {
            if (!childObj.name.StartsWith("road-xiang-start"))
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(childObj);
            }

        }
        usedObjects.Clear();
        VelveRenZoubi.Clear();

        foreach (var childObj in usedRealRoadObjects)
        {
            if (!childObj.name.StartsWith("road-xiang-start"))
            {
                if (childObj.name.StartsWith("LVL"))
                {
                    UnityEngine.Debug.Log("Runiinngggggg");
                }
                ObjectPool.DefaultObjectPool.returnObjectToPool(childObj);
            }
        }
        usedRealRoadObjects.Clear();
        zPassedRoadCount = 0f;
        // Setting it to minus one interval makes lastPassedRoadCount + patternInterval /
        // Path.roadLength, the start offset that generateMoreObstacles uses, exactly 0.
        lastPassedRoadCount = -patternInterval / Path.roadLength;
        selectNextOne = true;
        stretchedToNoRoad = false;
        currentIndexID = 0;
        timestamp = -1;
        frontPoint = Vector3.zero;
        // childIndices is null until selectNextObstacleSet runs again, so GetCurrentLvPrefanbName
        // must not be called in between.
        childIndices = null;
        currentPath = null;
        nowPatternNodeData = null;
    }

    public void OnResetObstacleManager()
    {
        Cleanup();
    }

    /// <summary>
    /// Does nothing while paused or while the player is missing or has just returned to the road.
    /// Otherwise it recycles passed objects, throttles generation, and afterwards selects the next
    /// pattern when one was requested.
    /// </summary>
    void Update()
    {
        if (paused)
        {
            return;
        }
        if (Player.sharedPlayer() == null || Player.sharedPlayer().justReturnedToRoad)
        {
            return;
        }

        if (Player.sharedPlayer().cameraManager.followCamera.shouldFollowCamera)
        {
            removeObstacles();
        }
        // The window is open while timestamp % 500 is under 100. For example, a timestamp of 520
        // gives 20 and generates, while 480 does not, so generation runs during roughly the first
        // 100 ms of every 500 ms.
        if (timestamp == -1 || timestamp % 500 < 100)
        { // check every 500ms
            if (IsStarted())
            {
                generateMoreObstacles();
            }
        }
        timestamp += (int)(Time.deltaTime * 1000);

        // This runs after generation, so a pattern that finishes this frame gets its successor
        // before the next call to generateMoreObstacles.
        if (selectNextOne)
        {
            selectNextObstacleSet();
            selectNextOne = false;
        }


    }

    public bool IsStarted()
    {
        // Generation needs both a road (currentPath uses Unity's object truth test) and selected
        // pattern data; the first comes from a road switch and the second from
        // selectNextObstacleSet.
        return currentPath && nowPatternNodeData != null;
    }

    /// <summary>
    /// 检测障碍物是否超出当前道路的长度（当前关卡的长度大于道路）
    /// </summary>
    bool checkStretchToNoRoad(Path path, Transform child)
    {
        // Transform version of checkStretchToNoRoadData: true as soon as any leaf's proportion, z
        // / roadLength + zPassedRoadCount, goes past 1.
        bool returnValue = false;
        if (child.tag == "composite")
        {// composite means we have more than one gameobjects
            for (int i = 0; i < child.childCount; i++)
            {
                if (checkStretchToNoRoad(path, child.GetChild(i)))
                {
                    return true;
                }
            }
        }
        else if (child.position.z / Path.roadLength + zPassedRoadCount > 1f)
        {
            return true;
        }
        return returnValue;
    }

    /// 
    /// 墙板过短
    /// 即：当前关卡需要的长度无法容纳当前道路
    /// 与道路是否拉伸无关。
    /// 
    bool checkStretchToNoRoadData(Path path, LevelNode childDatas)
    {
        // Recurses into child nodes and returns true on the first leaf that would land beyond the
        // end of the current road, that is with a proportion above 1.
        bool returnValue = false;
        if (childDatas.levelNodeChilds.Count != 0)
        {// composite means we have more than one gameobjects
            for (int i = 0; i < childDatas.levelNodeChilds.Count; i++)
            {
                if (checkStretchToNoRoadData(path, childDatas.levelNodeChilds[i]))
                {
                    return true;
                }
            }
        }
        else if (childDatas.levelNodePostionZ / Path.roadLength + zPassedRoadCount > 1f)
        {
            return true;
        }
        return returnValue;
    }


    /// <summary>
    /// Places one pattern node, or each leaf of a composite, onto the road and activates a pooled
    /// object there. For a composite it returns the position of the last leaf, and for a skipped
    /// leaf it returns Vector3.zero. The caller stores the result as frontPoint.
    /// </summary>
    Vector3 AdjustObstaclesWithData(Path path, LevelNode childDatas)
    {
        Vector3 returnValue = Vector3.zero;
        if (childDatas.levelNodeChilds.Count != 0)
        {// composite means we have more than one gameobjects
            for (int i = 0; i < childDatas.levelNodeChilds.Count; i++)
            {
                returnValue = AdjustObstaclesWithData(path, childDatas.levelNodeChilds[i]);
            }
        }
        else
        {
            // Proportion along the current road. Values from 0 to 1 lie on path, values from -1 to
            // 0 are moved onto previousPath as 1 + value, values below -1 are dropped, and values
            // above 1 are dropped too.
            float zProportion = childDatas.levelNodePostionZ / Path.roadLength + zPassedRoadCount;
            if (zProportion > 1f)
            {
                return Vector3.zero;
            }
            else
            {
                Path pathToUse = path;
                if (zProportion < 0f)
                {// go to previousPath
                    if (zProportion < -1f)
                    {
                        return returnValue;
                    }
                    else
                    {
                        zProportion = 1f + zProportion;
                        pathToUse = previousPath;
                    }
                }

                int pathLength = pathToUse.GetPathLength();
                // Finds the segment that contains the proportion. Example: with 11 points and a
                // proportion of 0.35, 0.35 × 10 = 3.5 gives index 3 and an offset of 0.5; after
                // the increment below, the node lies halfway between points 3 and 4.
                int pointIndex = Mathf.FloorToInt(zProportion * (pathLength - 1));
                float zOffset;
                // A proportion of exactly 1 would index past the last segment. For example, 1.0 ×
                // 10 gives 10, so it is clamped to segment 9 at an offset of 1, which is the last
                // point.
                if (pointIndex == pathLength - 1)
                {
                    pointIndex--;
                    zOffset = 1;
                }
                else
                {
                    zOffset = zProportion * (pathLength - 1) - pointIndex;
                }

                pointIndex++; // we need [) interval, that is remove first, after that decrease index then we know we can access pointIndex safely

                Vector3 afterPoint = pathToUse.GetPathElement(pointIndex);
                Vector3 currentPoint = pathToUse.GetPathElement(pointIndex - 1);

                Quaternion newRotation;
                // Inside the road, the facing blends the rotation of this segment with that of the
                // next one by zOffset, so objects turn smoothly through bends. The normal used for
                // point i is GetNormalElement(2i - 1).
                if (pointIndex < pathLength - 1)
                {
                    newRotation = Quaternion.Lerp(Quaternion.LookRotation(afterPoint - currentPoint, pathToUse.GetNormalElement(pointIndex * 2 - 1)),
                                       Quaternion.LookRotation(pathToUse.GetPathElement(pointIndex + 1) - pathToUse.GetPathElement(pointIndex),
                                       pathToUse.GetNormalElement((pointIndex + 1) * 2 - 1)), zOffset);
                }
                else
                {
                    newRotation = Quaternion.LookRotation(afterPoint - currentPoint, pathToUse.GetNormalElement(pointIndex * 2 - 1)); // the last point of a whole road
                }

                dummyChild.transform.eulerAngles = new Vector3(childDatas.levelNodeRoationX, childDatas.levelNodeRoationY, childDatas.levelNodeRoationZ);
                dummyChild.transform.localPosition = new Vector3(childDatas.levelNodeLocalPostionX, childDatas.levelNodeLocalPostionY, childDatas.levelNodeLocalPostionZ);
                // dummyChild has no parent, so this world position overrides the localPosition set
                // just before; its x and y are read back below as lateral and vertical offsets.
                dummyChild.transform.position = new Vector3(childDatas.levelNodePostionX, childDatas.levelNodePostionY, childDatas.levelNodePostionZ);
                dummyChild.transform.localScale = new Vector3(childDatas.levelNodeScaleX, childDatas.levelNodeScaleY, childDatas.levelNodeScaleZ);
                //dummy a dummy pattern(gameobject) to replace work


                dummyPattern.transform.eulerAngles = new Vector3(childDatas.levelNodeRoationX, childDatas.levelNodeRoationY, childDatas.levelNodeRoationZ);
                dummyPattern.transform.localPosition = new Vector3(childDatas.levelNodeLocalPostionX, childDatas.levelNodeLocalPostionY, childDatas.levelNodeLocalPostionZ);
                // dummyPattern also has no parent, so its localPosition ends up as the node's
                // pattern position, which activateGameObject passes to setBornPosition.
                dummyPattern.transform.position = new Vector3(childDatas.levelNodePostionX, childDatas.levelNodePostionY, childDatas.levelNodePostionZ);
                dummyPattern.transform.localScale = new Vector3(childDatas.levelNodeScaleX, childDatas.levelNodeScaleY, childDatas.levelNodeScaleZ);


                // Keeps the node's own rotation so that it can be composed after the road rotation
                // below.
                Quaternion dOrigRotation = dummyChild.transform.localRotation;
                dummyChild.transform.rotation = newRotation;
                Vector3 dStandardPosition = Vector3.Lerp(currentPoint, afterPoint, zOffset);
                Vector3 dCenterposition = Vector3.zero;

                dCenterposition = new Vector3(dStandardPosition.x, fixedYPosition, dStandardPosition.z);

                // Final position: the road point at the fixed height, plus the node's x along the
                // road's right and its y along the road's up, shifted left by roadWidth /
                // roadWidthFactor so that pattern x is measured from the road edge.
                dummyChild.transform.position = dCenterposition + dummyChild.transform.right * dummyChild.transform.position.x +
                       dummyChild.transform.up * dummyChild.transform.position.y - dummyChild.transform.right * RoadFollower.roadWidth / pathToUse.roadWidthFactor;
                dummyChild.transform.rotation = dummyChild.transform.rotation * dOrigRotation;
                returnValue = dummyChild.transform.position;


                float beginTime = Time.realtimeSinceStartup;
                string lvName = levelMapDataService.GetObjectNameWithIndex(childDatas.levelNodeName);
                activateGameObject(lvName, dummyChild.transform, pathToUse, zProportion, dummyPattern.transform);
                // check gen performance
                float genTime = Time.realtimeSinceStartup - beginTime;
                // The first generation of a name records its time; later, slower generations raise
                // the recorded maximum and mark the name as slow.
                if (!objectGenerationTimes.TryGetValue(lvName, out var lastGenTime))
                {
                    objectGenerationTimes[lvName] = genTime;
                }
                else if (lastGenTime < genTime)
                {
                    slowGenObjects.Add(lvName);
                    objectGenerationTimes[lvName] = genTime;
                }

                // Counts consecutive coins: a non-coin sets -1, the first coin of a run sets 0,
                // and each further coin adds 1, so a run of three coins ends at 2.
                if (lvName.Equals("Coin"))
                {
                    if (generatingCoinCount == -1)
                    {
                        generatingCoinCount = 0;
                    }
                    else
                    {
                        generatingCoinCount++;
                    }
                }
                else
                {
                    generatingCoinCount = -1;
                }
                // Holds the proportion on whichever road was used, so after a remap onto
                // previousPath it is that road's proportion.
                lastPassedRoadCount = zProportion;
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Same road mapping as AdjustObstaclesWithData, but it takes its data from a scene Transform
    /// tagged composite or as a leaf, keeps the road point's own height and activates nothing; it
    /// only computes the position and updates the coin run and lastPassedRoadCount.
    /// </summary>
    Vector3 AdjustObstacles(Path path, Transform child)
    {
        Vector3 returnValue = Vector3.zero;
        if (child.tag == "composite")
        {// composite means we have more than one gameobjects
            if (child.childCount == 0)
            {
                UnityEngine.Debug.LogError("Childless game object is marked as composite!!!!! " + child.name);
            }
            for (int i = 0; i < child.childCount; i++)
            {
                returnValue = AdjustObstacles(path, child.GetChild(i));
            }
        }
        else
        {
            float zProportion = child.position.z / Path.roadLength + zPassedRoadCount;
            if (zProportion > 1f)
            {
                return Vector3.zero;
            }
            else
            {
                Path pathToUse = path;
                if (zProportion < 0f)
                {// go to previousPath
                    if (zProportion < -1f)
                    {
                        return returnValue;
                    }
                    else
                    {
                        zProportion = 1f + zProportion;
                        pathToUse = previousPath;
                    }
                }

                int pathLength = pathToUse.GetPathLength();
                int pointIndex = Mathf.FloorToInt(zProportion * (pathLength - 1));
                float zOffset;
                if (pointIndex == pathLength - 1)
                {
                    pointIndex--;
                    zOffset = 1;
                }
                else
                {
                    zOffset = zProportion * (pathLength - 1) - pointIndex;
                }

                pointIndex++; // we need [) interval, that is remove first, after that decrease index then we know we can access pointIndex safely

                Vector3 afterPoint = pathToUse.GetPathElement(pointIndex);
                Vector3 currentPoint = pathToUse.GetPathElement(pointIndex - 1);

                Quaternion newRotation;
                if (pointIndex < pathLength - 1)
                {
                    newRotation = Quaternion.Lerp(Quaternion.LookRotation(afterPoint - currentPoint, pathToUse.GetNormalElement(pointIndex * 2 - 1)),
                                       Quaternion.LookRotation(pathToUse.GetPathElement(pointIndex + 1) - pathToUse.GetPathElement(pointIndex),
                                       pathToUse.GetNormalElement((pointIndex + 1) * 2 - 1)), zOffset);
                }
                else
                {
                    newRotation = Quaternion.LookRotation(afterPoint - currentPoint, pathToUse.GetNormalElement(pointIndex * 2 - 1)); // the last point of a whole road
                }




                dummyChild.transform.rotation = child.rotation;
                dummyChild.transform.localPosition = child.localPosition;
                dummyChild.transform.position = child.position;
                dummyChild.transform.localScale = child.localScale;
                Quaternion origRotation = dummyChild.transform.localRotation;
                dummyChild.transform.rotation = newRotation;

                dummyChild.transform.position = Vector3.Lerp(currentPoint, afterPoint, zOffset) + dummyChild.transform.right * dummyChild.transform.position.x +
                       dummyChild.transform.up * dummyChild.transform.position.y - dummyChild.transform.right * RoadFollower.roadWidth / pathToUse.roadWidthFactor;
                dummyChild.transform.rotation = dummyChild.transform.rotation * origRotation;
                returnValue = dummyChild.transform.position;

                if (child.gameObject.name.Equals("Coin"))
                {
                    if (generatingCoinCount == -1)
                    {
                        generatingCoinCount = 0;
                    }
                    else
                    {
                        generatingCoinCount++;
                    }
                }
                else
                {
                    generatingCoinCount = -1;
                }
                lastPassedRoadCount = zProportion;
            }
        }
        return returnValue;
    }


    /// <summary>
    /// Falls back to the player's current road for previousPath, loads the next pattern (from the
    /// selector, or the level manager's last level when onePathOnly is set) and its generation
    /// order, and restarts at the first node.
    /// </summary>
    private void selectNextObstacleSet()
    {
        if (previousPath == null)
        {
            previousPath = Player.sharedPlayer().roadFollower.pathScript;
        }
        if (!onePathOnly)
        {
            nowPatternNodeData = patternSelector.getNextPatternObjectData();
            childIndices = Player.sharedPlayer().levelManager.GetChildindices(levelMapDataService.GetObjectNameWithIndex(nowPatternNodeData.levelName)).ToArray();
        }
        else
        {
            nowPatternNodeData = Player.sharedPlayer().levelManager.GetLastLevelData();
            childIndices = Player.sharedPlayer().levelManager.GetChildindices(levelMapDataService.GetObjectNameWithIndex(nowPatternNodeData.levelName)).ToArray();
        }
        currentIndexID = 0;
    }

    /// 
    /// 当切换到下一条路时，将路径设置为下一个新路径
    /// 取消接下来的拉伸
    /// 
    public void OnSwitchToNextRoadWithPath(Path newPath)
    {
        // The first road received becomes the current road; later ones are queued as nextPath
        // until generation reaches the end of the current road.
        if (currentPath == null)
        {
            currentPath = newPath;
            nextPath = null;
        }
        else
        {
            nextPath = newPath;
        }
        // If generation had stalled for lack of a road, it moves forward at once. The
        // zPassedRoadCount computed at the stall is already relative to the new road, except at a
        // pattern start in switchAtRoadStartOnly mode, where it resets to 0.
        if (stretchedToNoRoad && nextPath != null)
        { // prepare for to stretch the pattern
            previousPath = currentPath;
            currentPath = newPath;// switch
            nextPath = null;
            if (!switchAtRoadStartOnly)
            {
                UnityEngine.Debug.Log("zProp + " + zPassedRoadCount);
            }
            else
            {
                if (currentIndexID == 0)
                {
                    zPassedRoadCount = 0;
                }
            }
            lastPassedRoadCount = 0;
        }
        stretchedToNoRoad = false; // we stretch once only
    }

    /// 
    /// 当切换到下一条路时，将路径设置为下一个新路径
    /// 取消接下来的拉伸
    /// 
    public void OnSwitchToNextRoad(Notification notif)
    {
        // The notification must carry the new Path under NEXT_ROAD_KEY; otherwise the dictionary
        // lookup or the cast fails.
        Path tNextRoad = (Path)notif.data[NEXT_ROAD_KEY];
        OnSwitchToNextRoadWithPath(tNextRoad);
    }

    private float NewdistenceZ;

    /// <summary>
    /// Returns at most one ordinary object, one that is more than 60 units behind the player in z,
    /// and at most one road object, one more than 2000 behind, per call. Stopping right after
    /// Remove keeps the foreach from going on over a modified LinkedList.
    /// </summary>
    private void removeObstacles()
    {
        foreach (var childObj in usedObjects)
        {
            NewdistenceZ = childObj.transform.position.z - Player.sharedPlayer().transform.position.z;

            if (NewdistenceZ < RoadGoSlepDis)
            {

                if (childObj.tag.Equals("RelivePoint"))
                {
                    // Passed objects also leave the relive-point and flight-route lists, so the
                    // queries below never see pooled objects.
                    relivePointObjects.Remove(childObj);
                }
                if (childObj.name.StartsWith("LM_W_w1") || childObj.name.StartsWith("IO_Co_a"))
                {
                    VelveRenZoubi.Remove(childObj);
                }
                ObjectPool.DefaultObjectPool.returnObjectToPool(childObj);
                usedObjects.Remove(childObj);
                break;
            }
        }


        foreach (var childObj in usedRealRoadObjects)
        {
            NewdistenceZ = childObj.transform.position.z - Player.sharedPlayer().transform.position.z;

            if (NewdistenceZ < -2000)
            {
                usedRealRoadObjects.Remove(childObj);
                if (childObj.name.StartsWith("LVL"))
                {
                    // Road pieces named LVL are destroyed instead of pooled.
                    Destroy(childObj);
                    return;
                }
                ObjectPool.DefaultObjectPool.returnObjectToPool(childObj);

                return;
            }
        }
    }

    /// <summary>
    /// Returns the first tracked relive point, in generation order, that lies more than 0 and less
    /// than 118 units in z past enterFeverZPosition and was not born on the road the player's
    /// follower has ahead; it returns null otherwise.
    /// </summary>
    public GameObject GetForwardRebirthPoint()
    {
        float dis = 0.0f;
        foreach (var obj in relivePointObjects)
        {
            dis = obj.transform.position.z - Player.sharedPlayer().enterFeverZPosition;
            if (dis > 0 && dis < 118 * 1 && obj.GetComponent<RelivePointObject>().getBornPath() != Player.sharedPlayer().basicMovement.roadFollower.pathAhead)
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// Picks the relive point ahead of gobjSrc in z that has the smallest squared distance. The
    /// starting bound of 10000 limits the search to within 100 units, destroyed entries are
    /// skipped, and on a tie the later entry wins.
    /// </summary>
    public GameObject GetNearliestRelivePoint(GameObject gobjSrc)
    {

        if (!gobjSrc) return null;

        GameObject res = null;
        float dist = 10000.0f;

        Vector3 temp = Vector3.zero;
        Vector3 srcpos = gobjSrc.transform.position;
        foreach (var obj in relivePointObjects)
        {
            if (obj)
            {
                temp = srcpos - obj.transform.position;
                if (temp.z < 0 && temp.sqrMagnitude <= dist)
                {
                    dist = temp.sqrMagnitude;
                    res = obj;
                }
            }
        }
        return res;
    }




    /// <summary>
    /// True when another tracked flight-route object lies ahead in z by at most TriggerChangdu + 5
    /// and is within 1 unit in both x and y. For example, a TriggerChangdu of 10 accepts an object
    /// up to 15 units ahead.
    /// </summary>
    public bool GetVelveRenZoubiLianxu(GameObject _VelveRenZouBi, float TriggerChangdu)
    {
        if (!_VelveRenZouBi) return false;
        bool islianxu = false;
        Vector3 temp = Vector3.zero;
        Vector3 srcpos = _VelveRenZouBi.transform.position;
        foreach (var obj in VelveRenZoubi)
        {
            if (!obj.Equals(_VelveRenZouBi) && obj.transform.position.z > srcpos.z)
            {
                temp = obj.transform.position - srcpos;
                if (temp.z <= TriggerChangdu + 5.0f && Mathf.Abs(temp.y) < 1 && Mathf.Abs(temp.x) < 1)
                {
                    islianxu = true;
                    return islianxu;
                }
            }
        }
        return islianxu;
    }




    /// <summary>
    /// Places the next nodes of the current pattern. It stops when the pattern is exhausted, when
    /// generation has stalled, or when the last placed node is already more than 240 units ahead in
    /// the player's parent space.
    /// </summary>
    private void generateMoreObstacles()
    {
        if (currentIndexID == childIndices.Length)
        {
            return;
        }

        if (stretchedToNoRoad)
        { // hold until road changes
            return; // it's ok not generate some objects after the road ends since they are invisible
        }

        Vector3 inPlayerSpace = Player.sharedPlayer().transform.parent.InverseTransformPoint(frontPoint);
        if (currentIndexID > 0 && inPlayerSpace.z > frontlineDist)
        {
            return;
        }

        // The loop returns once it is two past startID, so each call places at most two nodes. For
        // example, starting at 5 it places 5 and 6 and then returns at 7.
        int genCountPerFrame = 1;
        int startID = currentIndexID;
        while (currentIndexID < childIndices.Length)
        {
            if (currentIndexID - startID > genCountPerFrame)
            {
                return;
            }

            LevelNode childNodeData = new LevelNode();
            childNodeData = nowPatternNodeData.levelNodeList[childIndices[currentIndexID]];

            // The node does not fit on the current road, so either generation stalls until a road
            // arrives or the queued nextPath is switched to.
            if (checkStretchToNoRoadData(currentPath, childNodeData))
            {// need to stretch to no road
                if (nextPath == null)
                {
                    stretchedToNoRoad = true;
                    if (currentIndexID > 0)
                    {
                        if (switchAtRoadStartOnly)
                        {
                            zPassedRoadCount--;
                            break;
                        }
                        else
                        {
                            // Re-bases the offset on the next road so that this node lands where
                            // the last object was placed. Example: with last 0.9 and node z at 0.3
                            // road lengths, the offset is -0.4, so after the switch the node's
                            // proportion is -0.1, which is 0.9 along the previous road.
                            zPassedRoadCount = lastPassedRoadCount - childNodeData.levelNodePostionZ / Path.roadLength - 1;
                        }
                    }
                    else
                    {
                        // At a pattern start, the offset puts the pattern origin one
                        // patternInterval past the last object, expressed relative to the next
                        // road.
                        zPassedRoadCount = lastPassedRoadCount + patternInterval / Path.roadLength - 1;
                    }
                    break;
                }
                else
                {
                    previousPath = currentPath;
                    currentPath = nextPath;
                    nextPath = null;
                    // Equivalent to zPassedRoadCount - 1, which keeps positions continuous across
                    // the switch. For example, 0.7 becomes -0.3, so the node's proportion drops by
                    // one road length.
                    zPassedRoadCount = -(1 - zPassedRoadCount);
                    lastPassedRoadCount = 0;


                    if (checkStretchToNoRoadData(currentPath, childNodeData))//check stretchToNoRoad
                    {
                        UnityEngine.Debug.LogError("still stretched!!! " + currentPath.gameObject.transform.parent.transform.position.ToString());
                        stretchedToNoRoad = true;
                        break;
                    }

                    else
                    {
                        // Honors SkipToNextPattern at this road boundary: the next pattern is
                        // requested and the offsets reset, but the current node is still placed
                        // below with an offset of 0.
                        if (shouldSwitchAtNextRoad)
                        {
                            UnityEngine.Debug.LogError("should run here!!!");
                            shouldSwitchAtNextRoad = false;
                            selectNextOne = true;
                            zPassedRoadCount = 0;
                            lastPassedRoadCount = 0;
                        }


                    }




                }


            }
            frontPoint = AdjustObstaclesWithData(currentPath, childNodeData);
            currentIndexID++;

            // Stops early once the placed node is more than 240 units from the player.
            if (Vector3.Distance(frontPoint, Player.sharedPlayer().transform.position) > frontlineDist)
            {
                break;
            }
        }

        // Pattern finished. A onePathOnly manager switches itself off; in switchAtRoadStartOnly
        // mode the next pattern waits for a fresh road (or takes the queued one at an offset of
        // 0); otherwise it starts one patternInterval after the last object. For example, 0.6 +
        // 0.05 gives 0.65.
        if (currentIndexID == childIndices.Length)
        {
            if (onePathOnly)
            {
                gameObject.SetActive(false);
            }
            if (switchAtRoadStartOnly)
            { // switch to next road only when current road ends
                if (nextPath == null)
                {
                    stretchedToNoRoad = true;
                }
                else
                {
                    previousPath = currentPath;
                    currentPath = nextPath;
                    nextPath = null;
                    zPassedRoadCount = 0;
                    lastPassedRoadCount = 0;
                }
            }
            else
            {
                zPassedRoadCount = lastPassedRoadCount + patternInterval / Path.roadLength;
            }

            selectNextOne = true;
        }



    }

    /// <summary>
    /// Only sets a flag; it takes effect the next time a node makes generateMoreObstacles switch to
    /// a queued road.
    /// </summary>
    public void SkipToNextPattern()
    {
        shouldSwitchAtNextRoad = true;
    }

    /// <summary>
    /// Requests the named object from the pool and, in the callback, copies the computed transform
    /// onto it, tracks it in the matching lists and, for path-aware objects, records the road and
    /// proportion where it was born.
    /// </summary>
    private void activateGameObject(string gameObjectName, Transform gameObjectTransform, Path bornPath, float zProportion, Transform localTransform)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool(gameObjectName, (gameobject) =>
        {
            GameObject childObj = gameobject;
            if (childObj == null)
            {
                // When the pool has nothing for the name, the object behind gameObjectTransform is
                // deactivated and nothing is tracked.
                gameObjectTransform.gameObject.SetActive(false);
                return;
            }
            //添加到回收池列表
            if (childObj.name.StartsWith("LVL_"))
            {
                // At most three road pieces are kept: with three already tracked, the oldest goes
                // back to the pool before the new one is added.
                if (usedRealRoadObjects.Count > 2)
                {
                    GameObject oldestRoadObj = usedRealRoadObjects.First.Value;
                    usedRealRoadObjects.RemoveFirst();
                    ObjectPool.DefaultObjectPool.returnObjectToPool(oldestRoadObj);
                }

                usedRealRoadObjects.AddLast(childObj);
            }
            else
            {
                usedObjects.AddLast(childObj);
            }

            childObj.transform.position = gameObjectTransform.position;
            childObj.transform.rotation = gameObjectTransform.rotation;
            childObj.transform.localScale=gameObjectTransform.localScale;
            if (childObj.name.StartsWith("LVL"))
            {
                // localEulerAngles x, truncated to an int. A value of 270 is replaced by
                // -89.99999; a value of 0 makes the first child take -89.99999 instead, which
                // requires the object to have a child.
                int tQ = ((int)(childObj.transform.localEulerAngles.x));
                if (tQ>-90&& tQ<=-89)
                {
                    childObj.transform.localEulerAngles = new Vector3(-89.99999f, childObj.transform.localEulerAngles.y, childObj.transform.localEulerAngles.z);
                }
                if (tQ == 270)
                {
                    childObj.transform.localEulerAngles = new Vector3(-89.99999f, childObj.transform.localEulerAngles.y, childObj.transform.localEulerAngles.z);
                }
                if (tQ == 0)
                {
                    childObj.transform.GetChild(0).localEulerAngles = new Vector3(-89.99999f, childObj.transform.GetChild(0).localEulerAngles.y, childObj.transform.GetChild(0).localEulerAngles.z);
                }

            }
            if (childObj.tag.Equals("PathAware") || childObj.tag.Equals("RelivePoint"))
            {
                PathAwareObject pathAware = childObj.GetComponent<PathAwareObject>();
                if (pathAware != null)
                {
                    // localTransform.localPosition is the node's pattern-space position, so the
                    // object records the road, the proportion and its pattern offset.
                    pathAware.setBornPosition(bornPath, zProportion, localTransform.localPosition);
                    if (childObj.tag.Equals("RelivePoint"))
                    {
                        // Relive points are tracked only when they carry a PathAwareObject.
                        relivePointObjects.Add(childObj);
                    }
                }
            }

            if (childObj.name.StartsWith("LM_W_w1") || childObj.name.StartsWith("IO_Co_a"))
            {
                VelveRenZoubi.Add(childObj);
            }
        }, gameObjectTransform, localTransform, true);

    }

    void OnPauseObstacleManager()
    {
        paused = true;
    }

    void OnResumeObstacleManager()
    {
        paused = false;
    }
    private int generatingCoinCount = -1;

    /// <summary>
    /// Collects the names of the LVL-prefixed road prefabs in the current pattern, in generation
    /// order, and stops after two. It needs a selected pattern, because childIndices is null after
    /// Cleanup.
    /// </summary>
    public List<string> GetCurrentLvPrefanbName()
    {
        List<string> lvPreNamelist = new List<string>();
        for (int i = 0; i < childIndices.Length; i++)
        {
            LevelNode childNodeData = nowPatternNodeData.levelNodeList[childIndices[i]];
            string prefanbName = levelMapDataService.GetObjectNameWithIndex(childNodeData.levelNodeName);
            if (prefanbName.StartsWith("LVL"))
            {
                lvPreNamelist.Add(prefanbName);
            }
            if (lvPreNamelist.Count > 1)
            {
                break;
            }
        }
        return lvPreNamelist;
    }
}
