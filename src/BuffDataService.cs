/*
 * Parses two tab- or space-separated text tables, fetched through the download server, into
 * dictionaries. Loading is lazy: each Inite method builds its dictionary only while it is null,
 * and each getter calls its loader on first use. Lookups therefore work whether or not
 * OnInitService ran first. Row 0 is skipped as a header, and reading stops at the first blank
 * line. Unknown buff ids log an error and return the default value; unknown buff types fall back
 * to the ATKUP entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
public class BuffDataService : SingleTon<BuffDataService>
{
    Dictionary<int, BuffData> DicBuffDataConfig;
    Dictionary<BuffType, string> DicBuffTypeData;

    /// <summary>
    /// 加载对应BUFF的表格
    /// </summary>
    public void IniteBuffData()
    {
        if (DicBuffDataConfig==null)
        {
            DicBuffDataConfig = new Dictionary<int, BuffData>();

            BuffData TempData;
            int TempCount;
            var temp = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("BuffDataConfig", true).Split('\n');
            // Starts at 1 to skip the header row. The break on a blank line means any rows after a
            // blank line are never read.
            for (int i = 1; i < temp.Length; i++)
            {
                if (temp[i].Trim().Length == 0)
                {
                    break;
                }

                TempData = new BuffData();

                TempCount = 0;

                // Columns are read in a fixed order through TempCount: ID, buff type,
                // BuffAddValue, BuffGaiLvValue, BuffContinuTimes, isDieNeedKill,
                // isPassCheckPointNeedKill. A short row throws an index error, and bad text throws
                // a parse error.
                var arr = temp[i].Split('\t', ' ');
                arr = DeleteStringBlank.DeleteBlank(arr);

                TempData.ID = int.Parse(arr[TempCount++]);
                // default(BuffType) is handed to GetEnum as the fallback for type text it cannot
                // match.
                TempData.buffType = EnumGetter<BuffType>.GetEnum(arr[TempCount++], default(BuffType));

                // Floats are parsed with the shared cultureInfo instead of the device's current
                // culture, so decimal separators in the table are read the same on every device.
                TempData.BuffAddValue = float.Parse(arr[TempCount++], JinxServerTimeServiceImpl.cultureInfo);
                TempData.BuffGaiLvValue =float.Parse(arr[TempCount++], JinxServerTimeServiceImpl.cultureInfo); 
                TempData.BuffContinuTimes = float.Parse(arr[TempCount++], JinxServerTimeServiceImpl.cultureInfo);

                TempData.isDieNeedKill =bool.Parse(arr[TempCount++]);
                TempData.isPassCheckPointNeedKill = bool.Parse(arr[TempCount++]);

                // Dictionary.Add throws on a repeated ID, so each ID may appear only once in the
                // table.
                DicBuffDataConfig.Add(TempData.ID, TempData);
            }
        }


    }

    /// <summary>
    /// 加载对应BuffType的配置表
    /// </summary>
    public void IniteBuffTypeData()
    {
        if (DicBuffTypeData==null)
        {
            DicBuffTypeData= new Dictionary<BuffType, string>();

            var temp = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("BuffTypeData", true).Split('\n');
            for (int i = 1; i < temp.Length; i++)
            {
                if (temp[i].Trim().Length == 0)
                {
                    break;
                }

                int TempCount = 0;
                // Each row supplies two columns: the buff type text and the goods info id used by
                // GetBuffGoodInfo.
                var arr = DeleteStringBlank.DeleteBlank(temp[i].Split('\t', ' '));
                BuffType TempBuffType = EnumGetter<BuffType>.GetEnum(arr[TempCount++], default(BuffType));
                string tempGoodsInfoID = arr[TempCount++];
                // Add throws if a buff type is listed twice.
                DicBuffTypeData.Add(TempBuffType, tempGoodsInfoID);
            }
        }
    }

    /// <summary>
    /// 得到对应BUffId的BuffData
    /// </summary>
    /// <param name="BuffID"></param>
    /// <returns></returns>
    public BuffData  GetBuffDataByBuffID(int BuffID)
    {
        if (DicBuffDataConfig==null)
        {
            IniteBuffData();
        }

        BuffData TempData;
        if (DicBuffDataConfig.TryGetValue(BuffID,out TempData))
        {
            return TempData;
        }
        else
        {
            Debug.LogError(string.Format("未找到该ID：{0},对应的BUFF", BuffID));
            // Callers receive default(BuffData) for unknown ids and must handle that value.
            return default(BuffData);
        }
    }

    /// <summary>
    /// 得到该对应BuffType的相关信息
    /// </summary>
    /// <param name="CurBuffType"></param>
    /// <returns></returns>
    public GoodsInfo GetBuffGoodInfo(BuffType CurBuffType)
    {
        if (DicBuffTypeData==null)
        {
            IniteBuffTypeData();
        }

        string TempID;
        if (DicBuffTypeData.TryGetValue(CurBuffType,out TempID))
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(TempID);
        }
        else
        {
            // An unlisted buff type shows the ATKUP goods info instead. This indexer throws if
            // ATKUP itself is missing from the table.
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(DicBuffTypeData[BuffType.ATKUP]);
        }
    }

    /// <summary>
    /// Loads both tables eagerly when the service starts. Later calls from the getters then do
    /// nothing, because both dictionaries are already non-null.
    /// </summary>
    public override void OnInitService()
    {
        IniteBuffData();
        IniteBuffTypeData();
    }
}
