/*
 * Tracks which game functions are unlocked and which level map should be preloaded next, storing
 * both in SunnyPlayerPrefs. IniteData must run first: it parses the "openFunctionList" text into
 * functionDic, which the name, sprite and description getters read, then force-unlocks four IDs.
 * Unlocking a function for the first time looks up its level in the FunctionLevel list from
 * GetQuaviRiaDataService and writes it to the preload key. GetNextNeedLoadLevel reads that key
 * back and RemovePreloadLevel filters it. The IDs s000 and s009 get special handling in both the
 * open check and the unlock path.
 */
using System.Collections.Generic;
using System;
using LitJson;
using PreviewLabs;
using UnityEngine;
public class UnlockFunctionImpl :UnlockFunctionService
{


    /// <summary>
    /// Keyed by functionID. It stays null until IniteData runs, so every lookup getter throws
    /// NullReferenceException if called earlier.
    /// </summary>
    private Dictionary<string, Function>  functionDic; //功能ID索引 对应的功能

    /// <summary>
    /// Prefix for the per-function unlock keys; the function ID is appended, so each function has
    /// its own int key.
    /// </summary>
    private static string FUNCTION_OPEN_ID
    {
        get { return GMKeys.KF_O_; }
    }
    /// <summary>
    /// Single key holding the preload level string; RemovePreloadLevel and GetNextNeedLoadLevel
    /// treat it as names separated by '/' or spaces.
    /// </summary>
    private static string BEFORE_LEVEL_MAP_LEVEL
    {
        get
        {
            return GMKeys.K_BF_LM_L;
        }
    }
    public static string UNLOCK_HUGEMONSTER_GUIDE
    {
        get
        {
            return GMKeys.K_G_HM;
        }
    }

    /// <summary>
    /// 解锁飞怪和飞炎之壁引导
    /// </summary>
    public static string UNLOCK_FLYMONSTER_AND_FYZB_GUIDE
    {
        get
        {
            return GMKeys.K_G_FMFYZB;
        }
    }

    /// <summary>
    /// 解锁AOE怪物引导
    /// </summary>
    public static string UNLOCK_AOEMONSTER_GUIDE
    {
        get
        {
            return GMKeys.K_G_AOE;
        }
    }

    /// <summary>
    /// GM关 AOE怪1
    /// </summary>
    public static string GM_AOE_1
    {
        get
        {
            return GMKeys.K_GM_L_AOE;
        }
    }

    public static string GM_MANYMONSTER_LR
    {
        get
        {
            return GMKeys.K_GM_L_MM;
        }
    }

    public void IniteData()
    {
        functionDic=new Dictionary<string, Function>();
        

        string[] temptext = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("openFunctionList", true).Split('\n');
        // Row 0 is skipped. Each later row is split on tabs and spaces and passed through
        // DeleteBlank, and it is ignored unless it has at least five fields.
        for (int i = 1; i < temptext.Length; i++)
        {

            string[] tempstr = temptext[i].Split(new char[]{'\t',' '});
			tempstr = DeleteStringBlank.DeleteBlank(tempstr);
            if (tempstr.Length < 5)
            {
                continue;
            }
            Function tempfun = new Function();
            tempfun.functionID = tempstr[0];
            // Because spaces already separate fields, descriptions carry underscores for spaces
            // and a literal backslash-n for line breaks; e.g. "Win_3_games\nfirst" becomes "Win 3
            // games" and "first" on two lines.
            tempfun.functionLockdes = tempstr[1].Replace("\\n", "\n");	
            tempfun.functionLockdes = tempfun.functionLockdes.Replace("_", " ");
            tempfun.functionUnlockDes = tempstr[2].Replace("\\n", "\n");
            tempfun.functionUnlockDes = tempfun.functionUnlockDes.Replace("_", " ");
            tempfun.functionSpriteName = tempstr[3];
            tempfun.functionName = tempstr[4].Replace("_", " ");
			// Add throws ArgumentException on a repeated functionID, which aborts the rest of the
			// load.
			functionDic.Add(tempfun.functionID, tempfun);
        }
        //初始化几个必须解锁的模式
        //猜拳模式
        if (!GetFunctionIsOpen("s004"))
        {
            // Each of these forced unlocks that is new goes through AddPreloadLevel, so if several
            // are new, the last one in this order that has a level overwrites the preload key.
            SetFunctionOpenStatus("s004");
        }
        //普通暗礼币关卡
        if (!GetFunctionIsOpen("t004"))
        {
            SetFunctionOpenStatus("t004");
        }
        //活动暗礼币关卡
        if (!GetFunctionIsOpen("t005"))
        {
            SetFunctionOpenStatus("t005");
        }
        //照片模式
        if (!GetFunctionIsOpen("t006"))
        {
            SetFunctionOpenStatus("t006");
        }
    }
    /// <summary>
    /// 获得功能对应的图片素材名字
    /// </summary>
    /// <param name="functionId"></param>
    /// <returns></returns>
    public string GetFunctionSpriteName(string functionId)
    {

        Function tempfun;
        if (functionDic.TryGetValue(functionId, out tempfun))
        {


            return tempfun.functionSpriteName;
        }
        return "";

    }

