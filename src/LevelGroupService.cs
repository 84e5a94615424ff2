/*
 * Loads a level group table for each play mode from config text split on tabs and spaces, and
 * answers lookups by mode and level number: a random group name, a main texture color number and a
 * checkpoint reward count. Each mode's table is parsed in OnInitService and parsed again on demand
 * while it is still null. Levels beyond the table's entry count wrap into a loop that starts at
 * level 7. The last row found is cached together with its mode, and later queries reuse it when
 * its Level and the mode match.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

/// <summary>
/// One config row: the level number, group names from a semicolon list with empty entries dropped,
/// a main texture color number and a checkpoint reward count.
/// </summary>
public class LevelGroupData
{
    public int Level;
    public List<string> ListLevelGroupName;
    public int MainTexcureColorNum;
    public int CheckPointRewardCount;
}

public class LevelGroupService : SingleTon<LevelGroupService>
{
    private Dictionary<int, LevelGroupData> DicEasyLevelGroupDatas;
    private Dictionary<int, LevelGroupData> DicNormalLevelGroupDatas;
    private Dictionary<int, LevelGroupData> DicHellLevelGroupDatas;

    /// <summary>
    /// Levels past the end of the table wrap back to entries from this level on; see GetLevelData.
    /// </summary>
    private const int LoopStartLeve = 7;

    private LevelGroupData CurNeedFindGroupData;
    private const string EasyConfigName = "level_groups_easymode";
    private const string NormallConfigName = "level_groups_nomarlmode";
    private const string HellConfigName = "level_groups_hellmode";

    private GAMEPLAYMODE CurNeedFindLevelGroupPlayMode;

    public override void OnInitService()
    {
        IniteEasyModeLevelConfig();
        IniteNormalModeLevelConfig();
        IniteHellModeLevelConfig();
    }
    private void IniteEasyModeLevelConfig()
    {
        DicEasyLevelGroupDatas = IniteLevelGroupConfig(GAMEPLAYMODE.EASYTTRAVEL);
    }
    private void IniteNormalModeLevelConfig()
    {
        DicNormalLevelGroupDatas = IniteLevelGroupConfig(GAMEPLAYMODE.TRAVEL);
    }
    private void IniteHellModeLevelConfig()
    {
        DicHellLevelGroupDatas = IniteLevelGroupConfig(GAMEPLAYMODE.HELLTTRAVEL);
    }
    private Dictionary<int, LevelGroupData> IniteLevelGroupConfig(GAMEPLAYMODE PCurLevelPlayMode)
    {
        Dictionary<int, LevelGroupData> dicTrueValues = new Dictionary<int, LevelGroupData>();

        int index;
        string[] s;
        LevelGroupData Msg;
        List<string> List;
        // Any mode other than the three handled below reads the normal-mode config.
        string ConfigName = NormallConfigName;
        switch (PCurLevelPlayMode)
        {
            case GAMEPLAYMODE.EASYTTRAVEL:
                ConfigName = EasyConfigName;
                break;
            case GAMEPLAYMODE.TRAVEL:
                ConfigName = NormallConfigName;
                break;
            case GAMEPLAYMODE.HELLTTRAVEL:
                ConfigName = HellConfigName;
                break;
        }
        var text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(ConfigName, true);
        string[] configTexts = text.Split('\n');
        // Starting at 1 skips the first line as a header; parsing stops at the first blank or
        // whitespace-only line, so any rows after it are never read.
        for (int i = 1; i < configTexts.Length; i++)
        {
            if (configTexts[i].Trim().Length == 0)
            {
                break;
            }
            Msg = new LevelGroupData();
            List = new List<string>();
            index = 0;
            s = configTexts[i].Split(new char[] { '\t', ' ' });
            s = DeleteStringBlank.DeleteBlank(s);

            // Columns are read in order: level, semicolon-separated group names, color number,
            // reward count. A missing column or a non-numeric field throws.
            Msg.Level = int.Parse(s[index++]);
            var TempArry = s[index++].Split(';');
            for(int key=0;key< TempArry.Length; key++)
            {
                if (!string.IsNullOrEmpty(TempArry[key]))
                {
                    List.Add(TempArry[key]);
                }
            }
            
            Msg.ListLevelGroupName = List;
            Msg.MainTexcureColorNum = int.Parse(s[index++]);
            Msg.CheckPointRewardCount = int.Parse(s[index++]);
            // Dictionary.Add throws on a duplicate level number, so each level may appear only
            // once per file.
            dicTrueValues.Add(Msg.Level, Msg);
        }
        return dicTrueValues;
    }

    private Dictionary<int, LevelGroupData> GetCurDicLevelGrou(GAMEPLAYMODE PCurLevelPlayMode)
    {
        // Modes that are not handled fall back to the normal-mode table, with no lazy reload.
        Dictionary<int, LevelGroupData> CurDicLevelGrou = DicNormalLevelGroupDatas;
        switch (PCurLevelPlayMode)
        {
            case GAMEPLAYMODE.EASYTTRAVEL:
                if(DicEasyLevelGroupDatas==null)
                {
                    IniteEasyModeLevelConfig();
                }
                CurDicLevelGrou = DicEasyLevelGroupDatas;
                break;
            case GAMEPLAYMODE.TRAVEL:
                if (DicNormalLevelGroupDatas == null)
                {
                    IniteNormalModeLevelConfig();
                }
                CurDicLevelGrou = DicNormalLevelGroupDatas;
                break;
            case GAMEPLAYMODE.HELLTTRAVEL:
                if (DicHellLevelGroupDatas == null)
                {
                    IniteHellModeLevelConfig();
                }
                CurDicLevelGrou = DicHellLevelGroupDatas;
                break;

        }
        return CurDicLevelGrou;
    }
    private LevelGroupData GetLevelData(GAMEPLAYMODE PCurLevelPlayMode, int LevelID)
    {
        Dictionary<int, LevelGroupData> CurDicLevelGrou = GetCurDicLevelGrou(PCurLevelPlayMode);
        if(CurDicLevelGrou ==null)
        {
            Debug.Log(string.Format("请检查配置表，配置数据为空:{0}", PCurLevelPlayMode));
            return null;
        }
        int NeedLevelID = LevelID;
        // Wrap example: with 20 entries the loop length is 20 - 7 = 13, so level 25 maps to 25 %
        // 13 + 7 = 19. The wrap uses the entry count, not the highest key, and a table of exactly
        // 7 entries makes the modulo divide by zero.
        if (LevelID > CurDicLevelGrou.Count)
        {
            int LoopCount = CurDicLevelGrou.Count - LoopStartLeve;
            NeedLevelID = LevelID % LoopCount + LoopStartLeve;

        }

        LevelGroupData CurLevelData = null;
        if (CurDicLevelGrou.TryGetValue(NeedLevelID, out CurLevelData))
        {
            return CurLevelData;
        }
        else
        {
            Debug.Log(string.Format("请检查配置表，未配置该:{0} 关数据,将根据关卡数量返回循环关卡数据", LevelID));
        }
        return null;
    }
    private void GetCurLevelData(GAMEPLAYMODE PCurLevelPlayMode, int LevelID)
    {
        if(CurNeedFindGroupData==null)
        {
            CurNeedFindGroupData = new LevelGroupData();
            CurNeedFindLevelGroupPlayMode = PCurLevelPlayMode;
            // The object created just above is replaced at once by the lookup result, which may be
            // null.
            CurNeedFindGroupData = GetLevelData(PCurLevelPlayMode, LevelID) ;
        }
        else 
        {
            // The cache only hits when the stored row's Level equals LevelID. A wrapped level
            // stores a row with a different Level, so it is looked up again on every call, and a
            // null result is retried as well.
            if(CurNeedFindGroupData.Level != LevelID || CurNeedFindLevelGroupPlayMode != PCurLevelPlayMode)
            {
                CurNeedFindLevelGroupPlayMode = PCurLevelPlayMode;
                CurNeedFindGroupData = GetLevelData(PCurLevelPlayMode, LevelID);
            }
        }
    }

    public string GetCurLevelName(GAMEPLAYMODE PCurLevelPlayMode, int LevelID)
    {
        GetCurLevelData(PCurLevelPlayMode, LevelID);
        if(CurNeedFindGroupData!=null)
        {
            // The maximum is exclusive, so any stored name can be picked and repeated calls may
            // differ. An empty name list gives Random.Range(0, 0) = 0, and indexing it throws.
            int CurIndex = UnityEngine.Random.Range(0, CurNeedFindGroupData.ListLevelGroupName.Count);
            return CurNeedFindGroupData.ListLevelGroupName[CurIndex];
        }
        else
        {
            return "";
        }
    }
    public int GetMainTexcureColorNum(GAMEPLAYMODE PCurLevelPlayMode, int LevelID)
    {
        GetCurLevelData(PCurLevelPlayMode, LevelID);
        if (CurNeedFindGroupData != null)
        {
            return CurNeedFindGroupData.MainTexcureColorNum;
        }
        else
        {
            return 0;
        }
    }
    public int GetCurLevelCheckPointCount(GAMEPLAYMODE PCurLevelPlayMode, int LevelID)
    {
        GetCurLevelData(PCurLevelPlayMode, LevelID);
        if (CurNeedFindGroupData != null)
        {
            return CurNeedFindGroupData.CheckPointRewardCount;
        }
        else
        {
            // A missing row returns -1 here, while the color number falls back to 0 and the name
            // to an empty string.
            return -1;
        }
    }
}
