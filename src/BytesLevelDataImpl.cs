/*
 * Builds level layout data from binary level tables. CreateLevelMapData first loads a JSON table
 * that maps integer indices to strings, once per instance. It then deserializes the requested map
 * asset and a fixed common asset, converts their fixed-point integer transforms to floats, and
 * collects both into one LevelMapData list. Level names in the binary data are integer indices, so
 * every name lookup goes through the string table, which therefore has to be loaded first. The
 * public getters read dictionaries filled during that process, keyed by the resolved string name.
 */
using System;
using System.Collections.Generic;

using LitJson;
using UnityEngine;

/// <summary>
/// 读取二进制关卡配置表
/// </summary>
public class BytesLevelDataImpl : LevelMapDataService
{
    /// <summary>
    /// Integer index to string, filled once from the JSON string table; for a repeated index the
    /// first entry is kept.
    /// </summary>
    private Dictionary<int, string> switchStringToIntDic = new Dictionary<int, string>();

    /// <summary>
    /// Resolved level name to its child index list. Entries are never replaced and survive later
    /// CreateLevelMapData calls, so the first load of a name wins.
    /// </summary>
    private Dictionary<string, List<int>> mapChilds = new Dictionary<string, List<int>>();

    /// <summary>
    /// Resolved level name to converted LevelData, filled only at the end of LoadConmonPatternData;
    /// like mapChilds, the first entry for a name is kept.
    /// </summary>
    private Dictionary<string, LevelData> levelDataDic = new Dictionary<string, LevelData>();

    /// <summary>
    /// Keeps the string table from being loaded more than once per instance.
    /// </summary>
    private bool switchStringToIntisinit = false;

    /// <summary>
    /// Rebuilt by each ReadLevelMapData; SwitchData appends into its list, so it must exist before
    /// SwitchData runs.
    /// </summary>
    private LevelMapData levelMapData;

    //创建关卡地图数据
    public void CreateLevelMapData(string levelMapName)
    {
        // Order matters: ReadLevelMapData resolves every level name through
        // GetObjectNameWithIndex, which needs this table.
        IniteAllstringInGameConfig();
        ReadLevelMapData(levelMapName);
    }
    /// <summary>
    /// 创建关卡字符串数据字典
    /// </summary>
    private void IniteAllstringInGameConfig()
    {
        if (!switchStringToIntisinit)
        {
            string s = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("allStringInGame", true);
            List<StringData> indexValues = new List<StringData>();
            indexValues = JsonMapper.ToObject<List<StringData>>(s);
            for (int i = 0; i < indexValues.Count; i++)
            {
                // Duplicate indices are skipped rather than overwritten.
                if (!switchStringToIntDic.ContainsKey(indexValues[i].index))
                {
                    switchStringToIntDic.Add(indexValues[i].index, indexValues[i].stringValue);
                }
            }
            switchStringToIntisinit = true;
        }
    }

