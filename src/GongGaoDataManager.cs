/*
 * Singleton that holds announcement state: the read ids, the unread count and the count of entries
 * that can be shown. Both counts are bindable properties that views subscribe to. On service init
 * it loads a localization table for announcements and passes the parsed rows to the localization
 * data service.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;



public class GongGaoDataManager : SingleTon<GongGaoDataManager>
{
    /// <summary>
    /// File that GongGaoConfig writes the read ids to, under the app's persistent data folder.
    /// </summary>
    public static readonly string GongGaoReadIdsFileName = Application.persistentDataPath + "/GongGaoReadIds";
    
    
    /// <summary>
    /// This list is not created here; it must be assigned before GongGaoConfig reads it or adds to
    /// it.
    /// </summary>
    public List<string> ReadIds;
    
    public BindableProperty<int> NewGongGaoCount = new BindableProperty<int>();
    
    public BindableProperty<int> GongGaoCanShowCount = new BindableProperty<int>();
    
    public override void OnInitService()
    {
        InitLocal();
    }

    private void InitLocal()
    {
        ResourceManager.LoadText("Assets/Src/GongGao/GongGaoLocalizationData", (text) =>
        {
            List<JinxLocalization> ss = new List<JinxLocalization>();
            string[] tagStrs = text.text.Split('\n');
            // Row 0 is a header and is skipped. The first blank row ends parsing, so any rows
            // after it are ignored.
            for (int i = 1; i < tagStrs.Length; i++)
            {
                if (tagStrs[i].Trim().Length == 0)
                {
                    break;
                }

                // Cells are split on tabs and on spaces, so a cell writes spaces as underscores
                // and line breaks as a literal backslash-n; both are restored below.
                string[] line = tagStrs[i].Split(new char[] { '\t', ' ' });
                line = DeleteStringBlank.DeleteBlank(line);
                int _index = 0;
                // Each row needs a key plus 12 language columns, in this fixed order.
                string KEY = line[_index++];
                JinxLocalization itemConfig = new JinxLocalization();
                itemConfig.KEY = KEY;
                itemConfig.English = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.ChineseSimplified = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.ChineseTraditional = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.Korean = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.Japanese = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.German = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.French = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.Portuguese = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.Spanish = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.Arabic = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.Russian = line[_index++].Replace("_", " ").Replace("\\n", "\n");
                itemConfig.Vietnamese = line[_index].Replace("_", " ").Replace("\\n", "\n");
                ss.Add(itemConfig);
            }
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().AddJinxLocalizationData(ss);
        });
    }
}
