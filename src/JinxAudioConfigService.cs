/*
 * Parses two downloaded text tables: one maps audio keys to per-language clip paths, and one lists
 * the voice languages a player can pick. From them it builds the lookup AudioManager uses for the
 * current voice language. OnInitService parses both tables, then resolves each visible key to a
 * single path for the language stored in local game data, falling back to English.
 * RestCurPeiYinTypeDic must be called again when that language changes.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class JinxAudioConfigService : BrireRel.SingleTon<JinxAudioConfigService>
{
    private Dictionary<string, AudioConfigData> DicAudioName;

    private Dictionary<string, AudioNameConfigeData> ListCurPeiYinTypeAudioName;

    private List<PeiYinData> ListCanChoosePeiYinData;

    public override void OnInitService()
    {
        // InitAudioConfig has to run before RestCurPeiYinTypeDic, which reads the parsed
        // DicAudioName.
        InitAudioConfig();
        InitPeiYinListConfig();
        RestCurPeiYinTypeDic();
    }

    private void InitAudioConfig()
    {
        DicAudioName = new Dictionary<string, AudioConfigData>();
        var tempDataList = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("AudioConfig", true).Split('\n');

        int column;

        AudioConfigData Tempdata;
        // Row 0 is a header, and parsing stops at the first blank line, so any rows after it are
        // ignored.
        for (int i = 1; i < tempDataList.Length; i++)
        {
            if (tempDataList[i].Trim().Length == 0) break;
            // Split breaks on spaces as well as tabs, so a field containing a space becomes
            // separate tokens and shifts the columns after it.
            string[] _DialogueLine = tempDataList[i].Split(new[] { '\t', ' ' });
            _DialogueLine = DeleteStringBlank.DeleteBlank(_DialogueLine);
            column = 0;

            Tempdata = new AudioConfigData();
            // Columns in order: key, English path, Simplified Chinese path, visibility flag read
            // with bool.Parse, and source type. A repeated key makes Dictionary.Add throw.
            Tempdata.AudioConfigKey = _DialogueLine[column++];
            Tempdata.DicAudioNameByType = new Dictionary<PeiYinType, string>();
            Tempdata.DicAudioNameByType.Add(PeiYinType.EN, _DialogueLine[column++]);
            Tempdata.DicAudioNameByType.Add(PeiYinType.SimpleCN, _DialogueLine[column++]);
            Tempdata.CanShow = bool.Parse( _DialogueLine[column++]);
            Tempdata.SourceType = EnumGetter<AudioSourceType>.GetEnum(_DialogueLine[column++], 0);

            DicAudioName.Add(Tempdata.AudioConfigKey, Tempdata);
        }

    }

    private void InitPeiYinListConfig()
    {
        ListCanChoosePeiYinData = new List<PeiYinData>();
        var tempDataList = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ChoosePeiYinConfig", true).Split('\n');


        int column;

        PeiYinData Tempdata;
        for (int i = 1; i < tempDataList.Length; i++)
        {
            if (tempDataList[i].Trim().Length == 0) break;
            string[] _DialogueLine = tempDataList[i].Split(new[] { '\t', ' ' });
            _DialogueLine = DeleteStringBlank.DeleteBlank(_DialogueLine);
            column = 0;

            Tempdata = new PeiYinData();
            // Columns in order: voice type, then the key of its display name.
            Tempdata.CurPeiYinType = EnumGetter<PeiYinType>.GetEnum(_DialogueLine[column++], 0);
            Tempdata.ShowNameKey = _DialogueLine[column++];


            ListCanChoosePeiYinData.Add(Tempdata);
        }
    }

    /// <summary>
    /// 切换语言是调用
    /// </summary>
    public void RestCurPeiYinTypeDic()
    {
        PeiYinType curPeiYinType = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetPeiYinType();
        ListCurPeiYinTypeAudioName = new Dictionary<string, AudioNameConfigeData>();


        AudioNameConfigeData TempData;
        foreach (var kvdata in DicAudioName)
        {
            //音源在该地区
            if (kvdata.Value.CanShow)
            {
                TempData = new AudioNameConfigeData();
                TempData.AudioConfigKey = kvdata.Value.AudioConfigKey;
                TempData.SourceType = kvdata.Value.SourceType;

                //当前类型有该音源
                if (kvdata.Value.DicAudioNameByType.TryGetValue(curPeiYinType,out string AudioPath))
                {
                    TempData.AudioPath = AudioPath;
                    // AudioName is the part after the last slash, e.g. "Voice/EN/hello" gives
                    // "hello", and a path with no slash is used whole. GetVolumeByName compares it
                    // with the loaded clip's name.
                    TempData.AudioName = AudioPath.Substring(AudioPath.LastIndexOf("/") + 1);
                }
                else
                {
                    Debug.Log("配置中有key，但没有配音类型的音源配置,配音类型为" + curPeiYinType + ",Key值为:" +  TempData.AudioConfigKey);
                    if (kvdata.Value.DicAudioNameByType.TryGetValue(PeiYinType.EN, out AudioPath))
                    {
                        TempData.AudioPath = AudioPath;
                        TempData.AudioName = AudioPath.Substring(AudioPath.LastIndexOf("/") + 1);

                    }
                    else
                    {
                        Debug.Log("配置表错误，没有该音源");
                    }
                }
             

                ListCurPeiYinTypeAudioName.Add(TempData.AudioConfigKey, TempData);
            }
        }
    }

    public AudioNameConfigeData GetAudioConfigDataByKey(string key)
    {
        // Returns null for a key that is not in the current-language dictionary.
        return ListCurPeiYinTypeAudioName.GetValueOrDefault(key);
    }

    public Dictionary<string, AudioNameConfigeData> GetCurAudioNameConfigeData()
    {
        // Returns the live dictionary. RestCurPeiYinTypeDic swaps in a new one, so a reference
        // held from before keeps the old language.
        return ListCurPeiYinTypeAudioName;
    }
    public List<PeiYinData> CurCanChoosePeiYinList()
    {
        // Parses the table on demand if called before OnInitService.
        if (ListCanChoosePeiYinData == null)
        {
            InitPeiYinListConfig();
        }
        return ListCanChoosePeiYinData;
    }

}
/// <summary>
/// One parsed row of the audio table, with a clip path for each voice type.
/// </summary>
public class AudioConfigData 
{
    public string AudioConfigKey;

    public Dictionary<PeiYinType, string> DicAudioNameByType;

    public bool CanShow;

    public AudioSourceType SourceType;

}

/// <summary>
/// A key resolved for the current voice type: one path, the file name taken from it, and its source
/// type.
/// </summary>
public class AudioNameConfigeData
{
    public  string AudioConfigKey;

    public string AudioPath;
    public string AudioName;

    public AudioSourceType SourceType;
   
}

/// <summary>
/// A selectable voice option from the voice table.
/// </summary>
public class PeiYinData
{
    public PeiYinType CurPeiYinType;

    public string ShowNameKey;
}
