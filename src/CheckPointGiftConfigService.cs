/*
 * Loads three reward tables, one per travel difficulty, into static lists and hands out the
 * matching list by game mode. IniteConfig must run before GetCurLevelModeCheckPointReward, since
 * each list stays null until its loader runs. Each loader reads a text asset through the download
 * server and skips the first two rows. It then turns every following row, up to the first blank
 * one, into a CheckPointJiangLi. List position follows row order, and CheckPointDataService later
 * indexes the list by level.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通关礼物配置的service
/// </summary>
public static class CheckPointGiftConfigService
{
    /// <summary>
    /// Row order is kept, so index 0 holds the first data row of the easy table.
    /// </summary>
    static List<CheckPointJiangLi> ListEasyModeCheckPointReward;
    static List<CheckPointJiangLi> ListNoralModeCheckPointReward;
    static List<CheckPointJiangLi> ListHardModeCheckPointReward;

    
    public static void IniteConfig()
    {
        LoadEasyModeCheckPointReward();
        LoadNoramalModeCheckPointReward();
        LoadHardModeCheckPointReward();
    }

    static void LoadEasyModeCheckPointReward()
    {
        string text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("CheckPointGiftEasy");
        string[] rows = text.Split('\n');
        ListEasyModeCheckPointReward = new List<CheckPointJiangLi>();
        Debug.Log("rows.Length;=" + rows.Length);

        // Starting at index 2 skips the first two rows of the table; they are never parsed as
        // data.
        for (int i = 2; i < rows.Length; i++)
        {
            // Reading stops at the first blank row. A trailing newline therefore just ends the
            // table, and any rows after an empty line are ignored.
            if (rows[i].Trim().Length == 0) break;

            // Columns may be separated by tabs or spaces. The pieces go through DeleteBlank before
            // columns are read by position.
            string[] arr = rows[i].Split(new char[] { '\t', ' ' });
            arr = DeleteStringBlank.DeleteBlank(arr);

            // Column layout is: level value, then the first-clear reward, then the normal reward,
            // each reward written as type,count. For a row "3 coin,100 coin,20" the entry gets
            // LevelDiffcult 3, a first reward of coin x100 and a normal reward of coin x20.
            int start = 0;
            CheckPointJiangLi CurCheckConfig = new CheckPointJiangLi();
            CurCheckConfig.LevelDiffcult = IntTool.Parse(arr[start++]);
            JinxReward CurLevelGift = new JinxReward();
            // Only the first two comma-separated parts are read and extra parts are ignored. A
            // reward cell with fewer than two parts makes the index throw.
            string[] FirstRewardStr = arr[start++].Split(",");
            Debug.Log("FirstRewardStr.Length;=" + FirstRewardStr.Length);
            CurLevelGift.rewardType = FirstRewardStr[0];
            CurLevelGift.rewardCount = IntTool.Parse(FirstRewardStr[1]);
            CurCheckConfig.CurLevelFirstReward = CurLevelGift;
            JinxReward NormalReward = new JinxReward();
            string[] NormalRewardStr = arr[start++].Split(",");
            Debug.Log("NormalRewardStr;=" + NormalRewardStr);
            NormalReward.rewardType = NormalRewardStr[0];
            NormalReward.rewardCount = IntTool.Parse(NormalRewardStr[1]);
            CurCheckConfig.CurLevelNomalReward = NormalReward;
            ListEasyModeCheckPointReward.Add(CurCheckConfig);
        }
    }

    /// <summary>
    /// Uses the same parsing as the easy table, reading the CheckPointGiftNormal asset into the
    /// normal-mode list.
    /// </summary>
    static void LoadNoramalModeCheckPointReward()
    {
        string text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("CheckPointGiftNormal");
        string[] rows = text.Split('\n');
        ListNoralModeCheckPointReward = new List<CheckPointJiangLi>();
        Debug.Log("rows.Length;=" + rows.Length);

        for (int i = 2; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0) break;

            string[] arr = rows[i].Split(new char[] { '\t', ' ' });
            arr = DeleteStringBlank.DeleteBlank(arr);

            int start = 0;
            CheckPointJiangLi CurCheckConfig = new CheckPointJiangLi();
            CurCheckConfig.LevelDiffcult = IntTool.Parse(arr[start++]);
            JinxReward CurLevelGift = new JinxReward();
            string[] FirstRewardStr = arr[start++].Split(",");
            Debug.Log("FirstRewardStr.Length;=" + FirstRewardStr.Length);
            CurLevelGift.rewardType = FirstRewardStr[0];
            CurLevelGift.rewardCount = IntTool.Parse(FirstRewardStr[1]);
            CurCheckConfig.CurLevelFirstReward = CurLevelGift;
            JinxReward NormalReward = new JinxReward();
            string[] NormalRewardStr = arr[start++].Split(",");
            Debug.Log("NormalRewardStr;=" + NormalRewardStr);
            NormalReward.rewardType = NormalRewardStr[0];
            NormalReward.rewardCount = IntTool.Parse(NormalRewardStr[1]);
            CurCheckConfig.CurLevelNomalReward = NormalReward;
            ListNoralModeCheckPointReward.Add(CurCheckConfig);
        }
    }

    /// <summary>
    /// Uses the same parsing as the easy table, without the debug logging, reading the
    /// CheckPointGiftHard asset into the hard-mode list.
    /// </summary>
    static void LoadHardModeCheckPointReward()
    {
        string text = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("CheckPointGiftHard");
        string[] rows = text.Split('\n');
        ListHardModeCheckPointReward = new List<CheckPointJiangLi>();

        for (int i = 2; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0) break;

            string[] arr = rows[i].Split(new char[] { '\t', ' ' });
            arr = DeleteStringBlank.DeleteBlank(arr);

            int start = 0;
            CheckPointJiangLi CurCheckConfig = new CheckPointJiangLi();
            CurCheckConfig.LevelDiffcult = IntTool.Parse(arr[start++]);
            JinxReward CurLevelGift = new JinxReward();
            string[] FirstRewardStr = arr[start++].Split(",");
            CurLevelGift.rewardType = FirstRewardStr[0];
            CurLevelGift.rewardCount = IntTool.Parse(FirstRewardStr[1]);
            CurCheckConfig.CurLevelFirstReward = CurLevelGift;
            JinxReward NormalReward = new JinxReward();
            string[] NormalRewardStr = arr[start++].Split(",");
            NormalReward.rewardType = NormalRewardStr[0];
            NormalReward.rewardCount = IntTool.Parse(NormalRewardStr[1]);
            CurCheckConfig.CurLevelNomalReward = NormalReward;
            ListHardModeCheckPointReward.Add(CurCheckConfig);
        }
    }

    /// <summary>
    /// 获取对应模式下的配置
    /// </summary>
    /// <param name="CurPlayMode"></param>
    /// <returns></returns>
    public static List<CheckPointJiangLi> GetCurLevelModeCheckPointReward(GAMEPLAYMODE CurPlayMode)
    {
        // The three travel modes replace this with the shared static list itself, so callers
        // receive the loaded list, not a copy. Any other mode gets this new empty list.
        List<CheckPointJiangLi> CurpLevelModeChekPointReward = new List<CheckPointJiangLi>();
        switch (CurPlayMode)
        {
            case GAMEPLAYMODE.EASYTTRAVEL:
                CurpLevelModeChekPointReward = ListEasyModeCheckPointReward;
                break;
            case GAMEPLAYMODE.TRAVEL:
                CurpLevelModeChekPointReward = ListNoralModeCheckPointReward;
                break;
            case GAMEPLAYMODE.HELLTTRAVEL:
                CurpLevelModeChekPointReward = ListHardModeCheckPointReward;
                break;
            default:
                break;
        }

        return CurpLevelModeChekPointReward;
    }
}
