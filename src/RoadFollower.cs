/*
 * Moves an object along a chain of Path point lists, one segment at a time. StartNextSection sets
 * how long the current segment takes at the current speed, and UpdatePosition adds frame time to
 * duration and steps index when a segment is done. At a path's end the slots shift, so
 * nextPathScript becomes pathScript and pathAhead moves up. OnSwitchRoad fills those slots from
 * road triggers, either starting the follower or queuing the next path. The proportion methods
 * convert between index plus duration and a 0..1 fraction of a path; GetPostionByDelayTime and
 * GetDestinationZpropotionPath use them to look back or ahead, crossing into neighbouring paths
 * held by the shared player's follower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Result of GetDestinationZpropotionPath: a fraction along destinationPath, where destinationPath
/// may be null when no neighbouring path is found.
/// </summary>
public class DestinationData {
    public float destinationZporportion;
    public Path destinationPath;
    public DestinationData() {
        
    }
}
public class RoadFollower : MonoBehaviour {
	/// <summary>
	/// Sideways offset along the road's right direction; UpdatePosition divides it by the path's
	/// roadWidthFactor, while getPositionByProportion uses it unchanged.
	/// </summary>
	public static float roadWidth = 3.5f;

	public Path pathScript;
	public Path pathAhead;
	public Path nextPathScript;
	public float speed;
    [SerializeField]
    private float _speedBackUp;
    /// <summary>
    /// The getter adds GetSpeedXiShu to the stored value but the setter stores the raw value, so
    /// writing 10 and reading it back gives 10, 8 or 6 depending on that adjustment.
    /// </summary>
    public float speedBackup
    {
        get { return _speedBackUp + GetSpeedXiShu(); }
        set { _speedBackUp = value; }
    }
    public bool reverse;
	public GameObject roationGameobject;

    [SerializeField]
    public float proportion;
    /// <summary>
    /// Index of the path element that ends the current segment, which runs from element index - 1
    /// to index; on a path it ranges from 1 to length - 1, and -1 means no path has been entered,
    /// so UpdatePosition does nothing.
    /// </summary>
    private int index = -1;
    /// <summary>
    /// Paths already finished going forward, in order; deleteAllRoads returns their roads to the
    /// pool.
    /// </summary>
    public LinkedList<Path> pastPaths = new LinkedList<Path>();
    private float currentRoadWidthFactor;
    /// <summary>
    /// Path before the one most recently entered through a trigger; SetBackOnPath moves back onto
    /// it, and GetPostionByDelayTime reads it when the look-back falls before the current path.
    /// </summary>
    private Path lastPath;

    [SerializeField]
    private bool adjustHeightUp;
	[SerializeField]
	private bool adjustHeightDown;
    [SerializeField]
    private bool sleepWalking;
    
    /// <summary>
    /// Lets the first UpdatePosition after Reset run even while the player is dead, paused or
    /// stopped.
    /// </summary>
    private bool initialUpdate;

    /// <summary>
    /// Seconds spent on the current segment, while time is the seconds the whole segment takes, so
    /// duration / time is the 0..1 progress used for interpolation.
    /// </summary>
    private double duration;
    private double time;

    private bool needPutPlayerOnLeft;
    private bool needPutPlayerOnRight;

    private GameObject rootGameobject;

    private const float firstRebirthReduce = -2f;
    private const float SecondRebirthReduce = -4f;

    private static Player _playerscript;
    private static Player playerscript
    {
        get
        {
            if (_playerscript == null)
            {
                _playerscript = Player.sharedPlayer();
            }
            return _playerscript;
        }
    }

    // For saving turning status when pausing..
    private float turningProgress = -1f;

    // Sometimes the vanish of the previous path will cause another road trigger set,so we need to distinguish every side they triggered
    private HashSet<Vector3> pathRoadTriggerSet = new HashSet<Vector3>();
    public Path GetNextPathScript()
    {
        return nextPathScript;
    }


    public void SetNextPathScript(Path nextPath)
    {
        this.nextPathScript = nextPath;
    }
    /// <summary>
    /// Takes the follower off any path (index -1) until a trigger or setCurrentProportion places it
    /// again; time gets a nonzero value so duration / time stays defined before StartNextSection
    /// runs.
    /// </summary>
    public void Reset(bool clearPathRoadTriggerSet = true) {
        if (clearPathRoadTriggerSet) {
            pathRoadTriggerSet.Clear();
        }
        pathScript = null;
        nextPathScript = null;
        index = -1;
        lastPath = null;
        pastPaths.Clear();
        initialUpdate = true;
        time = 0.04298052936792374;
    }

    public int getCurrentIndex() {
        return index;
    }

    public double getTime() {
        return time;
    }

    public double getDuration() {
        return duration;
    }

    public float getTurningProgress() {
        return turningProgress;
    }

    public void setTurningPorgress(float _p) {
        turningProgress = _p;
    }

    /// <summary>
    /// Gathers the road objects (each path's parent) of past, current, next and ahead paths before
    /// Reset clears pastPaths and the slots, so the list must be built first; pathScript must be
    /// set. The coroutine returns them to the pool one second later.
    /// </summary>
    public void deleteAllRoads() {
        roadToDelete = new List<GameObject>();
        foreach (Path pastPath in pastPaths) {
            roadToDelete.Add(pastPath.transform.parent.gameObject);
        }
        // delete current
        roadToDelete.Add(pathScript.transform.parent.gameObject);

        if (nextPathScript != null) {
            roadToDelete.Add(nextPathScript.transform.parent.gameObject);
        }

        if (pathAhead != null) {
            roadToDelete.Add(pathAhead.transform.parent.gameObject);
        }

        Reset();

        // Delay destroy for not getting info wrong in update..!?
        StartCoroutine(deleteAllRoadsWithDelay());
    }

    private IList<GameObject> roadToDelete;

    IEnumerator deleteAllRoadsWithDelay() {
        yield return new WaitForSeconds(1f);
        foreach (GameObject go in roadToDelete) {
            ObjectPool.DefaultObjectPool.returnObjectToPool(go);
        }
        roadToDelete.Clear();
    }

    /// <summary>
    /// Puts the follower on a new path without touching index or duration, and drops any queued
    /// next path.
    /// </summary>
    public void setPath(Path newPath) {
        pathScript = newPath;
        nextPathScript = null;
        currentRoadWidthFactor = newPath.roadWidthFactor;
    }

    /// <summary>
    /// Stores the raw speed as the backup and climbs to the topmost ancestor, which UpdatePosition
    /// moves and rotates.
    /// </summary>
    private void Awake() {
        this.currentRoadWidthFactor = 1.0f;
        Reset();
        speedBackup = speed;

        rootGameobject = this.gameObject;
        while (rootGameobject.transform.parent != null) {
            rootGameobject = rootGameobject.transform.parent.gameObject;
        }
    }

    public void SetSpeedBackUp(float speed)
    {
        this.speedBackup = speed;
    }

    public float GetSpeedBackUp()
    {
        return this.speedBackup;
    }

    /// <summary>
    /// Moves the parent sideways by the player's local x and then zeroes that x, so the player
    /// keeps its world position. If a left/right move is still running (leftRightDuration not -1),
    /// it is finished first and the camera x is set to 0; otherwise the camera x is shifted by the
    /// negated local x.
    /// </summary>
    public void switchParentPositionToSide() {
        Player playerscript = RoadFollower.playerscript;

        if (playerscript.leftRightDuration != -1)
        {
            playerscript.completeLeftRightMovement();
            playerscript.cameraManager.CameraPositionX = 0;
            playerscript.isAutoTurning = false;
            Debug.LogError("still tweening");
        }
        else
        {
            float diffToAdd = -playerscript.transform.localPosition.x;
            playerscript.cameraManager.CameraPositionX += diffToAdd;
        }

        transform.parent.position += playerscript.transform.localPosition.x * transform.parent.right;
        playerscript.transform.localPosition = new Vector3(0, playerscript.transform.localPosition.y, playerscript.transform.localPosition.z);
    }

    /// <summary>
    /// Fraction of the path covered, (index - 1 + duration / time) / (length - 1): with 11
    /// elements, index 3 and half the segment done, that is (2 + 0.5) / 10 = 0.25. With no path it
    /// returns -1.
    /// </summary>
    public float getCurrentProportion() {
        if (pathScript == null) {
            return -1;
        }
        return (float)((index + (duration / time) - 1) / (pathScript.GetPathLength() - 1));
    }

    public PositionAndRotation GetPostionByDelayTime(float delayTime)
    {
        PositionAndRotation result = null;
        // Number of whole segments of the current segment's duration that delayTime spans, so
        // every earlier segment is treated as taking the same time.
        int numberFrameBefore = (int)(delayTime / time);
        if (pathScript == null)
        {
            return result;
        }
        float currentP = (float)((index - numberFrameBefore + (duration / time) - 1) / (pathScript.GetPathLength() - 1));
        // A negative fraction lies before the current path, so it is read on lastPath (or the
        // current path if there is none), counted back from that path's end.
        if (currentP < 0)
        {
            if (lastPath == null)
            {
                lastPath = pathScript;
            }
            result = getPositionByProportion(lastPath, 1f + currentP - 0.00136f);
        }
        else
        {
            result = getPositionByProportion(pathScript, currentP);
        }

        return result;
    }
    /// <summary>
    /// Converts distance into segments using the current segment's length, adds the current
    /// position and turns the sum into a fraction of the current path. A result outside 0..1 is
    /// moved to a neighbour by GetDestinationPath and wrapped: 1.4 becomes 0.4 on the next path,
    /// and -0.3 becomes 0.7 on the previous one. index must be at least 1.
    /// </summary>
    public DestinationData GetDestinationZpropotionPath(float distance) {
        DestinationData result = new DestinationData();
        float elementDistance = Vector3.Distance(pathScript.GetPathElement(index - 1), pathScript.GetPathElement(index));
        int totallength = pathScript.GetPathLength();
        float destinationZpropotion = distance / elementDistance;
        
        if (destinationZpropotion < 0)
        {
       
            // Going back stays on pathScript unless the fraction is still negative after adding
            // the current position.
            destinationZpropotion = (float)((index + destinationZpropotion + (duration / time) - 1) / (totallength - 1));
            result.destinationPath = pathScript;
            if (destinationZpropotion < 0)
            {
                result.destinationPath = GetDestinationPath(destinationZpropotion);
                destinationZpropotion = destinationZpropotion - (int)destinationZpropotion + 1;
            }
        }
        else
        {
            
            destinationZpropotion = (float)((index + destinationZpropotion + (duration / time) - 1) / (totallength - 1));
            
            result.destinationPath = GetDestinationPath(destinationZpropotion);
            destinationZpropotion = destinationZpropotion - (int)destinationZpropotion;
                
        }
        result.destinationZporportion = destinationZpropotion;
        return result;
    }

    /// <summary>
    /// Fractions in 0..1 stay on pathScript. Otherwise the result depends on which of the shared
    /// player's follower slots pathScript matches. From its current path, 1 to 2 gives its next
    /// path (or pathAhead when none is queued) and 2 and above gives pathAhead. From its pathAhead,
    /// a negative fraction gives its next path. From its next path, a negative fraction gives its
    /// current path and 1 to 2 gives pathAhead. Every other case gives null.
    /// </summary>
    private Path GetDestinationPath(float destinationZporportion)
    {
        if (destinationZporportion >= 0 && destinationZporportion < 1) {
            return pathScript;
        }
        if (pathScript == Player.sharedPlayer().basicMovement.roadFollower.pathScript) {
            if (destinationZporportion < 0) {
                return null;
            }
            else if (destinationZporportion >= 1.0f&&destinationZporportion<2.0f) {
                if (Player.sharedPlayer().basicMovement.roadFollower.nextPathScript != null) {
                    return Player.sharedPlayer().basicMovement.roadFollower.nextPathScript;
                }
                else {
                    return Player.sharedPlayer().basicMovement.roadFollower.pathAhead;
                }
            }
            else {
                return Player.sharedPlayer().basicMovement.roadFollower.pathAhead;
            }
        }else if (pathScript == Player.sharedPlayer().basicMovement.roadFollower.pathAhead) {
            if (destinationZporportion < 0) {
                return Player.sharedPlayer().basicMovement.roadFollower.nextPathScript;
            }
        }else if(pathScript == Player.sharedPlayer().basicMovement.roadFollower.nextPathScript) {
            if (destinationZporportion < 0) {
                return Player.sharedPlayer().basicMovement.roadFollower.pathScript;
            } else if (destinationZporportion >= 1.0f&&destinationZporportion<2.0f) {
                return Player.sharedPlayer().basicMovement.roadFollower.pathAhead;
            }else {
                return null;
            }
        }
        return null;
    }
    /// <summary>
    /// Inverse of getCurrentProportion: it splits the fraction into a segment and a local part,
    /// recomputes time and sets duration to match. With 11 elements, 0.25 gives floor(2.5) = 2,
    /// local 0.5 and index 3. A fraction of 1 lands on the last element, so it is stepped back to
    /// index 10 with local 1.
    /// </summary>
    public void setCurrentProportion(float zProportion) {
        sleepWalking = false;
        index = Mathf.FloorToInt(zProportion * (pathScript.GetPathLength() - 1));

        float localProportion;
        if (index == (pathScript.GetPathLength() - 1)) {
            index--;
            localProportion = 1.0f;
        }
        else {
            localProportion = zProportion * (pathScript.GetPathLength() - 1) - index;
        }

        index++;

        StartNextSection();
        // Must follow StartNextSection, which zeroes duration and sets time for the new segment.
        duration = time * localProportion;
    }

    /// <summary>
    /// Stateless lookup for any path: it interpolates within the segment and offsets the point by
    /// the full roadWidth along the road's right. The rotation blends the facing of this segment
    /// and the next, using normal entry k * 2 - 1 for the segment ending at element k; the last
    /// segment has no next one, so only its own facing is used.
    /// </summary>
    public static PositionAndRotation getPositionByProportion(Path path, float proportion) {
        PositionAndRotation result = new PositionAndRotation();
        int index = Mathf.FloorToInt(proportion * (path.GetPathLength() - 1));

        float localProportion;
        if (index == (path.GetPathLength() - 1)) {
            index--;
            localProportion = 1.0f;
        }
        else {
            localProportion = proportion * (path.GetPathLength() - 1) - index;
        }

        index++;
        Vector3 finalPos = Vector3.Lerp(path.GetPathElement(index - 1), path.GetPathElement(index), localProportion);
        finalPos += roadWidth * path.transform.parent.right;
        result.position = finalPos;

        // cal rotation
        Quaternion curRotation;
        if (index < path.GetPathLength() - 1) {
            curRotation =
                Quaternion.Lerp(
                    Quaternion.LookRotation(path.GetPathElement(index) - path.GetPathElement(index - 1), path.GetNormalElement(index * 2 - 1)),
                    Quaternion.LookRotation(path.GetPathElement(index + 1) - path.GetPathElement(index), path.GetNormalElement((index + 1) * 2 - 1)),
                    localProportion);
        }
        else {
            curRotation =
                Quaternion.LookRotation(path.GetPathElement(index) - path.GetPathElement(index - 1), path.GetNormalElement(index * 2 - 1));
        }
        result.rotation = curRotation;
        return result;
    }

    /// <summary>
    /// The result of FaLaoHuHang.JieFaLaoZheng on this round's rebirth count picks an index: 9999
    /// gives 0, 1111 gives 1, 2222 gives 2 and anything else gives 3. Only in EASYTTRAVEL mode,
    /// while ElmeTiaDSer.IsUnlockNormalTravel() is false, is the result nonzero: -2 for index 1 and
    /// -4 for indexes 2 and 3.
    /// </summary>
    public float GetSpeedXiShu()
    {
        float SpeedXiShu = 0;

        int rank = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRebirthTimeInThisRound());

        int RebirthTimeIndex;
        switch (rank)
        {
            case 1111: RebirthTimeIndex = 1; break;
            case 2222: RebirthTimeIndex = 2; break;
            case 3333: RebirthTimeIndex = 3; break;
            case 9999: RebirthTimeIndex = 0; break;
            default: RebirthTimeIndex = 3; break;
        }

        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode() == GAMEPLAYMODE.EASYTTRAVEL && !ElmeTiaDSer.IsUnlockNormalTravel())
        {
            if (RebirthTimeIndex == 0)
            {
                SpeedXiShu = 0;
            }

            else if (RebirthTimeIndex == 1)
            {
                SpeedXiShu = firstRebirthReduce;
            }

            else
            {
                SpeedXiShu = SecondRebirthReduce;
            }
        }
        
        return SpeedXiShu;
    }

    /// <summary>
    /// Per-frame step: it adds frame time (none when timeFreeze is set) to duration, advances over
    /// finished segments carrying the leftover time, changes path at an end, then places and
    /// rotates the root object between the segment ends.
    /// </summary>
    public void UpdatePosition(bool timeFreeze = false) {
        if (sleepWalking) {
            transform.parent.transform.position += transform.parent.transform.forward * speed * Player.dt;
            return;
        }

		if (reverse) {
			if (pathScript != null) {
				if (!pathScript.transform.parent.gameObject.activeSelf) {
					// A reverse follower whose road has been deactivated leaves the path and keeps
					// moving straight ahead.
					sleepWalking = true;
					return;
				}
			}
		}

        if (index == -1) {
            return;
        }

        // After the first update, nothing moves while the player is dead, paused or stopped.
        if (!initialUpdate) {
            if (!playerscript.alive || playerscript.isPause || playerscript.isStop) {
                return;
            }
        }

        if (initialUpdate) {
            initialUpdate = false;
        }
        
		float dt = 0;
		if (!timeFreeze) {
			dt = playerscript.isFixedDt() ? Player.fixedDt	: Player.dt;

		}
		
		duration += dt;
        
        float timer = (float)(duration / time);
        bool roadChanged = false;
        double durationExceeded;
        // Segments only advance once the start animation has been shown; before that timer can
        // exceed 1, and the Lerp calls below clamp it to the segment end.
        if (playerscript.GetisShownStartAnimaiton()) {
            // A long frame can cover several segments, so the loop repeats: with segment times of
            // 0.1, a duration of 0.25 steps twice and leaves 0.05.
            while (timer >= 1) {
                // update current duration
                durationExceeded = duration - time;
                if (!reverse) {
                    index++;
                }
                else {
                    index--;
                }

                // Forward followers leave a path after its last element, and reverse ones leave on
                // reaching element 0.
                if (reverse && index == 0 || (!reverse && pathScript != null && index >= pathScript.GetPathLength())) {
                    
                    // road change
					if (!reverse &&
						pathScript.transform.parent.gameObject.name != "road-sea-start" && pathScript.transform.parent.gameObject.name != "road-Fever-Start") {
                        pastPaths.AddLast(pathScript);

                        if (pathScript == RoadCretor.leftStartSection) {
                            ObjectPool.DefaultObjectPool.returnObjectToPool(RoadCretor.rightStartSection.transform.parent.gameObject);
                            RoadCretor.leftStartSection = null;
                            RoadCretor.rightStartSection = null;
                        }
                        
                        else if (pathScript == RoadCretor.rightStartSection) {
                            ObjectPool.DefaultObjectPool.returnObjectToPool(RoadCretor.leftStartSection.transform.parent.gameObject);
                            RoadCretor.leftStartSection = null;
                            RoadCretor.rightStartSection = null;
                        }
                    }
                    
                    if (turningProgress != -1) {
                        turningProgress = -1;
                    }

                    // The slots shift forward; with no next path the follower stops here, and a
                    // reverse follower also returns to index -1.
                    pathScript = nextPathScript;
                    nextPathScript = pathAhead;
                    pathAhead = null;

                    roadChanged = true;

                    if (pathScript == null) {
                        if (reverse) {
                            index = -1;
                        }
                        return;
                    }

                    if (!reverse) {
                        index = 1;

                        // Entering a side path recentres the player on its parent and restarts the
                        // turn progress at 0.
                        if (pathScript.isLeft || pathScript.isRight) {
                            switchParentPositionToSide();
                            playerscript.leftRightStatus = LeftRightStatus.MIDDLE;
                            turningProgress = 0;
                        }
                    }
                    else {

                        // Reverse followers start at the path's last element, and fall back to
                        // sleepwalking if that road was already recycled.
                        if(!pathScript.transform.parent.gameObject.activeSelf)
                        {
                            Debug.LogError("next path of reversed follower is already recycled!");
                            sleepWalking = true;
                            return;
                        }
                        index = pathScript.GetPathLength() - 1;
                    }
                    currentRoadWidthFactor = pathScript.roadWidthFactor;
                }
                
                // The new segment is measured before the leftover time is restored, because
                // StartNextSection zeroes duration.
                StartNextSection();
                duration = durationExceeded;
                timer = (float) (duration / time);
            }
        }

        if (pathScript == null) {
            return;
        }

        Quaternion rotation;
        if (!reverse) {
            rootGameobject.transform.position = Vector3.Lerp(pathScript.GetPathElement(index - 1), pathScript.GetPathElement(index), timer);
            if (index < (pathScript.GetPathLength() - 1)) {
                rotation =
                    Quaternion.Lerp(
                        Quaternion.LookRotation(pathScript.GetPathElement(index) - pathScript.GetPathElement(index - 1),
                            pathScript.GetNormalElement(index * 2 - 1)),
                        Quaternion.LookRotation(pathScript.GetPathElement(index + 1) - pathScript.GetPathElement(index),
                            pathScript.GetNormalElement((index + 1) * 2 - 1)),
                        timer);
            }
            else {
                rotation =
                    Quaternion.LookRotation(pathScript.GetPathElement(index) - pathScript.GetPathElement(index - 1),
                        pathScript.GetNormalElement(index * 2 - 1));
            }
        }
        else {
            // Reverse motion runs from element index towards index - 1, blending towards the
            // segment before it while index > 1.
            rootGameobject.transform.position = Vector3.Lerp(pathScript.GetPathElement(index), pathScript.GetPathElement(index - 1), timer);
            if (index > 1) {
                rotation =
                    Quaternion.Lerp(
                        Quaternion.LookRotation(pathScript.GetPathElement(index - 1) - pathScript.GetPathElement(index),
                            pathScript.GetNormalElement(index * 2 - 1)),
                        Quaternion.LookRotation(pathScript.GetPathElement(index - 2) - pathScript.GetPathElement(index - 1),
                            pathScript.GetNormalElement((index - 1) * 2 - 1)),
                        timer);
            }
            else {
                rotation =
                    Quaternion.LookRotation(pathScript.GetPathElement(index - 1) - pathScript.GetPathElement(index),
                        pathScript.GetNormalElement(index * 2 - 1));
            }
        }

        // Rotation is applied to the root only when no separate rotation object is set.
        if (roationGameobject == null) {
            rootGameobject.transform.rotation = rotation;
        }

        // The sideways shift comes after placement; a roadWidthFactor of 2 halves the offset.
        rootGameobject.transform.position += roadWidth / currentRoadWidthFactor * pathScript.transform.parent.right;

        // Height changes are applied once, on the frame the follower enters a raised or lowered
        // path.
        if (roadChanged && pathScript.height > 0) {
            adjustHeightUp = true;
        }
        else if (roadChanged && pathScript.height < 0) {
            adjustHeightDown = true;
        }

        if (adjustHeightUp) {
            adjustHeightUp = false;
            playerscript.AdjustHeightUp();
        }

        if (adjustHeightDown) {
            adjustHeightDown = false;
            playerscript.AdjustHeightDown();
        }

        if (needPutPlayerOnRight) {
            needPutPlayerOnRight = false;
            playerscript.cameraManager.CameraPositionX += Player.WIDTH_RIGHT;
        }
        if (needPutPlayerOnLeft) {
            needPutPlayerOnLeft = false;
            playerscript.cameraManager.CameraPositionX += Player.WIDTH_LEFT;
        }

    }

    // Called on rebirth
    public void SetBackOnPath() {
        if (lastPath == null) {
            Debug.Log("last path null!!!");
        }

        // The slots shift back: the current path becomes the queued next path and lastPath becomes
        // current.
        pathAhead = nextPathScript;
        nextPathScript = pathScript;
        pathScript = lastPath;


        lastPath = null;

        pathAhead = null;
    }

    /// <summary>
    /// True when a stored trigger position lies within 1 unit of the given one; positions are
    /// compared by distance, not equality.
    /// </summary>
    public bool CheckPathTriggerSet(Vector3 pathToConsiderPos) {
        foreach (Vector3 p in pathRoadTriggerSet) {
            if (Vector3.Distance(p, pathToConsiderPos) < 1.0f) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Handles three cases: a RoadTrigger hit by a follower whose parent is named Momo, which also
    /// records the trigger position; a RoadTriggerEnd hit by a reverse follower; and a RoadTrigger
    /// hit by any other forward follower. In each case, a follower with index -1 starts on the
    /// trigger's path, while one already moving keeps its path and queues the trigger's path as
    /// nextPathScript.
    /// </summary>
    public void OnSwitchRoad(string triggerObjectName, Path triggerObjectPath) {
        if (triggerObjectName == "RoadTrigger" && transform.parent.name == "Momo") {
            pathRoadTriggerSet.Add(triggerObjectPath.transform.position);
            lastPath = pathScript;
            pathScript = triggerObjectPath;
            if (index == -1) {
                if(pathScript == null)
                {
                    Debug.Log("== pathscript is null =====name:"+triggerObjectName +",triggerObjectPath,name======"+triggerObjectPath.name);
                    return;
                }
                currentRoadWidthFactor = pathScript.roadWidthFactor;
                index = 1;
                StartNextSection();
                // Objects whose name starts with RoadFollowerTrigger start at 0.01 along the path
                // instead of at its first segment.
                if (name.StartsWith("RoadFollowerTrigger")) {
                    setCurrentProportion(0.01f);
                }
            }
            else {
                nextPathScript = pathScript;
                pathScript = lastPath;
            }
        }
        else if (triggerObjectName == "RoadTriggerEnd" && reverse) {
            Path lastPathScript = pathScript;
            pathScript = triggerObjectPath;
            if (index == -1) {
                // Reverse followers start at the element matching the proportion field, truncated.
                index = (int)(proportion * (pathScript.GetPathLength() - 1));

                if (pathScript == null)
                {
                    Debug.Log("== pathscript is null ==" + triggerObjectName);
                    return;
                }
                StartNextSection();
            }
            else {
                nextPathScript = pathScript;
                pathScript = lastPathScript;
                
            }
        }
        else if (reverse == false && triggerObjectName == "RoadTrigger" && transform.parent.name != "Momo") {
            // Repeated hits from the path already being followed are ignored.
            if (pathScript == triggerObjectPath) {
                return;
            }
            lastPath = pathScript;
            Path previousPath = pathScript;
            pathScript = triggerObjectPath;
            if (index == -1) {
                index = 1;
                if (pathScript == null)
                {
                    Debug.Log("== pathscript is null =====" + triggerObjectName);
                    return;
                }
                StartNextSection();
            }
            else {
                nextPathScript = pathScript;
                pathScript = previousPath;
            }
        }
    }
    private float getScaledSpeed() {
        return this.speed;
    }

    /// <summary>
    /// Resets duration and sets time to the segment length over speed, so a 2 unit segment at speed
    /// 8 takes 0.25 seconds. A speed of zero or below gives 1000 seconds, so the follower barely
    /// moves. index must be at least 1.
    /// </summary>
    public void StartNextSection() {
        duration = 0;

        if (pathScript == null)
        {
            Debug.LogError("== pathscript is null ==");
            return;
        }

        float distance = Vector3.Distance(pathScript.GetPathElement(index - 1), pathScript.GetPathElement(index));
        if (getScaledSpeed() > 0) {
            time = distance / getScaledSpeed();
        }
        else {
            time = 1000;
        }
    }
}
