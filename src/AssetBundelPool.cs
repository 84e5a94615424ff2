/*
 * Loads a fixed set of config files through ResourceManager and caches each one by asset name, as
 * text or as raw bytes. IniteTextConfigs fills the two pools and tells its caller once every
 * requested file has reported finishing. GetTxtFileWithName and GetBytesWithName read the pools,
 * and only the text lookup falls back to a file on local storage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AssetBundelPool
{
    public const string TextConfigLuJin = "TxtConfigs";
    const string BytesConfigLuJin = "TxtConfigs/AudioConfig.txt";

    public static void IniteTextConfigs(System.Action<string> onComplete)
    {
        var datas = new List<string>(SinglePackConfigFileNames);
        datas.Add(BytesConfigLuJin);

        // Every onFinish closure shares this counter: the six listed files plus the audio config
        // start it at 7, and onComplete fires when the seventh finish arrives.
        var lessCount = datas.Count;
        for (int i = 0; i < datas.Count; i++)
        {
            string fileName = datas[i];
            string beginPosition = "Assets/Src/" + fileName;
            System.Action<TextAsset> onTextComplete = (textfile) =>
            {
                // Asset names listed in BytesFileName are stored as bytes and all others as text;
                // a later load with the same name overwrites the earlier entry.
                var isBytes = BytesFileName.Contains(textfile.name);
                if (isBytes)
                {
                    AddBytesWithName(textfile.name, textfile.bytes);
                }
                else
                {
                    AddTxtFileWithName(textfile.name, textfile.text);
                }
            };
            System.Action onFinish = () =>
            {
                lessCount--;
                if (lessCount == 0)
                {
                    onComplete?.Invoke("IniteTextConfigs");
                }
            };
            ResourceManager.LoadAllText(beginPosition, onTextComplete, onFinish);
        }
    }

    static Dictionary<string, string> TextPool = new Dictionary<string, string>();
    static Dictionary<string, byte[]> BytesDataPool = new Dictionary<string, byte[]>();
    public static string[] BytesFileName = new string[] { "plevel_map", "pfeverBytesData" };
    public static string[] SinglePackConfigFileNames = new string[] { "TxtConfigs/JinxLocalizationData.txt" ,"TxtConfigs/plevel_map.bytes", "TxtConfigs/goodsList.txt", "TxtConfigs/CfgFeeCharging.txt", "TxtConfigs/ShanZhiPartConfig.txt", "TxtConfigs/pfeverBytesData.bytes"};

    public static void AddTxtFileWithName(string name, string text)
    {
        TextPool[name] = text;
    }

    public static void AddBytesWithName(string name, byte[] bytes)
    {
        BytesDataPool[name] = bytes;
    }

    public static string GetTxtFileWithName(string name)
    {
        if (TextPool.TryGetValue(name, out var txtContent))
        {
            return txtContent;
        }

        // Falls back to reading name plus .txt from the local text path; appending an empty string
        // turns a null result into an empty one.
        return ReadWriteSupport.ReadNativeText(ReadWriteSupport.textLocalPath + name + ".txt") + "";
    }

    public static byte[] GetBytesWithName(string name)
    {
        if (BytesDataPool.TryGetValue(name, out var bytes))
        {
            return bytes;
        }

        // Unlike the text lookup, this has no disk fallback, so a missing name yields null.
        return null;
    }
}
