/*
 * Builds per-level layout data from objects already placed in the scene, for lookup by level name.
 * CreateLevelMapData first reads the level_groups table into group lists. It then collects level
 * names from level_map, feverLevelSmallGroup and the function-level list into
 * needReadLevelNameList. Each name that matches a scene object carrying an ObstacleSorter is
 * turned into a LevelData of child transforms. Object names are stored as int keys through
 * switchStringToIntDic, so GetDataKey and AddGameobjectNameToStringMap must run as a pair.
 * GetLevelData and GetChildinDices only work after CreateLevelMapData has filled DiclevelData.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SceneLevelDataImpl :MonoBehaviour,LevelMapDataService
{
	private static LevelMapDataService _sharedInstance;
    /// <summary>
    /// Maps each int key back to its object name; finding a name means scanning the values.
    /// </summary>
    private Dictionary<int, string> switchStringToIntDic = new Dictionary<int, string>();
    /// <summary>
    /// Last key handed out; the first new name receives 10001.
    /// </summary>
    private int switchStringToIntIndex = 10000;
	private Dictionary<string,List<string>> DicLevelsByLevelGroupID;
	private Dictionary<string,LevelData> DiclevelData;
    /// <summary>
    /// Never cleared, so calling CreateLevelMapData again appends every name a second time.
    /// </summary>
    private List<string> needReadLevelNameList = new List<string>();
   
    public static LevelMapDataService ShareSceneLevelDataImpl {
	get{
	// The first access creates a new GameObject that hosts the component, and later accesses reuse
	// that instance.
	if (_sharedInstance == null) {
				_sharedInstance = new GameObject ("sceneLevelDataImpl gameObject").AddComponent<SceneLevelDataImpl> ();

			}
			return _sharedInstance;
		}
	}
	
	public void CreateLevelMapData (string levelMapName)
	{
		
		// Must run first, because IniteLevelMapConfig indexes the group dictionary this call
		// builds.
		CreatLevelGroupData();
		IniteAllLevelData (levelMapName);
        
    }
	//配置文件的处理
	  //Level_Group的处理
	private void CreatLevelGroupData()
	{
        DicLevelsByLevelGroupID = new Dictionary<string, List<string>>();
        string content = "level_groups";
        // A value of 1, 2 or 3 selects the matching special table; any other value keeps the plain
        // level_groups table.
        int specialLevelMapNomber = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetIsOpenSpecialLevelMapNomber();
        switch (specialLevelMapNomber)
        {
            case 1:
                content = "level_groups_special1";
                break;
            case 2:
                content = "level_groups_special2";
                break;
            case 3:
                content = "level_groups_special3";
                break;
            default:
                break;
        }
        string[] contents = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(content,true).Split('\n');
        for (int i = 0; i < contents.Length; i++)
		{
          
            // The first blank line ends the table, so any rows after it are ignored.
            if (contents[i].Trim().Length==0)
			{
              
                break;
            }
            // Example: the row "g1 lv_1 lv_2" gives group "g1" with levels lv_1 and lv_2.
            string[] items = contents[i].Split('\t',' ');
            items = DeleteStringBlank.DeleteBlank(items);
			string groupId=items[0].Trim();
			List<string> levels;
			// Rows that repeat a group id append to the same list instead of replacing it.
			if(! DicLevelsByLevelGroupID.TryGetValue(groupId,out levels))
			{
				levels=new List<string>();
				DicLevelsByLevelGroupID.Add(groupId,levels);
			  
			}
			for(int j = 1; j < items.Length; j++)
			{
                
				if(items[j].Trim().Length>0)
				{
					levels.Add(items[j].Trim());

				}
				
			}


		}
		
	}
	//初始化所有要读取的level_group的名字
	private void  IniteLevelMapConfig()
	{
		List<string> levelMapConfigNameList= new List<string>();
		string[] contents = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("level_map",true).Split('\n');
    
		for (int i = 0; i < contents.Length; i++)
		{ 
			if (contents[i].Trim().Length==0)
			{
				break;
			}

			String[] items = contents[i].Split('\t',' ');
			items = DeleteStringBlank.DeleteBlank(items);
			// The third column of each level_map row names a level group; a row with fewer than
			// three columns throws.
			levelMapConfigNameList.Add(items[2]+"");
        
        
        
		}
		foreach (string LevelGroupID in levelMapConfigNameList) {
			// Throws KeyNotFoundException if level_map names a group that level_groups does not
			// define.
			var leverNames=DicLevelsByLevelGroupID[LevelGroupID];       
			for (int i = 0; i < leverNames.Count; i++) {
                
                // The level name is added without a duplicate check, but its "_f" companion is
                // added only once. Example: if lv_3 appears in two groups, lv_3 is listed twice
                // and lv_3_f once.
                needReadLevelNameList.Add (leverNames [i]);
								//添加下层的节点
                if(!needReadLevelNameList.Contains(leverNames [i]+"_f"))
                {
                    needReadLevelNameList.Add (leverNames [i]+"_f");

                }
            }
		}
}
    private void IniteFeverLevelGroup()
    {
        //读取Fever的个数
        string[] contents = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("feverLevelSmallGroup", true).Split('\n');
        for (int i = 0; i < contents.Length; i++)
        {
            if (contents[i].Trim().Length == 0)
            {
                break;
            }

            String[] items = contents[i].Split('\t', ' ');
            items = DeleteStringBlank.DeleteBlank(items);
            // The first column is skipped, and each later column is added with its "_f" companion
            // only if it is not already listed.
            for (int j = 1; j < items.Length; j++)
            {
                if (items[j].Trim().Length > 0)
                {
                    if (!needReadLevelNameList.Contains (items[j].Trim ()))
                    {
                        needReadLevelNameList.Add(items[j].Trim());
                        needReadLevelNameList.Add(items[j].Trim()+"_f");
                    }
                }
                }
        }
    }
    private void IniteFunctionLevel()
    {
       List< FunctionLevel> funcLevelList= JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFunctionLevelDic();
        for (int j =0; j< funcLevelList.Count; j++)
		{
			// A function entry with id "s000" adds the three fixed pre-level fever names; any
			// other entry adds its own level name. Both cases also add the "_f" variants, with no
			// duplicate check.
			if(funcLevelList[j].functionId=="s000")
            {

                needReadLevelNameList.Add ("lv_preLevel_fever_1");
                needReadLevelNameList.Add("lv_preLevel_fever_1"+"_f");
                needReadLevelNameList.Add("lv_preLevel_fever_2");
                needReadLevelNameList.Add("lv_preLevel_fever_2"+"_f");
                needReadLevelNameList.Add("lv_preLevel_fever_3");
                needReadLevelNameList.Add("lv_preLevel_fever_3" + "_f");

                
			}else{

                needReadLevelNameList.Add(funcLevelList[j].levelName);
				needReadLevelNameList.Add(funcLevelList[j].levelName+"_f");
			}
		}
    }
	//给出所要读的关卡名字，读取关卡数据
	private void IniteAllLevelData (string levelMapName)
	{
		
		IniteLevelMapConfig();
        IniteFeverLevelGroup();
        IniteFunctionLevel();
        DiclevelData = new Dictionary<string,LevelData> ();
		List<ObstacleSorter>  obstacleSorterList=new List<ObstacleSorter>();

        foreach (string levelName in needReadLevelNameList) {

            // GameObject.Find returns only active objects, so inactive or missing names, and
            // objects without an ObstacleSorter, are skipped.
            GameObject obj = GameObject.Find (levelName);
			
				if (obj!=null&&obj.GetComponent<ObstacleSorter>()!=null) {
					obstacleSorterList.Add (obj.GetComponent<ObstacleSorter>());
				}
			
		}
		foreach (ObstacleSorter sortObject in obstacleSorterList) {
			LevelData levelData = new LevelData ();
			
            levelData = GetLevelDataByLVLPerfebInSence(sortObject.gameObject);
           

            // levelName holds the int key, so it is turned back into the object name to key the
            // dictionary.
            string tempStr = GetObjectNameWithIndex(levelData.levelName); 
                // When the same name appears more than once, the first capture is kept.
                if (!DiclevelData.ContainsKey(tempStr))
                {
                    DiclevelData.Add(tempStr,levelData);
                }
			
        }
	}
	/// <summary>
	/// 实例化所有ObstacleSorter下的节点
	/// </summary>
	/// <returns>The level data by L v l perfeb in sence.</returns>
	/// <param name="sorterObject">Sorter object.</param>
	private LevelData GetLevelDataByLVLPerfebInSence(GameObject sorterObject)
	{
		LevelData ldata=new LevelData();
		// The new key is stored right after it is made, so the next lookup of this name returns
		// the same key.
		int curSceneNameIndex = GetDataKey(sorterObject.name);
		ldata.levelName = curSceneNameIndex;
        AddGameobjectNameToStringMap(sorterObject.name, curSceneNameIndex);

        ObstacleSorter levelSorter=sorterObject.GetComponent<ObstacleSorter>();
		// Callers here pass only objects found with an ObstacleSorter.
		if(levelSorter==null)
		{
			Debug.LogError("sorterObject   is not addcompenet  ObstacleSorter");
		}else{

            IList<ChildIndicesData> levelChildindicesList = new List<ChildIndicesData>();
			for (int i = 0; i < levelSorter.childIndices.Length; i++) {
                ChildIndicesData childIndicesData = new ChildIndicesData();
                childIndicesData.index = levelSorter.childIndices[i]; 
				levelChildindicesList.Add (childIndicesData);
			}
			ldata.levelChildindicesList = levelChildindicesList;
		}
		
		ldata.levelNodeList = new List<LevelNode>();
		// Each direct child of the sorter becomes one LevelNode, in hierarchy order.
		for (int i = 0; i < levelSorter.transform.childCount; i++) {
			
            LevelNode levelNode = GetChildNodeData (sorterObject.transform.GetChild (i).gameObject);		
			ldata.levelNodeList.Add (levelNode);
		}
		
		return ldata;
	}

	private LevelNode GetChildNodeData(GameObject obj)
    {
		LevelNode levelNode=new LevelNode();
		Transform curT=obj.transform;
		int curNodeNameIndex = GetDataKey (curT.gameObject.name);	
		levelNode.levelNodeName = curNodeNameIndex;
        AddGameobjectNameToStringMap(curT.gameObject.name, curNodeNameIndex);
		// World position, local position, world euler angles and world scale (lossyScale) are all
		// recorded.
		levelNode.levelNodePostionX=curT.position.x;
		levelNode.levelNodePostionY=curT.position.y;
		levelNode.levelNodePostionZ=curT.position.z;

		levelNode.levelNodeLocalPostionX=curT.localPosition.x;
		levelNode.levelNodeLocalPostionY=curT.localPosition.y;
		levelNode.levelNodeLocalPostionZ=curT.localPosition.z;
		
		levelNode.levelNodeRoationX=curT.eulerAngles.x;
		levelNode.levelNodeRoationY=curT.eulerAngles.y;
		levelNode.levelNodeRoationZ=curT.eulerAngles.z;
		
		levelNode.levelNodeScaleX=curT.lossyScale.x;
		levelNode.levelNodeScaleY=curT.lossyScale.y;
		levelNode.levelNodeScaleZ=curT.lossyScale.z;
		
		levelNode.levelNodeChilds=new List<LevelNode>();
        //如果这层是组合节点（如moon）的话，还得找到它的组合中的子节点
        if (obj.tag== "composite")
        {
            for (int j = 0; j < curT.childCount; j++)
            {
                LevelNode ln = GetScondLayerLevelNodeData(curT.GetChild(j).gameObject);
                levelNode.levelNodeChilds.Add(ln);
                
            }
        }

		return levelNode;
    }
    /// <summary>
    /// 布景 obj子节点的第二层子节点
    /// </summary>
    private LevelNode GetScondLayerLevelNodeData(GameObject obj)
    {
        LevelNode secondLayerNode = new LevelNode();
        Transform curT = obj.transform;
        int curNodeNameIndex = GetDataKey(curT.gameObject.name);
        secondLayerNode.levelNodeName = curNodeNameIndex;
        AddGameobjectNameToStringMap(curT.gameObject.name, curNodeNameIndex);
        secondLayerNode.levelNodePostionX = curT.position.x;
        secondLayerNode.levelNodePostionY = curT.position.y;
        secondLayerNode.levelNodePostionZ = curT.position.z;

        secondLayerNode.levelNodeLocalPostionX = curT.localPosition.x;
        secondLayerNode.levelNodeLocalPostionY = curT.localPosition.y;
        secondLayerNode.levelNodeLocalPostionZ = curT.localPosition.z;

        secondLayerNode.levelNodeRoationX = curT.eulerAngles.x;
        secondLayerNode.levelNodeRoationY = curT.eulerAngles.y;
        secondLayerNode.levelNodeRoationZ = curT.eulerAngles.z;

        secondLayerNode.levelNodeScaleX = curT.lossyScale.x;
        secondLayerNode.levelNodeScaleY = curT.lossyScale.y;
        secondLayerNode.levelNodeScaleZ = curT.lossyScale.z;

        // Left empty, which ends the hierarchy at this second layer.
        secondLayerNode.levelNodeChilds = new List<LevelNode>();
        return secondLayerNode;
    }
    /// <summary>
    /// For an unseen name, the counter is incremented and returned; for a known name, its stored
    /// key is found by linear scan. Example: with the counter at 10000, "rock" gets 10001 and is
    /// then stored. Later calls for "rock" return 10001 without incrementing. Calling this twice
    /// before storing would waste a key and give 10002.
    /// </summary>
    private int GetDataKey(string stringData)
    {
        if (!switchStringToIntDic.ContainsValue(stringData))
        {
            switchStringToIntIndex++;      
        }
        else
        {
            foreach (var KYV in switchStringToIntDic)
            {
                if (KYV.Value == stringData)
                {

                    return KYV.Key;
                }
            }
        }
        return switchStringToIntIndex;
    }
    private void AddGameobjectNameToStringMap(string stringData, int indexKey)
    {
        // Names already present are not stored again, so each name keeps its first key.
        if (!switchStringToIntDic.ContainsValue(stringData))
        {


            switchStringToIntDic.Add(indexKey, stringData);
        }
    }
    public  string GetObjectNameWithIndex(int  indexId)
    {
        // Throws KeyNotFoundException for a key that was never stored.
        return switchStringToIntDic[indexId];
    }
    public List<int> GetChildinDices(string levelName)
    {
        List<int> childIndicesList = new List<int>();
        // levelName is the scene object name; an unknown name throws KeyNotFoundException.
        for (int i = 0; i < DiclevelData[levelName].levelChildindicesList.Count; i++)
        {
            childIndicesList.Add(DiclevelData[levelName].levelChildindicesList[i].index);
        }
        return childIndicesList;
    }
    public LevelData GetLevelData (string levelName)
	{
		LevelData levelData;
		// Throws KeyNotFoundException for unknown names and returns the stored instance itself.
		levelData = DiclevelData [levelName];
		return levelData;
	}
	
}
