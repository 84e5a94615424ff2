/*
 * Builds the DuiHuan list from the downloaded FenChenDuiHuanData table, keeping only the rows
 * whose start-to-end window contains the current server time. Each listed reward type is resolved
 * against the FenChenDuiHuanRewardData table, which is loaded on the first lookup and then cached.
 * When the active row's start differs from the stored marker, the code sets the red point, stores
 * the new marker and deletes the YiDuiHuan list. The remaining public methods pass straight
 * through to FenChenDataService.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FenChenDataManager
{
    private List<FenChenDuiHuanData> mDuiHuanDatas;
    private Dictionary<string, FenChenDuiHuanRewardData> mDuiHuanRewardDatas;

    /// <summary>
    ///  加载错误代码
    ///  0:加载成功
    ///  1:加载中
    /// </summary>
    private int mLoadErrorCode = -1;
    private string mEndTime;
    private FenChenDataService fenChenDataService => BrireRel.SingleTon<FenChenDataService>.ShareSingleTon;
    public void InitDuiHuanDataManager()
    { 
        InitDuiHuanDatas(null);
    }

    private void InitDuiHuanDatas(Action onFinishLoad)
    {
        // Set to 1 before scanning. Only a row that covers the current time changes it to 0, so it
        // stays 1 when no row is active, and -1 means no load has started.
        mLoadErrorCode = 1;
        mDuiHuanDatas = new List<FenChenDuiHuanData>();
        string[] textLines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("FenChenDuiHuanData",
                                                                                                  true).Split('\n');

        long curTicks = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());;
        // The first text line is a header, and the first blank line ends the table, so any rows
        // after a blank line are ignored.
        for (int i = 1; i < textLines.Length; i++)
        {
            if (textLines[i].Trim().Length == 0)
            {
                break;
            }

           

            string[] lineStrs = textLines[i].Split(new[] { '\t', ' ' });
            lineStrs = DeleteStringBlank.DeleteBlank(lineStrs);
            int strIndex = 0;
            // Dates use underscores in place of spaces and are parsed with the server culture. A
            // row with either date unreadable is logged and skipped.
            if (!DateTime.TryParse(lineStrs[strIndex++].Replace("_", " "), JinxServerTimeServiceImpl.cultureInfo,
                                   System.Globalization.DateTimeStyles.None, out DateTime startTime))
            {
                Debug.LogError("DateTime强转出错");
                continue;
            }

            if (!DateTime.TryParse(lineStrs[strIndex++].Replace("_", " "), JinxServerTimeServiceImpl.cultureInfo,
                                   System.Globalization.DateTimeStyles.None, out DateTime endTime))
            {
                Debug.LogError("DateTime强转出错");
                continue;
            }

            // A row is active when start <= now < end, so a row ending at midnight no longer
            // applies at exactly midnight.
            if (curTicks < startTime.Ticks || curTicks >= endTime.Ticks)
            {
                continue;
            }
          
            mLoadErrorCode = 0;
            // With several active rows, mEndTime ends up holding the last active row's end.
            mEndTime = FaLaoHuHang.JiaFaLao(endTime.Ticks);
            
            string curDateStr = fenChenDataService.GetDuiHuanListBiaoShi();
            // The stored marker is compared with this row's start ticks. A missing or different
            // marker means a new list period, so the red point is set, the marker is replaced and
            // the YiDuiHuan list is deleted.
            if (string.IsNullOrEmpty(curDateStr) || FaLaoHuHang.JieFaLaoChang(curDateStr) != startTime.Ticks)
            {
                SetBlackAHaveRedPoint(true);
                fenChenDataService.SetDuiHuanListBiaoShi(FaLaoHuHang.JiaFaLao(startTime.Ticks));
                fenChenDataService.DeleteYiDuiHuan();
            }
            
            int index = 0;
            while (strIndex < lineStrs.Length)
            {
                string rewardType = lineStrs[strIndex++];
                // Ids are the reward's position within the row, counted from "0". A reward type
                // absent from the cost table gets null reward data.
                mDuiHuanDatas.Add(new FenChenDuiHuanData(index.ToString(), GetRewardData(rewardType)));
                index++;
            }
        }

        if (onFinishLoad!=null)
        {
            // Called synchronously after the scan, whether or not any row was active.
            onFinishLoad();
        }
    }

    private void InitDuiHuanCost()
    {
        mDuiHuanRewardDatas = new Dictionary<string, FenChenDuiHuanRewardData>();
        // The key from SetCurDuiHuanConfigMiYao is prefixed to each value before it goes through
        // QiaoGeNiuBi.BoJiBan. The dictionary itself is keyed by the raw reward type.
        var key = fenChenDataService.SetCurDuiHuanConfigMiYao();
        var textLines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("FenChenDuiHuanRewardData",
                                                                                               true).Split('\n');
        {
            for (int i = 1; i < textLines.Length; i++)
            {
                if (textLines[i].Trim().Length == 0)
                {
                    break;
                }

                string[] lineStrs = textLines[i].Split(new[] { '\t', ' ' });
                lineStrs = DeleteStringBlank.DeleteBlank(lineStrs);

                int strIndex = 0;
                var rewardType = lineStrs[strIndex++];
                var rewardData = new FenChenDuiHuanRewardData
                {
                    RewardType = QiaoGeNiuBi.BoJiBan(key + rewardType),
                    RewardCount = QiaoGeNiuBi.BoJiBan(key + lineStrs[strIndex++]),
                    DuiHuanCost = QiaoGeNiuBi.BoJiBan(key + lineStrs[strIndex++])
                };

                // A repeated reward type keeps its first entry and only logs the duplicate.
                if (!mDuiHuanRewardDatas.TryAdd(rewardType, rewardData))
                {
                    Debug.Log("重复配置奖励:===" + rewardType);
                }
            }
        }
    }

    private FenChenDuiHuanRewardData GetRewardData(string rewardType)
    {
        if (mDuiHuanRewardDatas == null)
        {
            // The cost table is built once, on the first lookup. ReloadDuiHuanDatas rebuilds only
            // the list and keeps this cached table.
            InitDuiHuanCost();
        }

        if (mDuiHuanRewardDatas.TryGetValue(rewardType, out var data))
        {
            return data;
        }

        return null;
    }

    public int GetLoadErrorCode()
    {
        return mLoadErrorCode;
    }

    public List<FenChenDuiHuanData> GetFenChenDuiHuanDatas()
    {
        return mDuiHuanDatas;
    }

    public void ReloadDuiHuanDatas(Action onFinishLoad)
    {
        mDuiHuanDatas = null;
        InitDuiHuanDatas(onFinishLoad);
    }

    public string GetEndTime()
    {
        return mEndTime;
    }
    

    public string GetCurDuiHuanConfigMiYao()
    {
        return fenChenDataService.GetCurDuiHuanConfigMiYao();
    }
    public string GetShanZhiFenChenCount()
    {
        return fenChenDataService.GetShanZhiFenChenCount();
    }

    public void AddShanZhiFenChenCount(string addCount, string ClassName, string FunName,bool flush = true)
    {
        fenChenDataService.AddShanZhiFenChenCount(addCount, ClassName, FunName, flush);
    }

    public string GetShanZhiFenChenCountMiYao()
    {
        return fenChenDataService.GetCurMiYao();
    }

    public string GetYiDuiHuanList()
    {
        return fenChenDataService.GetYiDuiHuanList();
    }
    
    public void SetYiDuiHuan(string list,bool flush=true)
    {
        fenChenDataService.SetYiDuiHuan(list,flush);
    }

    public bool GetBlackAHaveRedPoint()
    {
        return false;
    }

    public void SetBlackAHaveRedPoint(bool have)
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetBlackAHaveRedPoint(have);
    }
}
