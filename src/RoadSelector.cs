/*
 * Hands out the next road name or names for the current level by walking that level's road list
 * with roadCurrCount. A road-split entry yields two results, itself at x -1 and road-split-right
 * at x 1; any other entry yields one result at 0. When the list is used up, the counter wraps to
 * 0, the static tollgate count may rise and the level manager moves on to the next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadSelectResult {
    public string roadName;
    public int roadPosX;
    public int roadPosY;

    public RoadSelectResult(string _roadName, int _roadPosX = 0, int _roadPosY = 0) {
        this.roadName = _roadName;
        this.roadPosX = _roadPosX;
        this.roadPosY = _roadPosY;
    }
}

public class RoadSelector : MonoBehaviour {

    /// <summary>
    /// Position in the current level's road list; it starts at 1, and OnSwitchToXiang sets it to 0.
    /// </summary>
    private int roadCurrCount = 1;

    void Awake() {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_PATTERN_WILL_CHANGE);
    }

    public void OnSwitchToXiang() {
        roadCurrCount = 0;
	}

    public virtual IList<RoadSelectResult> GetNextRoads() {
        string currentGroundLevelName = Player.sharedPlayer().levelManager.GetCurrentLevel();


		string nextRoad = Player.sharedPlayer().levelManager.GetLevel_DetailRoadCountByLevelName()[currentGroundLevelName][roadCurrCount];
        IList<RoadSelectResult> result = new List<RoadSelectResult>();
        if (nextRoad.Equals("road-split")) {
            RoadSelectResult firstRoadResult = new RoadSelectResult(nextRoad, -1, 0);
            RoadSelectResult secondRoadResult = new RoadSelectResult("road-split-right", 1, 0);
            result.Add(firstRoadResult);
            result.Add(secondRoadResult);
        } else {
            RoadSelectResult firstRoadResult = new RoadSelectResult(nextRoad, 0, 0);
            result.Add(firstRoadResult);
        }

        roadCurrCount++;
		if (roadCurrCount == Player.sharedPlayer().levelManager.GetLevel_DetailRoadCountByLevelName()[currentGroundLevelName].Count) {
            roadCurrCount = 0;
            AddLevelCount(currentGroundLevelName);
            Player.sharedPlayer().levelManager.GotoNextLevel();
        }

        return result;
    }

    /// <summary>
    /// Static, so every selector shares it; GetCurrentTollgate adds the start group index, and -1
    /// is set while newbie guide 0 has not occurred.
    /// </summary>
    private static int currentTollgate = 0;
    private static int startIndex;
    public static int GetCurrentTollgate() {
        return currentTollgate + startIndex;
    }
    //每次开始时起始关卡会从表里面读取，而进入教程的时候星星数为0，所以只有已经通过了才读取。
    public static void ReSetCurrentTollgate()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
        {
            currentTollgate = 0;
            startIndex = Player.sharedPlayer().levelManager.GetStartGroupindex();
        }
        else
            currentTollgate = -1;
    }
    /// <summary>
    /// Counts a finished level only if it is neither a function level nor the fever level, and
    /// newbie guide 0 has occurred.
    /// </summary>
    private void AddLevelCount(string currentGroundLevelName)
    {
        var functionLevels = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFunctionLevelDic();
        for(var i = 0; i < functionLevels.Count; i ++)
        {
            if (currentGroundLevelName == functionLevels[i].levelName || currentGroundLevelName == JinxServiceFactory.SharedJinxServiceFactory().feverlevelName)
            {
                return;
            }
        }
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
        {
            currentTollgate++;
        }
    }
}
