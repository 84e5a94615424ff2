/*
 * Loads one of four named scenes and runs an optional callback once the load and a memory cleanup
 * finish. Each Go method sets flags on other managers, then LoadScene stores the callback, clears
 * an asset pool and loads the scene file. The load's completion starts a coroutine that frees
 * unused assets and collects garbage in three 0.1-second steps before calling the stored callback.
 * A newer request replaces the stored callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using BrireRel;

public class MgrLoadScene : ViewBase
{

    static MgrLoadScene _instance;
	/// <summary>
	/// Lazily finds the component on gobjMgr, adding one if none exists, so the first access
	/// creates it.
	/// </summary>
	public static MgrLoadScene instance 
	{
		get
		{
			if(_instance == null)
			{
				_instance = gobjMgr.GetComponent<MgrLoadScene>();
				if(_instance == null)
				{
					_instance = gobjMgr.AddComponent<MgrLoadScene>();
				}
			}
			return _instance;
		}
	}
	
	
	void ExcuteCallLoadedScene()
	{
        if (m_callLoadedScene != null)
		{
            m_callLoadedScene();
		}
        m_callLoadedScene = null;
	}

    void StartLoadNewSceneTorByMgr()
    {
        StartCoroutine("LoadNewSceneTorByMgr");
    }

    IEnumerator LoadNewSceneTorByMgr()
	{
        ResourceManager.UnloadUnusedAssets();
        yield return new WaitForSeconds(0.1F);
        Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(0.1F);
        System.GC.Collect();
        yield return new WaitForSeconds(0.1F);
        ExcuteCallLoadedScene();

    }
	
	
	Action m_callLoadedScene;
	
	void LoadScene(string path, Action callLoadedScene = null)
	{
		// Stopping this component's coroutines first keeps an earlier load's cleanup from calling
		// the new callback too soon.
		StopAllCoroutines();
		m_callLoadedScene = callLoadedScene;
		StartCoroutine(LoadSceneTorByMgr(path));
	}
	
	IEnumerator LoadSceneTorByMgr(string path)
    {
        BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.ClearDicYuanShiZiYuan();
        yield return new WaitForSeconds(0.1F);
            // For example, "SC_Home" becomes "Assets/Src/Scenes/SC_Home.unity".
            ResourceManager.LoadScence("Assets/Src/Scenes/" + path + ".unity", () =>
             {
                 StartLoadNewSceneTorByMgr();

             });
    }

	
	/// <summary>
	/// Null or empty names never match; otherwise the name must equal the active scene's name
	/// exactly, with case counting.
	/// </summary>
	bool IsCurScene(string name)
	{
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }
		Scene scene = SceneManager.GetActiveScene();
		return name.Equals(scene.name);
	}


	const string m_nmSceneLoad 	= "SC_Load";
	const string m_nmSceneHome 	= "SC_Home";
	const string m_nmSceneGame 	= "SC_Game";
    const string m_nmSceneAR = "SC_AR";
    const string m_FileLujin = "Scenes/";
	public void GoLoadScene(Action callLoadedScene = null)
	{
        FanZhunFaXianManager.ClearYjingFanZhuanDuiXinag();
        AlneNorADManager.SetisGame(false);
        GameGate._NOTFistLanch = true;
		LoadScene(m_nmSceneLoad, callLoadedScene);
	}

	public void GoHomeScene(Action callLoadedScene = null)
	{
        GameGate.sharedInstance.RestCallBack();
        AlneNorADManager.SetisGame(false);
        LoadScene(m_nmSceneHome, callLoadedScene);
	}

	public void GoGameScene(Action callLoadedScene = null)
	{
        FanZhunFaXianManager.ClearYjingFanZhuanDuiXinag();
        AlneNorADManager.SetAndBackBthQuitGame();
        AlneNorADManager.SetisGame(true);
        LoadScene(m_nmSceneGame, callLoadedScene);
	}
    /// <summary>
    /// Passes no callback, so any stored callback is replaced with null.
    /// </summary>
    public void GoARScene()
    {
        LoadScene(m_nmSceneAR);
    }

    public bool IsHome
	{
		get
		{
			return IsCurScene(m_nmSceneHome);
		}
	}

	public bool IsGame
	{
		get
		{
			return IsCurScene(m_nmSceneGame);
		}
	}

}