    /// <summary>
    /// 创建关卡节点数据或字典
    /// </summary>
    /// <param name="levelMapName">Level map name.</param>
    private void ReadLevelMapData(string levelMapName)
    {
        LevelMapDataForBytes dataForBytes = new LevelMapDataForBytes();
        // "level_map", or any name longer than 100 characters, loads the shared "plevel_map"
        // asset. Other names get a "p" prefix, e.g. "world2" loads "pworld2".
        if (levelMapName == "level_map" || levelMapName.Length > 100)
        {
            dataForBytes = LevelMapBytesToLevelMapData();
        }
        else
        {
            byte[] buffer = AssetBundelPool.GetBytesWithName("p" + levelMapName);
            Type targetItemType = dataForBytes.GetType();
            // The whole buffer, from offset 0, is deserialized as one LevelMapDataForBytes.
            dataForBytes = (LevelMapDataForBytes)Serializer.BytesToObjectFastNew(buffer, targetItemType, 0, buffer.Length);
        }
        // Replaces the previous map, but mapChilds and levelDataDic keep their earlier entries.
        levelMapData = new LevelMapData();
        levelMapData.levelMapName = dataForBytes.name;
        levelMapData.levelDataList = new List<LevelData>();
        // Appends one converted LevelData per entry to levelMapData.levelDataList.
        SwitchData(dataForBytes);

        foreach (LevelDataForBytes datas in dataForBytes.datas)
        {
            List<int> ss = new List<int>();
            for (int i = 0; i < datas.childsIndedices.Count; i++)
            {
                ss.Add(datas.childsIndedices[i].index);
            }
            // The lookup throws KeyNotFoundException if the index is missing from the string
            // table.
            if (!mapChilds.ContainsKey(GetObjectNameWithIndex(datas.patternNodeName)))
            {
                mapChilds.Add(GetObjectNameWithIndex(datas.patternNodeName), ss);
            }
        }

        // The common data is loaded after every map; it also builds levelDataDic, so GetLevelData
        // sees no level until this has run.
        LoadConmonPatternData();
    }
    /// <summary>
    /// 获得字符串值
    /// </summary>
    /// <returns>The object name with index.</returns>
    /// <param name="indexId">Index identifier.</param>
    public string GetObjectNameWithIndex(int indexId)
    {
        // The dictionary indexer throws KeyNotFoundException for an unknown index, unlike
        // GetLevelData, which returns null.
        return switchStringToIntDic[indexId];
    }
    /// <summary>
    /// 获得关卡子集的字符串列表
    /// </summary>
    /// <returns>The childinDices.</returns>
    /// <param name="levelName">Level name.</param>
    public List<int> GetChildinDices(string levelName)
    {
        // Throws KeyNotFoundException for a name that neither the map nor the common data
        // registered.
        return mapChilds[levelName];
    }
    /// <summary>
    /// 获得关卡数据
    /// </summary>
    /// <returns>The level data.</returns>
    /// <param name="levelName">Level name.</param>
    public LevelData GetLevelData(string levelName)
    {
        LevelData levelData;
        // An unknown name is logged as an error and yields null, so callers must check the result.
        if (levelDataDic.TryGetValue(levelName, out levelData))
        {
            return levelData;
        }

        Debug.LogError("关卡配置表没有这关，关卡名字：" + levelName);

        return null;
    }



    /// <summary>
    /// 整数数据转换成正确比例数据，读取关卡地图数据
    /// </summary>
    /// <param name="dataForBytes">Data for bytes.</param>
    private void SwitchData(LevelMapDataForBytes dataForBytes)
    {
        // Each LevelDataForBytes becomes one LevelData. levelName keeps the raw integer index,
        // which LoadConmonPatternData later resolves to a string for the dictionary key.
        foreach (LevelDataForBytes datas in dataForBytes.datas)
        {
            LevelData ss = new LevelData();
            ss.levelName = datas.patternNodeName;
            ss.levelChildindicesList = new List<ChildIndicesData>();

            for (int i = 0; i < datas.childsIndedices.Count; i++)
            {
                ChildIndicesData childIndicesData = new ChildIndicesData();
                childIndicesData.index = datas.childsIndedices[i].index;
                ss.levelChildindicesList.Add(childIndicesData);
            }
            ss.levelNodeList = new List<LevelNode>();
            for (int i = 0; i < datas.childsDada.Count; i++)
            {
                LevelNode node = new LevelNode();
                // Transforms are stored as integers scaled by 10000 and divided as floats, e.g.
                // 15000 becomes 1.5f and -2500 becomes -0.25f.
                node.levelNodeLocalPostionX = datas.childsDada[i].childLocalPostionX / 10000.0f;
                node.levelNodeLocalPostionY = datas.childsDada[i].childLocalPostionY / 10000.0f;
                node.levelNodeLocalPostionZ = datas.childsDada[i].childLocalPostionZ / 10000.0f;
                node.levelNodePostionX = datas.childsDada[i].childPostionX / 10000.0f;
                node.levelNodePostionY = datas.childsDada[i].childPostionY / 10000.0f;
                node.levelNodePostionZ = datas.childsDada[i].childPostionZ / 10000.0f;
                node.levelNodeRoationX = datas.childsDada[i].childRoationX / 10000.0f;
                node.levelNodeRoationY = datas.childsDada[i].childRoationY / 10000.0f;
                node.levelNodeRoationZ = datas.childsDada[i].childRoationZ / 10000.0f;
                node.levelNodeScaleX = datas.childsDada[i].childScaleX / 10000.0f;
                node.levelNodeScaleY = datas.childsDada[i].childScaleY / 10000.0f;
                node.levelNodeScaleZ = datas.childsDada[i].childScaleZ / 10000.0f;
                node.levelNodeName = datas.childsDada[i].childName;
                // Only two node levels are copied: the children added below get empty child lists.
                node.levelNodeChilds = new List<LevelNode>();

                if (datas.childsDada[i].childs.Count != 0)
                {
                    for (int j = 0; j < datas.childsDada[i].childs.Count; j++)
                    {
                        LevelNode childNode = new LevelNode();
                        childNode.levelNodeLocalPostionX = datas.childsDada[i].childs[j].childLocalPostionX / 10000.0f;
                        childNode.levelNodeLocalPostionY = datas.childsDada[i].childs[j].childLocalPostionY / 10000.0f;
                        childNode.levelNodeLocalPostionZ = datas.childsDada[i].childs[j].childLocalPostionZ / 10000.0f;
                        childNode.levelNodePostionX = datas.childsDada[i].childs[j].childPostionX / 10000.0f;
                        childNode.levelNodePostionY = datas.childsDada[i].childs[j].childPostionY / 10000.0f;
                        childNode.levelNodePostionZ = datas.childsDada[i].childs[j].childPostionZ / 10000.0f;
                        childNode.levelNodeRoationX = datas.childsDada[i].childs[j].childRoationX / 10000.0f;
                        childNode.levelNodeRoationY = datas.childsDada[i].childs[j].childRoationY / 10000.0f;
                        childNode.levelNodeRoationZ = datas.childsDada[i].childs[j].childRoationZ / 10000.0f;
                        childNode.levelNodeScaleX = datas.childsDada[i].childs[j].childScaleX / 10000.0f;
                        childNode.levelNodeScaleY = datas.childsDada[i].childs[j].childScaleY / 10000.0f;
                        childNode.levelNodeScaleZ = datas.childsDada[i].childs[j].childScaleZ / 10000.0f;
                        childNode.levelNodeName = datas.childsDada[i].childs[j].childName;
                        childNode.levelNodeChilds = new List<LevelNode>();
                        node.levelNodeChilds.Add(childNode);
                    }
                }
                ss.levelNodeList.Add(node);
            }
            // SwitchData runs twice per load, once for the map and once for the common data, so
            // both append to this one list.
            levelMapData.levelDataList.Add(ss);
        }
    }


