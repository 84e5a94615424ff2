/*
 * Reads the swipe-sensitivity table once at service init into a list of distances, indexed by
 * level starting from 1, and remembers which level is marked as recommended.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// 手感（滑动灵敏度）配置：表 ShouGanConfig 第一行是表头，之后一行一档，从 1 档开始依次排列，
/// 列为 档位 最短滑动距离（英寸，乘屏幕 dpi 得到像素） 是否推荐档（1 是）
/// </summary>
public class ShouGanConfigService : SingleTon<ShouGanConfigService>
{
    private List<float> mShouGanValues;

    private int mBestIndex = 1;

    public override void OnInitService()
    {
        mShouGanValues = new List<float>();
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ShouGanConfig").Split('\n');
        // Starts at 1 to skip the header; the first blank line ends the table, so any rows after
        // it are ignored.
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                break;
            }
            string[] columns = DeleteStringBlank.DeleteBlank(lines[i].Split('\t', ' '));
            mShouGanValues.Add(floatTool.Parse(columns[1]));
            if (columns.Length > 2 && columns[2].Trim() == "1")
            {
                // Stored as a 1-based level. If several rows are marked, the last one wins; if
                // none are, the default of 1 stays.
                mBestIndex = mShouGanValues.Count;
            }
        }
    }

    /// <summary>滑动条的档数</summary>
    public int GetSliderNumberOfSteps()
    {
        return mShouGanValues.Count;
    }

    /// <summary>推荐的档位（从 1 开始）</summary>
    public int GetBestIndex()
    {
        return mBestIndex;
    }

    /// <summary>档位对应的最短滑动距离（英寸），档位超出范围时取最近的一档</summary>
    public float GetShouGanValue(int level)
    {
        // The level is clamped to 1..Count and then shifted to 0-based: with 5 levels, 0 reads
        // index 0 and 9 reads index 4.
        return mShouGanValues[Mathf.Clamp(level, 1, mShouGanValues.Count) - 1];
    }
}
