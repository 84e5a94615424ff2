/*
 * Loads the NewbieNieLianConfig table through the download server into a list of rows, each naming
 * a skin plus four mouth, four eye shadow and four eyeball ids. OnInitService builds the list and
 * GetNewbieNieLianConfigs returns it.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class NewbieNieLianConfig
{
    public string SkinId;
    public string[] MouthList;
    public string[] EyesShadowList;
    public string[] EyesballList;
}

public class NewbieNieLianConfigService : SingleTon<NewbieNieLianConfigService>
{
    private List<NewbieNieLianConfig> mNewbieNieLianConfigs;

    public override void OnInitService()
    {
        InitNewbieNieLianConfigs();
    }

    private void InitNewbieNieLianConfigs()
    {
        mNewbieNieLianConfigs = new List<NewbieNieLianConfig>();

        string allData = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("NewbieNieLianConfig", true);

        string[] rows = allData.Split('\n');

        NewbieNieLianConfig mConfig;

        // Row 0 is a header; reading stops at the first blank row, so rows after a gap are
        // ignored.
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0)
            {
                break;
            }

            int index = 0;

            // Fields split on tabs and spaces, with blanks removed. Columns are skin id, then
            // mouths, eye shadows and eyeballs, 13 in all; a shorter row throws.
            string[] singleRow = rows[i].Split('\t', ' ');

            singleRow = DeleteStringBlank.DeleteBlank(singleRow);

            mConfig = new NewbieNieLianConfig();
            mConfig.SkinId = singleRow[index++];
            mConfig.MouthList = new string[4] { singleRow[index++], singleRow[index++], singleRow[index++], singleRow[index++] };
            mConfig.EyesShadowList = new string[4] { singleRow[index++], singleRow[index++], singleRow[index++], singleRow[index++] };
            mConfig.EyesballList = new string[4] { singleRow[index++], singleRow[index++], singleRow[index++], singleRow[index++] };

            mNewbieNieLianConfigs.Add(mConfig);
        }
    }

    public List<NewbieNieLianConfig> GetNewbieNieLianConfigs()
    {
        // Before initialization this logs an error and still returns null.
        if (mNewbieNieLianConfigs == null)
        {
            Debug.LogError("没有初始化加载配置表呀");
        }
        return mNewbieNieLianConfigs;
    }
}
