/*
 * Loads the downloaded base config text, ignores the header row and reads the event name, prefab
 * path, duration, start time and end time in that column order from the second row.
 */
using System;
using BrireRel;
using UnityEngine;

public class ElephontSignBaseConfig
{
    public string EventName { get; }

    public string PrefabPath { get; }
    public int ChiXuDays { get; }
    public DateTime StartActiveTime { get; }
    public DateTime EndActiveTime { get; }
    public ElephontSignBaseConfig()
    {
        string[] configLines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ElephontSignBaseConfig", true).Split('\n');
        // Extra lines are only logged, and parsing still uses the second line. With fewer than two
        // lines, configLines[1] throws.
        if (configLines.Length > 2)
        {
            Debug.LogError($"基础配置应该只有1行标题和1行内容，不会出现第3行的");
        }

        // Tabs and spaces both separate columns, so no field can contain a space. The index walks
        // the array returned by DeleteBlank.
        string[] strArray = configLines[1].Split('\t', ' ');
        strArray = DeleteStringBlank.DeleteBlank(strArray);
        int index = 0;
        EventName = strArray[index++];
        PrefabPath = strArray[index++];
        ChiXuDays = IntTool.Parse(strArray[index++]);
        // An underscore stands for the space between the date part and the time part, because a
        // literal space would have split the field.
        StartActiveTime = strArray[index++].Replace("_"," ").TryParse2DateTimeEx();
        EndActiveTime = strArray[index++].Replace("_"," ").TryParse2DateTimeEx();
    }
}
