/*
 * Bakes level layouts found in the open scene into binary files plus a shared name table. On Start
 * it parses the level_groups text into a group-to-level-names map. Then, for the level_map config
 * and for the fever groups, it finds each named scene object carrying an ObstacleSorter and turns
 * it into LevelDataForBytes records covering its children two layers deep. Every object or map
 * name is replaced by an integer key from GetDataKey and recorded in a string table, which is
 * written as JSON to allStringInGame.txt. Each record list is serialized by a coroutine one frame
 * later and written under StreamingAssets as a .bytes file named with a p prefix.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using BrireRel;
using UnityEngine;
using System;
public class ReadPatternData : MonoBehaviour
{
    /// <summary>
    /// Reassigned to a fresh list by each baking pass. The writers receive the list object itself,
    /// so a later pass does not replace what an earlier coroutine writes.
    /// </summary>
    private IList<LevelDataForBytes> LevelDataForBytesList;

    /// <summary>
    /// Key-to-name table shared by every pass; GetDataKey searches it by value.
    /// </summary>
    private Dictionary<int, string> allLevelMapAndPerfabStringDatas = new Dictionary<int, string>();
    /// <summary>
    /// Last key handed out; the first new name gets 10001.
    /// </summary>
    private int dictionaryKeyCount = 10000;
    /// <summary>
    /// Holds the same pairs as the dictionary in insertion order, for the JSON output.
    /// </summary>
    List<StringData> stringDataList = new List<StringData>();


    Dictionary<string, List<string>> DiclevelGroupConfig;  //线上level_group的长文本数据

    void Start()
    {
        // The group config must load before GetBytesData, because WrittedLevelData expands map
        // names through DiclevelGroupConfig.
        IniteLevelGorupConfig();
        GetBytesData();
    }
    void IniteLevelGorupConfig()
    {
        DiclevelGroupConfig = new Dictionary<string, List<string>>();

        string text = JinxServiceFactory.SharedJinxServiceFactory()
            .GetDownLoadServer()
            .Load("level_groups", true);
        string[] contents = text.Split('\n'); //读取到了号/n，就分段，每一段的值都存储在contents数组中

        for (int i = 0; i < contents.Length; i++)
        {
            // Parsing stops at the first blank or whitespace-only line, so anything after it is
            // ignored.
            if (contents[i].Trim().Length == 0)
            {
                break;
            }

            string[] part = contents[i].Split(new char[] { '\t', ' ' });
            part = DeleteStringBlank.DeleteBlank(part);


            // The first column is the group key; the remaining columns are level object names.
            string key = part[0].Trim();
            List<string> values;
            // A key repeated on a later line appends to the existing list instead of replacing it.
            if (!DiclevelGroupConfig.TryGetValue(key, out values))
            {
                values = new List<string>();
                DiclevelGroupConfig.Add(key, values);
            }

            for (int valueIndex = 1; valueIndex < part.Length; valueIndex++)
            {
                if (part[valueIndex].Trim().Length > 0)
                {
                    values.Add(part[valueIndex].Trim());
                }
            }
        }
    }
    void GetBytesData() //获取文件值，保存到实例中
    {
        
        List<string> levelChangciNames = new List<string>();
        levelChangciNames.Add("level_map");

        foreach (string fileName in levelChangciNames)
        {
            WrittedLevelData(fileName); //长次关卡静态数据
        }

        // 处理fever关卡逻辑
        GetFeverLevelMapData(); //将fever关卡所需二进制数据进行单独写入

        // Runs in the same frame as both passes, after they have queued their write coroutines.
        WrittedAllStringInDictionary();
    }
    
     private List<string> feverSuperGroup = new List<string>(); //获取到的本次游戏需要加载的关卡所属的大组
     private Dictionary<string, List<string>> feverSmallGroupDic = new Dictionary<string, List<string>>(); //获取到的所有fever分组及存储组
    /// <summary>
    /// Collects every column after the first from each line into feverSuperGroup, skipping
    /// duplicates; the first column is ignored. Stops at the first blank line.
    /// </summary>
    void IniteFeverBigLevelGroupConfig()
    {
        string contents = JinxServiceFactory.SharedJinxServiceFactory()
            .GetDownLoadServer()
            .Load("feverLevelSuperGroup", true);
        string[] superGroup = contents.Split('\n'); //读取到了号/n，就分段，每一段的值都存储在superGroup数组中
        for (int i = 0; i < superGroup.Length; i++)
        {
            if (superGroup[i].Trim().Length == 0)
            {
                break;
            }

            string[] part = superGroup[i].Split(new char[] { '\t', ' ' });
            part = DeleteStringBlank.DeleteBlank(part);
            for (int valueIndex = 1; valueIndex < part.Length; valueIndex++)
            {
                if (part[valueIndex].Trim().Length > 0 &&
                    !feverSuperGroup.Contains(part[valueIndex].Trim()))
                {
                    feverSuperGroup.Add(part[valueIndex].Trim());
                }
            }
        }
    }

    /// <summary>
    /// Maps each line's first column to its remaining unique values. A key repeated on a later line
    /// makes Dictionary.Add throw.
    /// </summary>
    private void IniteFeverSmallLevelGroupConfig()
    {
        string contents = JinxServiceFactory.SharedJinxServiceFactory()
            .GetDownLoadServer()
            .Load("feverLevelSmallGroup", true);
        string[] superGroup = contents.Split('\n'); //读取到了号/n，就分段，每一段的值都存储在superGroup数组中
        for (int i = 0; i < superGroup.Length; i++)
        {
            if (superGroup[i].Trim().Length == 0)
            {
                break;
            }

            string[] part = superGroup[i].Split(new char[] { '\t', ' ' });
            part = DeleteStringBlank.DeleteBlank(part);
            string key = part[0].Trim();
            List<string> values = new List<string>();

            for (int valueIndex = 1; valueIndex < part.Length; valueIndex++)
            {
                if (part[valueIndex].Trim().Length > 0 &&
                    !values.Contains(part[valueIndex].Trim()))
                {
                    values.Add(part[valueIndex].Trim());
                }
            }

            feverSmallGroupDic.Add(key, values);
        }
    }

    /// <summary>
    /// 获取fever关卡组所需的静态数据并传入到写入数据方法
    /// </summary>
    void GetFeverLevelMapData()
    {
        IniteFeverBigLevelGroupConfig();
        IniteFeverSmallLevelGroupConfig();
        List<string> levleMapName = new List<string>();
        
        foreach (string everySuperName in feverSuperGroup)
        {
            // Each super group name must exist as a key in feverSmallGroupDic, or the indexer
            // throws KeyNotFoundException.
            for (int indx = 0; indx < feverSmallGroupDic[everySuperName].Count; indx++)
            {
                levleMapName.Add(feverSmallGroupDic[everySuperName][indx]);
            }
        }

        LevelDataForBytesList =
            new List<LevelDataForBytes>(); //一个长特关卡的数据===基本上可以想象成一个地图上有多少种障碍物，每种障碍物多少个，然后障碍物内有几个子节点，每个子节点什么属性，这样一整个地图的数据

        List<ObstacleSorter> obstacleSortersInScene = new List<ObstacleSorter>();
        foreach (string everyLevelGroup in levleMapName)
        {
            // GameObject.Find only returns active objects with this name; names not found are
            // logged and skipped.
            GameObject tempMapInscene = GameObject.Find(everyLevelGroup);

            if (tempMapInscene == null)
            {
                Debug.LogError("tempMapInscene is null!!!!" + everyLevelGroup);
            }

            if (tempMapInscene != null && tempMapInscene.GetComponent<ObstacleSorter>() != null)
            {
                obstacleSortersInScene.Add(tempMapInscene.GetComponent<ObstacleSorter>());
            }
        }

        foreach (ObstacleSorter everySorter in obstacleSortersInScene) //获取clone层
        {
            Debug.Log("<color=teal>everySorter==" + everySorter + "</color> ");
            LevelDataForBytes levelDatForBytes = new LevelDataForBytes(); //地图名字
            levelDatForBytes = ReadPatternGameObjectDataInSence(everySorter.gameObject);
            LevelDataForBytesList.Add(levelDatForBytes);
        }

        // Produces pfeverBytesData.bytes.
        WrritePatterDataWithLevelName(LevelDataForBytesList, "feverBytesData");
    }

    void WrittedLevelData(string levelMapName)
    {
        
        List<string> levleMapName = new List<string>();
        List<string> levleLineNames = new List<string>();

        Debug.Log("<color=teal>" + levelMapName + "</color> ");
        string levelConfig = JinxServiceFactory.SharedJinxServiceFactory()
            .GetDownLoadServer()
            .Load(levelMapName, true);
        string[] contents = levelConfig.Split('\n'); //读取到了号/n，就分段，每一段的值都存储在contents数组中
        for (int i = 0; i < contents.Length; i++)
        {
            if (contents[i].Trim().Length == 0)
            {
                break;
            }

            string[] part = contents[i].Split(new char[] { '\t', ' ' });
            part = DeleteStringBlank.DeleteBlank(part);
            // Each line needs at least three columns. The third is a group name looked up in
            // DiclevelGroupConfig, where a missing name throws.
            levleMapName.Add(part[2]);
        }

        foreach (string everyLevelGroup in levleMapName)
        {
            for (int index = 0; index < DiclevelGroupConfig[everyLevelGroup].Count; index++)
            {
                levleLineNames.Add(DiclevelGroupConfig[everyLevelGroup][index]);
            }
        }

        // Function levels from the data service are baked into the same file as the grouped
        // levels.
        List<FunctionLevel> levelSegment =
            JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFunctionLevelDic();
        for (int index = 0; index < levelSegment.Count; index++)
        {
            levleLineNames.Add(levelSegment[index].levelName);
        }

        LevelDataForBytesList =
            new List<LevelDataForBytes>(); //一个长特关卡的数据===基本上可以想象成一个地图上有多少种障碍物，每种障碍物多少个，然后障碍物内有几个子节点，每个子节点什么属性，这样一整个地图的数据

        List<ObstacleSorter> obstacleSortersInScene = new List<ObstacleSorter>();
        foreach (string everyLevelGroup in levleLineNames)
        {
            GameObject tempMapInscene = GameObject.Find(everyLevelGroup);

            if (tempMapInscene == null)
            {
                Debug.LogError("tempMapInscene=null!!!!" + everyLevelGroup);
            }

            if (tempMapInscene != null && tempMapInscene.GetComponent<ObstacleSorter>() != null)
            {
                obstacleSortersInScene.Add(tempMapInscene.GetComponent<ObstacleSorter>());
            }
        }

        foreach (ObstacleSorter everySorter in obstacleSortersInScene) //获取clone层
        {
            LevelDataForBytes levelDatForBytes = new LevelDataForBytes(); //地图名字
            levelDatForBytes = ReadPatternGameObjectDataInSence(everySorter.gameObject);
            LevelDataForBytesList.Add(levelDatForBytes);
        }

        Debug.LogError("Get patterndata in scene is compelet..............");
        if (LevelDataForBytesList.Count > 0)
        {
            Debug.LogError("patternDatas[0].patternNodeName   " + LevelDataForBytesList[0].patternNodeName.ToString());
        }


        // Example: for level_map the output file is plevel_map.bytes.
        WrritePatterDataWithLevelName(LevelDataForBytesList, levelMapName);
    }

    /// <summary>
    /// 获取data数据
    /// </summary>
    public LevelDataForBytes ReadPatternGameObjectDataInSence(GameObject sorterObject) //获取障碍物数据
    {
        LevelDataForBytes patternData = new LevelDataForBytes();

        // The sorter object's own name is stored as patternNodeName, through its key.
        int obJstrKey = GetDataKey(sorterObject.name);
        patternData.patternNodeName = obJstrKey;
        AddLevelMapAndPerfabStringDatas(sorterObject.name, obJstrKey);

        ObstacleSorter sorter = sorterObject.GetComponent<ObstacleSorter>();
        if (sorter == null)
        {
            Debug.LogError("sorterObject   is not addcompenet  ObstacleSorter");
        }
        else
        {
            IList<ChildIndiceForBytes> childsIndedices = new List<ChildIndiceForBytes>();
            // childIndices is copied entry by entry, keeping its order.
            for (int i = 0; i < sorter.childIndices.Length; i++)
            {
                ChildIndiceForBytes childIndedce = new ChildIndiceForBytes();
                childIndedce.index = sorter.childIndices[i];
                childsIndedices.Add(childIndedce);
            }

            patternData.childsIndedices = childsIndedices;
        }

        patternData.childsDada = new List<LevelNodeForBytes>();

        // One first-layer node per direct child, in sibling order.
        for (int i = 0; i < sorter.transform.childCount; i++)
        {
            LevelNodeForBytes levelNode = GetChildNodeData(sorterObject.transform.GetChild(i).gameObject);
            patternData.childsDada.Add(levelNode);
        }

        return patternData;
    }

    /// <summary>
    /// 获取子节点数据，两层
    /// </summary>
    public LevelNodeForBytes GetChildNodeData(GameObject obj) //获取第一层子节点数据
    {
        LevelNodeForBytes childNodeData = new LevelNodeForBytes();
        Transform nodeTra = obj.transform;
        int thisChildNodeKey = GetDataKey(nodeTra.gameObject.name);
        childNodeData.childName = thisChildNodeKey;
        AddLevelMapAndPerfabStringDatas(nodeTra.gameObject.name, thisChildNodeKey);

        // Transform values are stored as ints scaled by 10000 and truncated toward zero: 1.23456
        // becomes 12345 and -0.5 becomes -5000. Values must stay within about plus or minus 214748
        // to fit in an int.
        childNodeData.childPostionX = (int)(nodeTra.position.x * 10000);
        childNodeData.childPostionY = (int)(nodeTra.position.y * 10000);
        childNodeData.childPostionZ = (int)(nodeTra.position.z * 10000);

        childNodeData.childLocalPostionX = (int)(nodeTra.localPosition.x * 10000);
        childNodeData.childLocalPostionY = (int)(nodeTra.localPosition.y * 10000);
        childNodeData.childLocalPostionZ = (int)(nodeTra.localPosition.z * 10000);

        // eulerAngles run from 0 to 360, so stored rotations reach up to 3600000.
        childNodeData.childRoationX = (int)(nodeTra.eulerAngles.x * 10000);
        childNodeData.childRoationY = (int)(nodeTra.eulerAngles.y * 10000);
        childNodeData.childRoationZ = (int)(nodeTra.eulerAngles.z * 10000);

        // lossyScale is the world scale, not the local scale.
        childNodeData.childScaleX = (int)(nodeTra.lossyScale.x * 10000);
        childNodeData.childScaleY = (int)(nodeTra.lossyScale.y * 10000);
        childNodeData.childScaleZ = (int)(nodeTra.lossyScale.z * 10000);

        childNodeData.childs = new List<LevelNodeForBytes>();

        //======这里一定要判断是否为节点，不然后续序列化时，后面的子物体数据全会失败，，但即便如此，也要对nond层级进行判断=====
        if (obj.tag == "composite")
        {
            for (int i = 0; i < nodeTra.childCount; i++)
            {
                LevelNodeForBytes levelNode = GetScondLyaerChildNodeData(nodeTra.GetChild(i).gameObject);
                childNodeData.childs.Add(levelNode);
            }
        }

        return childNodeData;
    }

    /// <summary>
    /// Stores the same fields as GetChildNodeData, but childs is never assigned here, so objects
    /// below the second layer are not recorded.
    /// </summary>
    public LevelNodeForBytes GetScondLyaerChildNodeData(GameObject obj) //获取第二层子节点数据
    {
        LevelNodeForBytes childNodeData = new LevelNodeForBytes();
        Transform nodeTra = obj.transform;
        int thisChildNodeKey = GetDataKey(nodeTra.gameObject.name);

        childNodeData.childName = thisChildNodeKey;
        AddLevelMapAndPerfabStringDatas(nodeTra.gameObject.name, thisChildNodeKey);
        childNodeData.childPostionX = (int)(nodeTra.position.x * 10000);
        childNodeData.childPostionY = (int)(nodeTra.position.y * 10000);
        childNodeData.childPostionZ = (int)(nodeTra.position.z * 10000);

        childNodeData.childLocalPostionX = (int)(nodeTra.localPosition.x * 10000);
        childNodeData.childLocalPostionY = (int)(nodeTra.localPosition.y * 10000);
        childNodeData.childLocalPostionZ = (int)(nodeTra.localPosition.z * 10000);

        childNodeData.childRoationX = (int)(nodeTra.eulerAngles.x * 10000);
        childNodeData.childRoationY = (int)(nodeTra.eulerAngles.y * 10000);
        childNodeData.childRoationZ = (int)(nodeTra.eulerAngles.z * 10000);

        childNodeData.childScaleX = (int)(nodeTra.lossyScale.x * 10000);
        childNodeData.childScaleY = (int)(nodeTra.lossyScale.y * 10000);
        childNodeData.childScaleZ = (int)(nodeTra.lossyScale.z * 10000);


        return childNodeData;
    }

    /// <summary>
    /// 写入二进制文件总方法
    /// </summary>
    public void WrritePatterDataWithLevelName(IList<LevelDataForBytes> datas, string LevelMapName)
    {
        // Writing is deferred to a coroutine, so the file appears on a later frame.
        StartCoroutine(WrittedDataWithName(datas, LevelMapName));
    }

    /// <summary>
    /// 写入所有的二进制到同一个文件中
    /// </summary>
    public void WrritePatterDataInOneFile(IList<LevelDataForBytes> datas)
    {
        // Same as WrittedDataWithName, but uses the map key of "all" and writes patternData.bytes.
        StartCoroutine(WrittedData(datas));
    }


    IEnumerator WrittedDataWithName(IList<LevelDataForBytes> datas, string levelName) //写入方法
    {
        // Waits one frame before serializing.
        yield return null;

        LevelMapDataForBytes LevelMapData = new LevelMapDataForBytes();
        LevelMapData.datas = datas;

        int keyName = GetDataKey(levelName);
        LevelMapData.name = keyName; //这个key只有运行时需要  在正前面前缀 p 即可
        AddLevelMapAndPerfabStringDatas(levelName, keyName);

        byte[] patternDataByte = Serializer.ObjectToBytes(LevelMapData);
        Debug.LogError("patternDataByte.Length   " + patternDataByte.Length.ToString());
        // The file is named p followed by the level name; the map name itself gets a key like any
        // object name.
        WritteToNative(Application.dataPath + "/StreamingAssets", "p" + levelName, patternDataByte);
    }

    public int GetDataKey(string stringData)
    {
        // Lookup by value is a linear search over all entries.
        if (allLevelMapAndPerfabStringDatas.ContainsValue(stringData))
        {
            foreach (KeyValuePair<int, string> element in allLevelMapAndPerfabStringDatas)
            {
                if (element.Value == stringData)
                {
                    return element.Key;
                }
            }
        }
        else
        {
            // A new name advances the counter, so each call for an unseen name returns a fresh
            // key. Callers must register the name with AddLevelMapAndPerfabStringDatas before
            // asking again, or the same name gets two keys. Example: a first sorter "A" gets
            // 10001, its child "B" gets 10002, and a later "A" gets 10001 again.
            dictionaryKeyCount++;
        }

        return dictionaryKeyCount;
    }

    /// <summary>
    /// 将每个障碍物的名字存储到一个字典内，然后每个障碍物绑一个index,,然后在写入二进制文件时,依次写入{index,vale}  而将障碍物节点数据绑定对应的index而不是障碍物的名字
    /// </summary>
    private void AddLevelMapAndPerfabStringDatas(string stringData, int indexKey)
    {
        // A name already present is ignored, so it keeps its first key.
        if (!allLevelMapAndPerfabStringDatas.ContainsValue(stringData))
        {
            allLevelMapAndPerfabStringDatas.Add(indexKey, stringData);
            StringData data = new StringData();
            data.index = indexKey;
            data.stringValue = stringData;
            stringDataList.Add(data);
        }
    }

    /// <summary>
    /// 写入所有的需要存储的String到同一个文件中
    /// </summary>
    void WrittedAllStringInDictionary()
    {
        // A JSON array of index and stringValue pairs, in the order the names were first seen.
        string LevelMapData = JsonMapper.ToJson(stringDataList);
        Debug.LogError("..................... allStringInGame ");
        WritteToNativeText(Application.dataPath + "/StreamingAssets/allStringInGame.txt", LevelMapData);
    }

    IEnumerator WrittedData(IList<LevelDataForBytes> datas) //写入方法
    {
        yield return null;

        LevelMapDataForBytes LevelMapData = new LevelMapDataForBytes();
        LevelMapData.datas = datas;

        int keyName = GetDataKey("all");
        LevelMapData.name = keyName; //这个key只有运行时需要  在正前面前缀 p 即可
        AddLevelMapAndPerfabStringDatas("all", keyName);

        byte[] patternDataByte = Serializer.ObjectToBytes(LevelMapData);
        Debug.LogError("patternDataByte.Length   " + patternDataByte.Length.ToString());
        WritteToNative(Application.dataPath + "/StreamingAssets", "patternData", patternDataByte);
    }

    void WritteToNativeText(string path, string data)
    {
        try
        {
            // Only exceptions thrown synchronously by the call reach the catch block.
            FileSystem.WriteAllTextAsync(path, data, () => { Debug.LogError("writted  ................."); });
        }
        catch (System.Exception e)
        {
            Debug.LogError("wrrite game need string datas failed");
            Debug.Log(e.Message);
        }
    }

    void WritteToNative(string path, string name, byte[] info)
    {
        try
        {
            // If directory creation fails, the failure is logged and the write is still attempted.
            if (!FileSystem.ExistsDirectory(path))
            {
                FileSystem.CreateDirectory(path);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("Create file  " + name + " failed  ........e===" + e);
        }

        try
        {
            // The file is named after name with a .bytes extension, inside path.
            FileSystem.WriteAllBytesAsync(path + "/" + name + ".bytes", info,
                () => { Debug.Log("write   " + name + "  file   complete......."); });
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log("write   " + name + "  file   failed.......");
        }
    }

    void ReadNativeByte(string path, System.Action<byte[]> onComplete)
    {
        try
        {
            // Only the directory of path is checked, and its absence is only logged; the read
            // still goes ahead.
            if (!FileSystem.Exists(System.IO.Path.GetDirectoryName(path)))
            {
                Debug.LogError("file    " + name + "    not exit.....");
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("path  is not  exite===" + e);
        }

        try
        {
            FileSystem.ReadAllBytesAsync(path, (byte[] patternDataByte) =>
            {
                onComplete?.Invoke(patternDataByte);
                Debug.LogError("file    " + name + "    read complete .....");
            });
        }
        catch (System.Exception e)
        {
            // On a synchronous exception the callback gets an empty array, so callers must handle
            // zero-length data.
            onComplete?.Invoke(new byte[] { });
            Debug.Log(e.Message);
        }
    }
}

//====这里需要特别注意  IList类型不能在序列化时进行序列化，，解析的时候解析不成功==一定要用生成的List类型进行序列化==
/// <summary>
/// 包保存与之前不同
/// </summary>
public class LevelMapDataForBytes : Serializable
{
    public int name; //map名字，唯一标识
    public IList<LevelDataForBytes> datas; //本次地图里所有的数据
}

public class LevelDataForBytes : Serializable
{
    /// <summary>
    /// Key of the sorter object's name in the string table.
    /// </summary>
    public int patternNodeName;
    /// <summary>
    /// Copy of ObstacleSorter.childIndices.
    /// </summary>
    public IList<ChildIndiceForBytes> childsIndedices;
    /// <summary>
    /// One node per direct child of the sorter object.
    /// </summary>
    public IList<LevelNodeForBytes> childsDada;
}

public class ChildIndiceForBytes : Serializable
{
    public int index;
}

/// <summary>
/// Key and name pair written to allStringInGame.txt, so the int keys in the .bytes files can be
/// mapped back to object and map names.
/// </summary>
public class StringData
{
    public int index;
    public string stringValue;
}

/// <summary>
/// 父物体的节点用float类型的保存，子节点如果用float类型的保存，保存不成功，报错，，特此记录
/// </summary>
public class LevelNodeForBytes : Serializable
{
    /// <summary>
    /// Key of the object's name in the string table.
    /// </summary>
    public int childName;
    /// <summary>
    /// All transform fields below hold the Unity values times 10000, truncated to int.
    /// </summary>
    public int childPostionX;
    public int childPostionY;
    public int childPostionZ;

    public int childLocalPostionX;
    public int childLocalPostionY;
    public int childLocalPostionZ;

    public int childRoationX;
    public int childRoationY;
    public int childRoationZ;

    public int childScaleX;
    public int childScaleY;
    public int childScaleZ;


    /// <summary>
    /// Filled for first-layer nodes tagged composite, empty for other first-layer nodes, and null
    /// for second-layer nodes.
    /// </summary>
    public IList<LevelNodeForBytes> childs;
}