    /// <summary>
    /// Levels the map bytes to level map data.
    /// </summary>
    /// <returns>The map bytes to level map data.</returns>
    private LevelMapDataForBytes LevelMapBytesToLevelMapData()
    {
        LevelMapDataForBytes dataForBytes = new LevelMapDataForBytes();
        // Always reads the "plevel_map" asset, the same one the general path would build for
        // "level_map".
        byte[] buffer = AssetBundelPool.GetBytesWithName("plevel_map");
        Type targetItemType = dataForBytes.GetType();
        return (LevelMapDataForBytes)Serializer.BytesToObjectFastNew(buffer, targetItemType, 0, buffer.Length);
    }
    /// <summary>
    /// Loads the common "pfeverBytesData" table into the current levelMapData and then indexes
    /// every collected level by name; it requires ReadLevelMapData to have created levelMapData.
    /// </summary>
    private void LoadConmonPatternData()
    {
        LevelMapDataForBytes dataForBytes = new LevelMapDataForBytes();
        byte[] buffer = AssetBundelPool.GetBytesWithName("pfeverBytesData");
        Type targetItemType = dataForBytes.GetType();
        dataForBytes = (LevelMapDataForBytes)Serializer.BytesToObjectFastNew(buffer, targetItemType, 0, buffer.Length);
        // Appends after the map's own entries, so map-specific levels come first in levelDataList.
        SwitchData(dataForBytes);

        foreach (LevelDataForBytes datas in dataForBytes.datas)
        {
            List<int> ss = new List<int>();
            for (int i = 0; i < datas.childsIndedices.Count; i++)
            {
                ss.Add(datas.childsIndedices[i].index);
            }
            // Map entries were registered first, so a map level wins over a common level with the
            // same resolved name.
            if (!mapChilds.ContainsKey(GetObjectNameWithIndex(datas.patternNodeName)))
            {
                mapChilds.Add(GetObjectNameWithIndex(datas.patternNodeName), ss);
            }
        }



        // Indexes both the map and the common levels; names already present from this or an
        // earlier load keep their existing LevelData.
        foreach(LevelData data in  levelMapData.levelDataList)
        {
            // Turns the integer levelName stored by SwitchData into its string key.
            string name = GetObjectNameWithIndex(data.levelName);
            if (!levelDataDic.ContainsKey(name))
            {
                levelDataDic.Add(name, data);
            }
        }
    }
}
