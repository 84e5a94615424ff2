/*
 * Picks road segment names for fever mode from three downloaded tables. The player's fever entry
 * count selects a difficulty. That difficulty's super group lists small-group names in order, and
 * each call to GetNowFeverLevelName advances through that list and picks a random name from the
 * named small group. Once past the end of the list, the "fever_road_empty" group is used. The
 * tables are loaded lazily, and the position resets whenever the fever entry count changes.
 */
using System.Collections.Generic;

using UnityEngine;

public class FeverLevelManagerImpl : FeverLevelManager
{
    /// <summary>
    /// Remembers which fever entry count the cached difficulty and index belong to. The value -1
    /// forces a recompute on the next call. The field is static while the other state is per
    /// instance, so every instance shares it.
    /// </summary>
    public static int lastFevertime = -1;
    Dictionary<int, List<string>> feverLevelSuperGroup = null;
    Dictionary<string, List<string>> feverLevelSmallGroup = null;
    Dictionary<int, int> feverDifficulty = null;

    private int currentSuperGroupIndex = 0;
    private int nowDifficulty = 0;

    /// <summary>
    /// The tables are loaded here only if both dictionaries are null. The position state is always
    /// reset.
    /// </summary>
    public void ResetData()
    {
        if (feverLevelSuperGroup == null && feverLevelSmallGroup == null)
        {
            ReadFeverLevelData();
        }
        lastFevertime = -1;
        currentSuperGroupIndex = 0;
        nowDifficulty = 0;
    }

    public string GetNowFeverLevelName()
    {
        if (feverLevelSuperGroup == null || feverLevelSmallGroup == null)
        {
            ReadFeverLevelData();
        }
        // When the fever entry count has changed, the difficulty is recomputed and the walk
        // restarts at index 0.
        if (lastFevertime != Player.sharedPlayer().feverModeManager.GetJinRuFeverTimes())
        {
            nowDifficulty = GetNowDifficulty();
            lastFevertime = Player.sharedPlayer().feverModeManager.GetJinRuFeverTimes();
            currentSuperGroupIndex = 0;
        }
        string levelName = GetCurrentLuDuanInOnlevel(currentSuperGroupIndex, nowDifficulty);
        // The index advances after each pick, so successive calls walk through the super group
        // list.
        currentSuperGroupIndex++;
        return levelName;
    }

    private string GetCurrentLuDuanInOnlevel(int _currentSuperGroupIndex, int _nowDifficulty)
    {
        string groupName;
        // For example, if the super group for the current difficulty has 3 entries, the fourth
        // call (index 3 > 2) and every later call use "fever_road_empty".
        if (_currentSuperGroupIndex > feverLevelSuperGroup[_nowDifficulty].Count - 1)
        {
            groupName = "fever_road_empty";
        }
        else
        {
            groupName = feverLevelSuperGroup[_nowDifficulty][_currentSuperGroupIndex];
        }
        // The group name must exist in the small-group table, and the difficulty must exist in the
        // super-group table. Otherwise the dictionary indexer throws KeyNotFoundException.
        List<string> feverLevelGroup = feverLevelSmallGroup[groupName];

        // Random.Range with int arguments excludes the maximum, so the index runs from 0 to
        // Count-1.
        int randomIndex = Random.Range(0, feverLevelGroup.Count);

        return feverLevelGroup[randomIndex];
    }

    private int GetNowDifficulty()
    {
        int difficulty;
        if (!feverDifficulty.TryGetValue(Player.sharedPlayer().feverModeManager.GetJinRuFeverTimes(), out difficulty))
        {
            // Fever entry counts not listed in the difficulty table fall back to difficulty 6.
            difficulty = 6;
        }

        return difficulty;
    }

    private void ReadFeverLevelData()
    {
        ReadFeverLevelSmallGroupData();
        ReadfeverLevelSuperGroupData();
        ReadfeverDifficultyTableData();
    }

    private void ReadFeverLevelSmallGroupData()
    {
        feverLevelSmallGroup = new Dictionary<string, List<string>>();
        string table = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("feverLevelSmallGroup", true);
        string[] lines = table.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                break;
            }
            string[] fields = lines[i].Split('\t', ' ');
            fields = DeleteStringBlank.DeleteBlank(fields);
            List<string> thelist = new List<string>();
            for (int j = 1; j < fields.Length; j++)
            {
                if (fields[j].Trim().Length > 0)
                {
                    thelist.Add(fields[j].Trim());
                }
            }
            feverLevelSmallGroup.Add(fields[0].Trim(), thelist);
        }
    }

    private void ReadfeverLevelSuperGroupData()
    {
        feverLevelSuperGroup = new Dictionary<int, List<string>>();
        string table = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("feverLevelSuperGroup", true);
        string[] lines = table.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                break;
            }
            string[] fields = lines[i].Split('\t', ' ');
            fields = DeleteStringBlank.DeleteBlank(fields);
            List<string> thelist = new List<string>();
            for (int j = 1; j < fields.Length; j++)
            {
                if (fields[j].Trim().Length > 0)
                {
                    thelist.Add(fields[j].Trim());
                }
            }
            // The first column must parse as an int. A repeated key throws ArgumentException from
            // Dictionary.Add.
            feverLevelSuperGroup.Add(int.Parse(fields[0]), thelist);
        }
    }

    private void ReadfeverDifficultyTableData()
    {
        feverDifficulty = new Dictionary<int, int>();
        string table = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("feverDifficultyTable", true);
        string[] lines = table.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                break;
            }
            string[] fields = lines[i].Split('\t', ' ');
            fields = DeleteStringBlank.DeleteBlank(fields);
            for (int j = 1; j < fields.Length; j++)
            {
                if (fields[j].Trim().Length > 0)
                {
                    // The table is stored inverted. Each row is a difficulty followed by fever
                    // entry counts, kept as count to difficulty, so the row "3 4 5" maps counts 4
                    // and 5 to difficulty 3. A count listed twice throws ArgumentException.
                    feverDifficulty.Add(int.Parse(fields[j]), int.Parse(fields[0]));
                }
            }
        }
    }
}