    /// <summary>
    /// 获得功能对应的地图关卡名字
    /// </summary>
    /// <param name="functionId"></param>
    /// <returns></returns>
    public string GetFunctionLevelMapName(string functionId)
    {
        string tempstr = "";
        // Scans the whole list without breaking, so when one ID has several entries the last match
        // wins. s000 maps to feverlevelName instead of its listed level, but it still needs an
        // entry in the list.
        List<FunctionLevel> templevelList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFunctionLevelDic();
        for (int i = 0; i < templevelList.Count; i++)
        {
            if (templevelList[i].functionId == functionId)
            {
                if (functionId == "s000")//如果是极速模式
                {
                    tempstr = JinxServiceFactory.SharedJinxServiceFactory().feverlevelName;
                }
                else
                {
                    tempstr = templevelList[i].levelName;
                }
            }
        }

        // Empty when the ID has no entry in the list.
        return tempstr;
    }
    public string GetFunctionName(string functionId)
    {
        Function tempfun;
        if (functionDic.TryGetValue(functionId,out tempfun))
        {


            return tempfun.functionName;
        }
        return "";
    }

    /// <summary>
    /// 获得功能的状态是否解锁
    /// </summary>
    /// <param name="functionId"></param>
    /// <returns></returns>
    public bool GetFunctionIsOpen(string functionId)
    {
        //因为有些功能被替换了，但是外面还是传进来旧的ID，所以进行映射
        if (functionId == "s000")
        {
            // s000 bypasses the prefs entirely and is answered by ElmeTiaDSer.
            return ElmeTiaDSer.IsUnlockNormalTravel();
        }
        string id = functionId;
        //因为数据收集相关类中，要取到毒药女郎功能的解锁状态，所以在取状态前，先查看是否为Null
        if (id == "s009")
        {
            // Asking about s009 first marks it open, and through the redirect in
            // SetFunctionOpenStatus also marks s000 in prefs, so the read below finds 1.
            SetFunctionOpenStatus("s009");
        }
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(FUNCTION_OPEN_ID + id) == false)
        {
            // A missing key is written as 0, so even a read creates the entry; any nonzero stored
            // value counts as open.
            PreviewLabs.SunnyPlayerPrefs.SetInt(FUNCTION_OPEN_ID + id, 0, false);
        }
        if (PreviewLabs.SunnyPlayerPrefs.GetInt(FUNCTION_OPEN_ID + id) != 0)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// 设置功能的解锁状态
    /// </summary>
    /// <param name="functionId"></param>
    public void SetFunctionOpenStatus(string functionId)
    {
        //这里在新版本没有毒药女郎功能时，进行了重定向
        if (functionId == "s009")
        {
            // s009 also unlocks s000 first, which may set the preload key to the fever level
            // before the s009 step below runs.
            SetFunctionOpenStatus("s000");
        }
        // Only the first unlock, when the stored value is 0, registers a preload level, and it is
        // saved permanently because isTemp is false. Repeated calls just rewrite 1.
        if (SunnyPlayerPrefs.GetInt(FUNCTION_OPEN_ID + functionId) == 0)
        {
			AddPreloadLevel(functionId, false);
		}
        PreviewLabs.SunnyPlayerPrefs.SetInt(FUNCTION_OPEN_ID + functionId, 1,false);
    }


    /// <summary>
    /// 获取需要展示的未解锁时的文本描述
    /// </summary>
    /// <param name="functionId"></param>
    /// <returns></returns>
    public string GetFunctionLockDescription(string functionId)
    {
        Function tempfun;
        if (functionDic.TryGetValue(functionId, out tempfun))
        {


            return tempfun.functionLockdes;
        }
        return "";
    }
    /// <summary>
    /// 获取需要展示的已解锁时的文本描述
    /// </summary>
    /// <param name="functionId"></param>
    /// <returns></returns>
    public string GetFunctionUnLockDescription(string functionId)
    {
        Function tempfun;
        if (functionDic.TryGetValue(functionId, out tempfun))
        {


            return tempfun.functionUnlockDes;
        }
        return "";
    }

