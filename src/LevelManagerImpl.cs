/*
 * Chooses which level the player runs next and holds the tables that choice relies on.
 * IniteLevelManager fills any missing services from the shared factory, then LoadLevelData parses
 * three text tables: big groups to slots to group names, group names to level names, and level
 * names to road pieces and lengths. The first level is either a preloaded tutorial, fever or
 * pre-level from the function-open service, or is picked by FirstLevelLoad. Each later
 * GotoNextLevel call moves through the groups of the current slot, rolls a new slot when a big
 * group ends, and draws a level while recorded timestamps steer it away from recent repeats. DARK
 * and GOLDCITY instead cycle a fixed list, and travel-style modes ask LevelGroupService by
 * big-group index.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManagerImpl : LevelManager
{
	public LevelMapSelector levelMapSelector;

	public LevelMapConfiguration levelMapConfiguration;

	public LevelMapDataService levelDataService;

	private bool isSpecialLevel;

	/// <summary>
	/// Indexed as [big group][slot][position], each innermost list holding group names in row
	/// order. A new list is appended only once per unseen index, so table rows must bring in
	/// big-group and slot indices in ascending order.
	/// </summary>
	private IList<IList<IList<string>>> levelMap;

	private IDictionary<string, IList<string>> levelGroupToLevels;

	private IDictionary<string, IList<string>> level_DetailRoadCount;

	/// <summary>
	/// Length is (field count - 1) * roadLength, e.g. a row of a name plus 5 pieces gives 5 *
	/// 116.63365 = 583.16825.
	/// </summary>
	private IDictionary<string, float> levelNameToLength;

	/// <summary>
	/// Last slot rolled for each big group; seeded with -1 the first time a big group is entered.
	/// </summary>
	private IDictionary<int, int> lastBigGroupRandomIdx = new Dictionary<int, int>();

	/// <summary>
	/// Last drawn level index per group name, so the next draw from that group picks a different
	/// index when it can.
	/// </summary>
	private IDictionary<string, int> lastSmallGroupRandomIdx = new Dictionary<string, int>();

	/// <summary>
	/// Level and group timestamps are values of levelTimestamp, which rises by one per normal
	/// advance; the gap to the current value decides whether something counts as recent.
	/// </summary>
	private IDictionary<string, int> levelLastTimestampDict = new Dictionary<string, int>();

	private IDictionary<string, int> levelGroupLastTimestampDict = new Dictionary<string, int>();

	private string lastLevel;

	private string currentLevel;

	/// <summary>
	/// Position within the current slot's list of group names; reaching that list's count ends the
	/// big group.
	/// </summary>
	private int levelGroupIdx;

	private int bigGroupIdx;

	private int currentLevelGroupRandomIdx;

	private int levelTimestamp;

	private const float roadLength = 116.63365f;

	/// <summary>
	/// Until this is set, GotoNextLevel runs FirstLevelLoad instead of advancing.
	/// </summary>
	private bool firstLevelLoad;

	private bool isEventLevel;

	private int startGroupIndex = 1;

	/// <summary>
	/// Index into the DARK/GOLDCITY level list; -1 means no level from it has been chosen.
	/// </summary>
	private int PatartCurLevelIndex = -1;

	/// <summary>
	/// These properties query the factory on every access, so play mode and services are always
	/// read fresh.
	/// </summary>
	private JinxEventService CurEventService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();

	private GAMEPLAYMODE CurPlayMode => gameStatisticsService.GetStartGameMode();

	private GameStatisticsService gameStatisticsService => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();

	/// <summary>
	/// Only null fields are filled, so services assigned beforehand are kept; this must run before
	/// any level query because it builds every table.
	/// </summary>
	public void IniteLevelManager()
	{
		if (levelMapSelector == null)
		{
			levelMapSelector = JinxServiceFactory.SharedJinxServiceFactory().GetLevelMapSelector();
		}
		if (levelMapConfiguration == null)
		{
			levelMapConfiguration = JinxServiceFactory.SharedJinxServiceFactory().GetLevelMapConfiguration();
		}
		if (levelDataService == null)
		{
			levelDataService = JinxServiceFactory.SharedJinxServiceFactory().GetLevelMapDataService();
		}
		LoadLevelData();
	}

	private void LoadLevelData()
	{
		// The map table is parsed first because FirstLevelLoad and GotoNextLevel index levelMap
		// directly.
		LoadLevelDataFromLevelMapConfigDatas(levelMapSelector.GetLevelMapDataByPlayMode(CurPlayMode));
		currentLevel = JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetNextNeedLoadLevel();
		if (currentLevel == JinxServiceFactory.SharedJinxServiceFactory().feverlevelName || currentLevel.StartsWith("lv_preLevel") || currentLevel == "lv_NHTutorial_01" || currentLevel == "lv_FYZBNFTutorial_01" || currentLevel == "lv_AOETutorial_01")
		{
			// In these modes a preloaded special level is discarded and the normal first pick is
			// made instead.
			if (CurPlayMode == GAMEPLAYMODE.DARK || CurPlayMode == GAMEPLAYMODE.GOLDCITY || CurPlayMode == GAMEPLAYMODE.CHUNJIE || CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST)
			{
				currentLevel = "";
			}
			else
			{
				bool skippedPreLevel = false;
				// A pre-level is dropped once guide 8 has occurred or the test flag is "0".
				if (currentLevel.StartsWith("lv_preLevel") && (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(8) || JinxServiceFactory.SharedJinxServiceFactory().testNeedHaveFeverGuideLevel == "0"))
				{
					currentLevel = "";
					skippedPreLevel = true;
				}
				if (!skippedPreLevel)
				{
					// The preloaded level is kept and the state is set as if it were the first
					// level of big group 1, slot 0, so the next GotoNextLevel advances from there.
					currentLevelGroupRandomIdx = 0;
					lastBigGroupRandomIdx[0] = currentLevelGroupRandomIdx;
					bigGroupIdx = 1;
					levelLastTimestampDict[currentLevel] = levelTimestamp;
					firstLevelLoad = true;
				}
			}
		}
		// Each tutorial counts a play only while its guide has not occurred, and removes its
		// preload entry so it is not served again.
		if (currentLevel == "lv_NHTutorial_01")
		{
			if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(24))
			{
				gameStatisticsService.AddPlayHugeGuideTimes();
			}
			JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl.UNLOCK_HUGEMONSTER_GUIDE);
		}
		else if (currentLevel == "lv_FYZBNFTutorial_01")
		{
			if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(27))
			{
				gameStatisticsService.AddPlayFMFYZBGuideTimes();
			}
			JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl.UNLOCK_FLYMONSTER_AND_FYZB_GUIDE);
		}
		else if (currentLevel == "lv_AOETutorial_01")
		{
			if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(36))
			{
				gameStatisticsService.AddPlayAoeGuideTime();
			}
			JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().RemovePreloadLevel(UnlockFunctionImpl.UNLOCK_AOEMONSTER_GUIDE);
		}
		// An empty name means nothing was preloaded or it was discarded.
		if (currentLevel == "")
		{
			FirstLevelLoad();
		}
	}

	public int GetStartGroupindex()
	{
		return startGroupIndex;
	}

	private void LoadLevelDataFromLevelMapConfigDatas(string lvMap)
	{
		levelMap = new List<IList<IList<string>>>();
		// Each row is "bigGroup slot groupName"; parsing stops at the first blank line, so later
		// rows are ignored. For example, "1 2 groupA" appends groupA to levelMap[1][2].
		string[] array = lvMap.Split('\n');
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].Trim().Length == 0)
			{
				break;
			}
			string[] mapFields = array[i].Split('\t', ' ');
			int bigGroupIndex = int.Parse(mapFields[0]);
			if (levelMap.Count <= bigGroupIndex)
			{
				levelMap.Add(new List<IList<string>>());
			}
			int groupIndex = int.Parse(mapFields[1]);
			if (levelMap[bigGroupIndex].Count <= groupIndex)
			{
				levelMap[bigGroupIndex].Add(new List<string>());
			}
			levelMap[bigGroupIndex][groupIndex].Add(mapFields[2].Trim());
		}
		levelGroupToLevels = new Dictionary<string, IList<string>>();
		string groupsTableName = "level_groups";
		// Values 1 to 3 choose an alternate groups table; any other value keeps the default.
		int isOpenSpecialLevelMapNomber = gameStatisticsService.GetIsOpenSpecialLevelMapNomber();
		switch (isOpenSpecialLevelMapNomber)
		{
		case 1:
			groupsTableName = "level_groups_special1";
			break;
		case 2:
			groupsTableName = "level_groups_special2";
			break;
		case 3:
			groupsTableName = "level_groups_special3";
			break;
		}
		array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(groupsTableName, true).Split('\n');
		for (int j = 0; j < array.Length; j++)
		{
			if (array[j].Trim().Length == 0)
			{
				break;
			}
			string[] groupFields = array[j].Split('\t', ' ');
			groupFields = DeleteStringBlank.DeleteBlank(groupFields);
			string groupName = groupFields[0].Trim();
			// Rows repeating a group name append to the same level list.
			if (!levelGroupToLevels.TryGetValue(groupName, out IList<string> groupLevels))
			{
				groupLevels = new List<string>();
				levelGroupToLevels.Add(groupName, groupLevels);
			}
			for (int k = 1; k < groupFields.Length; k++)
			{
				if (groupFields[k].Trim().Length > 0)
				{
					groupLevels.Add(groupFields[k].Trim());
				}
			}
		}
		level_DetailRoadCount = new Dictionary<string, IList<string>>();
		levelNameToLength = new Dictionary<string, float>();
		array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("level_details", true).Split('\n');
		for (int l = 0; l < array.Length; l++)
		{
			if (array[l].Trim().Length == 0)
			{
				break;
			}
			string[] detailFields = array[l].Split('\t', ' ');
			detailFields = DeleteStringBlank.DeleteBlank(detailFields);
			string levelName = detailFields[0].Trim();
			if (!level_DetailRoadCount.TryGetValue(levelName, out IList<string> roadPieces))
			{
				roadPieces = new List<string>();
				level_DetailRoadCount.Add(levelName, roadPieces);
			}
			// Only the first row for a level name sets its length; later rows add pieces without
			// changing it.
			if (!levelNameToLength.ContainsKey(levelName))
			{
				levelNameToLength[levelName] = (float)(detailFields.Length - 1) * roadLength;
			}
			for (int m = 1; m < detailFields.Length; m++)
			{
				if (detailFields[m].Trim().Length > 0)
				{
					roadPieces.Add(detailFields[m].Trim());
				}
			}
		}
		levelDataService.CreateLevelMapData(levelMapSelector.GetCurrentGameLevelMapName());
	}

	/// <summary>
	/// Linear scan of the group's levels; the dictionary indexer throws KeyNotFoundException if the
	/// group name is absent.
	/// </summary>
	private bool CanFindLevelInTheGroup(string LevelName, string _LevelGroupName)
	{
		IList<string> list = levelGroupToLevels[_LevelGroupName];
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == LevelName)
			{
				return true;
			}
		}
		return false;
	}

	private void FirstLevelLoad()
	{
		isEventLevel = CurEventService.GetEventModeStatus();
		bool guideDone = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0);
		if (CurPlayMode == GAMEPLAYMODE.DARK || CurPlayMode == GAMEPLAYMODE.GOLDCITY)
		{
			// DARK and GOLDCITY start at the first entry of their level list.
			PatartCurLevelIndex = 0;
			currentLevel = GetCurPaTaModeLevelGroup()[PatartCurLevelIndex];
			firstLevelLoad = true;
		}
		else if (!guideDone && !isEventLevel)
		{
			// Before guide 0 and outside events, the start comes from big group 0: a random slot,
			// its first group, then a random level in that group.
			bigGroupIdx = 0;
			currentLevelGroupRandomIdx = Random.Range(0, levelMap[0].Count);
			lastBigGroupRandomIdx[0] = currentLevelGroupRandomIdx;
			string groupName = levelMap[0][currentLevelGroupRandomIdx][0];
			int levelIndex = Random.Range(0, levelGroupToLevels[groupName].Count);
			lastSmallGroupRandomIdx[groupName] = levelIndex;
			currentLevel = levelGroupToLevels[groupName][levelIndex];
			levelLastTimestampDict[currentLevel] = levelTimestamp;
		}
		else
		{
			// Travel-style modes take big group 1 from LevelGroupService and skip the random pick.
			if (CurPlayMode == GAMEPLAYMODE.TRAVEL || CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL || CurPlayMode == GAMEPLAYMODE.HELLTTRAVEL || CurPlayMode == GAMEPLAYMODE.JINBI_EVENT)
			{
				bigGroupIdx = 1;
				currentLevel = BrireRel.SingleTon<LevelGroupService>.ShareSingleTon.GetCurLevelName(CurPlayMode, bigGroupIdx);
				firstLevelLoad = true;
				return;
			}
			currentLevelGroupRandomIdx = Random.Range(0, levelMap[1].Count);
			lastBigGroupRandomIdx[0] = currentLevelGroupRandomIdx;
			bigGroupIdx = 1;
			if (isEventLevel)
			{
				JinxEventInfo newStartEventInfo = CurEventService.GetNewStartEventInfo();
				// An event start group below 1 is clamped to 1; the value is kept for
				// GetStartGroupindex.
				if (newStartEventInfo.startGroupIndex < 1)
				{
					bigGroupIdx = 1;
				}
				else
				{
					bigGroupIdx = newStartEventInfo.startGroupIndex;
				}
				startGroupIndex = bigGroupIdx;
			}
			string groupName = levelMap[bigGroupIdx][currentLevelGroupRandomIdx][0];
			int levelIndex = Random.Range(0, levelGroupToLevels[groupName].Count);
			lastSmallGroupRandomIdx[groupName] = levelIndex;
			// A saved die level replaces the draw only when its saved index equals bigGroupIdx,
			// and the saved values are then cleared so it is used once.
			if (GetCurrentDieLevel() == null)
			{
				currentLevel = levelGroupToLevels[groupName][levelIndex];
			}
			else
			{
				currentLevel = GetCurrentDieLevel();
				gameStatisticsService.saveDieLevel(0);
				gameStatisticsService.saveDieLevelName("");
			}
			levelLastTimestampDict[currentLevel] = levelTimestamp;
		}
		firstLevelLoad = true;
	}

	public void GotoNextLevel()
	{
		if (!firstLevelLoad)
		{
			FirstLevelLoad();
			return;
		}
		int loopBackGroundIdx;
		string groupName;
		if (CurPlayMode == GAMEPLAYMODE.DARK || CurPlayMode == GAMEPLAYMODE.GOLDCITY)
		{
			List<string> curPaTaModeLevelGroup = GetCurPaTaModeLevelGroup();
			// Wraps to 0, e.g. a 3-level list runs 0, 1, 2, 0.
			PatartCurLevelIndex++;
			if (PatartCurLevelIndex >= curPaTaModeLevelGroup.Count)
			{
				PatartCurLevelIndex = 0;
			}
			currentLevel = curPaTaModeLevelGroup[PatartCurLevelIndex];
			return;
		}
		else
		{
			// After guide 0, travel-style modes just pass the next big-group index to
			// LevelGroupService.
			if ((CurPlayMode == GAMEPLAYMODE.TRAVEL || CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL || CurPlayMode == GAMEPLAYMODE.HELLTTRAVEL || CurPlayMode == GAMEPLAYMODE.JINBI_EVENT) && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
			{
				bigGroupIdx++;
				currentLevel = BrireRel.SingleTon<LevelGroupService>.ShareSingleTon.GetCurLevelName(CurPlayMode, bigGroupIdx);
				firstLevelLoad = true;
				return;
			}
			lastLevel = currentLevel;
			loopBackGroundIdx = levelMapConfiguration.GetLoopBackGroundIdx();
			levelTimestamp++;
			levelGroupIdx++;
			// The slot's group list is exhausted, so play moves on to the next big group.
			if (levelGroupIdx == levelMap[bigGroupIdx][currentLevelGroupRandomIdx].Count)
			{
				bigGroupIdx++;
				levelGroupIdx = 0;
				// Past the last big group, play loops back to the configured index if it exists,
				// else to 1. With 4 big groups and loop-back 2, group 3 is followed by 2; with
				// loop-back 5, by 1.
				if (bigGroupIdx >= levelMap.Count)
				{
					if (levelMap.Count > loopBackGroundIdx)
					{
						bigGroupIdx = loopBackGroundIdx;
						levelGroupIdx = 0;
					}
					else
					{
						bigGroupIdx = 1;
						levelGroupIdx = 0;
					}
				}
				else if (currentLevel == JinxServiceFactory.SharedJinxServiceFactory().feverlevelName || currentLevel.StartsWith("lv_preLevel"))
				{
					bigGroupIdx = 1;
					levelGroupIdx = 0;
				}
				if (!lastBigGroupRandomIdx.ContainsKey(bigGroupIdx))
				{
					lastBigGroupRandomIdx[bigGroupIdx] = -1;
				}
				// Up to 10 slot rolls, accepting the first whose group was not used within the
				// last 10 timestamps; if all 10 fail, the last roll is used.
				for (int i = 0; i < 10; i++)
				{
					currentLevelGroupRandomIdx = Random.Range(0, levelMap[bigGroupIdx].Count);
					if (levelMap[bigGroupIdx][currentLevelGroupRandomIdx].Count < 2)
					{
						levelGroupIdx = 0;
					}
					string key = levelMap[bigGroupIdx][currentLevelGroupRandomIdx][levelGroupIdx];
					if (!levelGroupLastTimestampDict.ContainsKey(key) || Mathf.Abs(levelGroupLastTimestampDict[key] - levelTimestamp) > 10)
					{
						break;
					}
				}
				lastBigGroupRandomIdx[bigGroupIdx] = currentLevelGroupRandomIdx;
			}
			groupName = levelMap[bigGroupIdx][currentLevelGroupRandomIdx][levelGroupIdx];
			// The group is stamped so the slot rolls above treat it as recent.
			levelGroupLastTimestampDict[groupName] = levelTimestamp;
		}
		int levelIndex = 0;
		if (!lastSmallGroupRandomIdx.ContainsKey(groupName))
		{
			lastSmallGroupRandomIdx[groupName] = -1;
		}
		// Coming off the fever or a pre-level, currentLevel becomes the first level of the
		// matching big-group-0 slot group, so the repeat checks below compare against that level.
		if (currentLevel == JinxServiceFactory.SharedJinxServiceFactory().feverlevelName || currentLevel.StartsWith("lv_preLevel"))
		{
			string startGroupName = levelMap[0][currentLevelGroupRandomIdx][0];
			currentLevel = levelGroupToLevels[startGroupName][levelIndex];
		}
		// Up to 500 draws, accepting an index different from the group's last one that also passes
		// the active rule: the new rule only rejects the current level, the old rule rejects
		// levels played within the last 2 timestamps. In a one-level group every try fails after
		// the first visit, and that level is reused.
		for (int j = 0; j < 500; j++)
		{
			levelIndex = Random.Range(0, levelGroupToLevels[groupName].Count);
			string candidateLevel = levelGroupToLevels[groupName][levelIndex];
			bool levelAllowed = false;
			if (JinxServiceFactory.SharedJinxServiceFactory().useNewLevelMapRule)
			{
				if (currentLevel != candidateLevel)
				{
					levelAllowed = true;
				}
			}
			else
			{
				levelAllowed = (!levelLastTimestampDict.ContainsKey(candidateLevel) || Mathf.Abs(levelLastTimestampDict[candidateLevel] - levelTimestamp) > 2);
			}
			if (lastSmallGroupRandomIdx[groupName] != levelIndex && levelAllowed)
			{
				break;
			}
		}
		lastSmallGroupRandomIdx[groupName] = levelIndex;
		// A saved die level is considered only after guide 0 has occurred.
		if (GetCurrentDieLevel() != null && JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
		{
			// Under the new rule, if the player is already on the die level, the draw is used and
			// the saved die values stay.
			if (currentLevel == GetCurrentDieLevel() && JinxServiceFactory.SharedJinxServiceFactory().useNewLevelMapRule)
			{
				currentLevel = levelGroupToLevels[groupName][levelIndex];
			}
			else
			{
				currentLevel = GetCurrentDieLevel();
				gameStatisticsService.saveDieLevel(0);
				gameStatisticsService.saveDieLevelName("");
				// The die level is kept only if it belongs to the current group; otherwise the
				// draw is used.
				if (!CanFindLevelInTheGroup(currentLevel, groupName))
				{
					currentLevel = levelGroupToLevels[groupName][levelIndex];
				}
			}
		}
		else
		{
			currentLevel = levelGroupToLevels[groupName][levelIndex];
		}
		levelLastTimestampDict[currentLevel] = levelTimestamp;
		// A normal advance clears the flag that SwitchToLevel sets.
		isSpecialLevel = false;
	}

	/// <summary>
	/// DARK and GOLDCITY each read their own level list; other modes fall back to the dark list
	/// when present.
	/// </summary>
	private List<string> GetCurPaTaModeLevelGroup()
	{
		if (CurPlayMode == GAMEPLAYMODE.DARK)
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurJinxLevelModeData()
				.LevelName;
		}
		if (CurPlayMode == GAMEPLAYMODE.GOLDCITY)
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurGoldCityJinxLevelModeData()
				.LevelName;
		}
		return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurJinxLevelModeData()
			?.LevelName ?? new List<string> { currentLevel };   // an event's run with no dark level chosen: its own level
	}

	/// <summary>
	/// Sets the level directly without touching group position or timestamps, so the next
	/// GotoNextLevel resumes from the saved group state.
	/// </summary>
	public void SwitchToLevel(string levelName)
	{
		currentLevel = levelName;
		isSpecialLevel = true;
	}

	public string GetCurrentLevel()
	{
		return currentLevel;
	}

	public int GetbigGroupIdx()
	{
		return bigGroupIdx;
	}

	/// <summary>
	/// Throws KeyNotFoundException if the level has no row in level_details.
	/// </summary>
	public float GetCurrentLevelLength()
	{
		return levelNameToLength[GetCurrentLevel()];
	}

	/// <summary>
	/// Sums the table lengths of every level in the mode's list, e.g. two levels of 583.16825 give
	/// 1166.3365.
	/// </summary>
	public float GetCurrentLevelLengthForLevelModel()
	{
		float num = 0f;
		List<string> curPaTaModeLevelGroup = GetCurPaTaModeLevelGroup();
		for (int i = 0; i < curPaTaModeLevelGroup.Count; i++)
		{
			num += levelNameToLength[curPaTaModeLevelGroup[i]];
		}
		return num;
	}

	public string GetLastLevel()
	{
		return lastLevel;
	}

	/// <summary>
	/// The suffix is appended to the level name to form the lookup key.
	/// </summary>
	public LevelData GetCurrentLevelData(string suffix)
	{
		return levelDataService.GetLevelData(currentLevel + suffix);
	}

	public LevelData GetCurrentLevelDataForOtherMode(string levelName)
	{
		return levelDataService.GetLevelData(levelName);
	}

	public LevelData GetLastLevelData()
	{
		return levelDataService.GetLevelData(lastLevel);
	}

	public List<int> GetChildindices(string levelName)
	{
		return levelDataService.GetChildinDices(levelName);
	}

	public bool GetIsSpecialLevel()
	{
		return isSpecialLevel;
	}

	public IDictionary<string, IList<string>> GetLevel_DetailRoadCountByLevelName()
	{
		return level_DetailRoadCount;
	}

	public LevelMapDataService GetLevelDataService()
	{
		return levelDataService;
	}

	/// <summary>
	/// Returns the saved die level only when its saved index is positive, its name is not null, and
	/// that index equals the current bigGroupIdx.
	/// </summary>
	public string GetCurrentDieLevel()
	{
		if (gameStatisticsService.GetDieLevel() > 0 && gameStatisticsService.GetDieLevelName() != null && bigGroupIdx == gameStatisticsService.GetDieLevel())
		{
			return gameStatisticsService.GetDieLevelName();
		}
		return null;
	}
}
