/*
 * Lazily parses the AcitivityReward table from the download server into an ordered list of item
 * ids, then returns the same list on later reads.
 */
using System.Collections.Generic;

/// <summary>
/// 活动福利发的道具：DoubleIconList 是按顺序排的道具id，来自配置表 AcitivityReward
/// （第一行是表头，之后一行一个道具id），第一次用到时读表
/// </summary>
public static class AcitivityReward
{
    private static List<string> mDoubleIconList;

    public static List<string> DoubleIconList
    {
        get
        {
            if (mDoubleIconList == null)
            {
                mDoubleIconList = new List<string>();
                string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("AcitivityReward").Split('\n');
                // Starts at 1 to skip the header and stops at the first blank line, so lines
                // "header, a, (blank), b" give [a].
                for (int i = 1; i < lines.Length; i++)
                {
                    if (lines[i].Trim().Length == 0)
                    {
                        break;
                    }
                    mDoubleIconList.Add(lines[i].Trim());
                }
            }
            return mDoubleIconList;
        }
    }
}