    /// <summary>
    /// 获得下一关需要预加载的关卡
    /// </summary>
    /// <returns></returns>
    public string GetNextNeedLoadLevel()
    {
        string labelname= GetBeforeLevelMapPrefs();
        if(labelname =="")
        {
            return "";
        }
        // The fever flag is judged on the whole stored string, not just the first name, so
        // "lv_preLevelA/lvB" sets it true.
        if (labelname == JinxServiceFactory.SharedJinxServiceFactory().feverlevelName || labelname.StartsWith("lv_preLevel"))
        {
            TaskService.SharedTaskService.SetIsFeverLevel(true);
        }
        else
        {
            TaskService.SharedTaskService.SetIsFeverLevel(false);
        }
        // Returns only the first name; e.g. a stored "lvA/lvB" yields "lvA".
        return DeleteStringBlank.DeleteBlank(labelname.Split(new char[] { '/', ' ' }))[0];
    }
    /// <summary>
    /// 更新当前需要预加载的关卡
    /// </summary>
    /// <param name="functionId">要创建功能ID</param>
    /// <param name="isTemp">是否暂时保存，而不是永久保存</param>
    public void AddPreloadLevel(string functionId,bool isTemp=false)
    {
        string tempstr = "";
		// Same last-match lookup as GetFunctionLevelMapName.
		List<FunctionLevel> templevelList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFunctionLevelDic();
		for (int i = 0; i < templevelList.Count; i++)
		{
			if (templevelList[i].functionId == functionId)
			{
				if (functionId == "s000")//如果是极速模式
				{
					tempstr = JinxServiceFactory.SharedJinxServiceFactory().feverlevelName;
				}
				else
				{
					tempstr = templevelList[i].levelName;
				}
			}
		}
		// An ID with no level leaves the stored preload value untouched.
		if (tempstr == "")
		{
			return;
		}
		// Overwrites the whole preload string with this one name. isTemp true passes false as the
		// save-long-time flag.
		SetBeforeLevelMapPrefs(tempstr, !isTemp);
	}
    /// <summary>
    /// 检测给定的地图，是否包含给定的功能
    /// </summary>
    /// <param name="functionId"></param>
    /// <param name="MapName"></param>
    /// <returns></returns>
    bool isTheFunctionMap(string functionId, string MapName)
    {
        List<string> functionlist = new List<string>();
        // A map matches if any FunctionLevel entry with that levelName carries the ID; the fever
        // map also counts as s000.
        functionlist = GetLevelFunctionIDFromlevelMapName(MapName);
        for(int i=0;i< functionlist.Count;i++)
        {
            if (functionlist[i] == functionId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 从预加载的地图列表移除功能的关卡地图
    /// </summary>
    /// <param name="functionId"></param>
    public void RemovePreloadLevel(string functionId)
    {
		string beforestr = GetBeforeLevelMapPrefs();
		if (beforestr == "")
		{
			return ;
		}
		// E.g. a stored "a/b c" splits into a, b and c. If only b's map holds functionId, the
		// value is rewritten as "a/c"; if every map holds it, an empty string is stored.
		string[] levelmapnames = beforestr.Split(new char[] { '/', ' ' });
		levelmapnames= DeleteStringBlank.DeleteBlank(levelmapnames);
		List<string> finallevelmapname = new List<string>();
		for (int i = 0; i < levelmapnames.Length; i++)
		{
            if (!isTheFunctionMap(functionId, levelmapnames[i]))//如果当前地图不包含给定的功能，将其写入
            {
                finallevelmapname.Add(levelmapnames[i]);
            }
		}
		beforestr = "";
		// Rejoins the kept names with '/' and leaves no trailing separator.
		for (int i = 0; i < finallevelmapname.Count; i++)
		{
			if (i == finallevelmapname.Count - 1)
			{
				beforestr += finallevelmapname[i];
			}
			else
			{
			beforestr += finallevelmapname[i] + "/";
			}
		}
		// Always saved with the long-time flag, however the value was first written.
		SetBeforeLevelMapPrefs(beforestr, true);

	}
    /// <summary>
    /// 根据关卡地图名字获得对应的功能ID，因为一个地图可能包含很多功能的元素，所以要求解出功能列表
    /// </summary>
    /// <param name="levelMapName"></param>
    /// <returns></returns>
    private List < string > GetLevelFunctionIDFromlevelMapName(string levelMapName)
    {
        List<string> levelfunctionIDList = new List<string>();

        List<FunctionLevel> templevelList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFunctionLevelDic();
        // The fever map also yields s000 even when no entry lists it, as long as the list is
        // non-empty.
        for (int i = 0; i < templevelList.Count; i++)
        {
            if (templevelList[i].levelName == levelMapName)
            {
                levelfunctionIDList.Add(templevelList[i].functionId);
            }
            //特殊处理极速模式
            if(levelMapName == JinxServiceFactory.SharedJinxServiceFactory().feverlevelName)
            {
                levelfunctionIDList.Add("s000");
            }
        }
        return levelfunctionIDList;
    }

    private void SetBeforeLevelMapPrefs(string LevelMapname,bool isSaveLongTime)
    {
       // isSaveLongTime is passed straight to SunnyPlayerPrefs as its third argument.
       PreviewLabs.SunnyPlayerPrefs.SetString(BEFORE_LEVEL_MAP_LEVEL, LevelMapname, isSaveLongTime);
    }
    private string GetBeforeLevelMapPrefs()
    {
        // An absent key reads as empty, which callers treat as having no preload level.
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(BEFORE_LEVEL_MAP_LEVEL) ==false)
        {
            return "";
        }
        return (PreviewLabs.SunnyPlayerPrefs.GetString(BEFORE_LEVEL_MAP_LEVEL));
    }

}
