/*
 * Starts the game in a fixed chain of steps. Awake records the start time, sets the resource load
 * type and begins GameInit. GameInit loads AOT metadata for each patched assembly, except in
 * editor simulate mode, then loads text configs. The next callback loads a font prefab and creates
 * a thread controller object. The prefab callback starts a coroutine that fills the object pools
 * over several frames and then loads the loading scene, where the elapsed time is reported.
 * SetInitializeGameData must run before Awake, or the tips callback stays null and PlayMode keeps
 * its default value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using Google.Play.Review;
using HybridCLR;
using BrireRel;
using UnityEngine;

using YooAsset;

public class GameInitialize : MonoBehaviour
{
    public static float MaxSlider = 0.6f;
    static string ScenceLuJin = "Assets/Src/Scenes/SC_Load.unity";
    static ResourcesLoadType curResouceLoadType = ResourcesLoadType.Yooasset;

    static System.Action<string> SetLoadingTips;
    static EPlayMode PlayMode;
    public static void SetInitializeGameData(System.Action<string> setLoadingTips, EPlayMode mode)
    {
        SetLoadingTips = setLoadingTips;
        PlayMode = mode;
        Debug.Log("SetInitializeGameData");
    }
    /// <summary>
    /// Set in Awake from DateTime.Now.Ticks, in 100-nanosecond units; the scene callback subtracts
    /// it to get the start-up time in ticks.
    /// </summary>
    long initStartTime = 0;
    void Awake()
    {
        initStartTime = System.DateTime.Now.Ticks;
        Debug.unityLogger.filterLogType = LogType.Log;

        ResourceManager.SetResourceLoadType(curResouceLoadType);
        GameInit();
    }
    async void GameInit()
    {
        // Editor simulate mode skips the AOT metadata step and goes straight to the text configs.
        if (PlayMode != EPlayMode.EditorSimulateMode)
        {
            await WaitForLoadAOT();
        }
        // StartInitGame runs as the completion callback; the string it receives is not used.
        AssetBundelPool.IniteTextConfigs(StartInitGame);
    }
    void StartInitGame(string value)
    {
        ResourceManager.LoadPrefab("UI/loading/FontHolder", (obj) =>
        {
            // The coroutine is started by name, so renaming InitializeGameData without updating
            // this string would stop start-up here.
            StartCoroutine(nameof(InitializeGameData));
        });
        // Created at once, without waiting for the font prefab to load.
        new GameObject("BrireRelThreadController", typeof(BrireRelThreadController));
    }
    IEnumerator InitializeGameData()
    {
        SetLoadingTips?.Invoke(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("XCXJZ002"));
        SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteHomeAsset();
        // Yielding between the two pool steps spreads the work over separate frames.
        yield return null;
        SingleTon<ObjectPoolAssetManager>.ShareSingleTon.IniteMustAsset();
        yield return null;
        LoadLoadingScene();
    }
    void LoadLoadingScene()
    {
        ResourceManager.LoadScence(ScenceLuJin, () => {

            // Elapsed ticks from Awake to the end of the scene load; 10,000,000 ticks make one
            // second.
            long timeSpan = System.DateTime.Now.Ticks - initStartTime;
            DOTween.SetTweensCapacity(800, 200);
            FlurryStatisticsGame.FlurryLoadGameTime(timeSpan);
        });
    }
    /// <summary>
    /// 为 aot assembly 加载原始metadata， 这个代码放aot或者热更新都行。
    /// 一旦加载后，如果AOT泛型函数对应native实现不存在，则自动替换为解释模式执行
    /// </summary>
    private async Task WaitForLoadAOT()
    {
        HomologousImageMode mode = HomologousImageMode.SuperSet;
        foreach (var Asset in AOTGenericReferences.PatchedAOTAssemblyList)
        {
            // Entries ending in ".dll" get ".bytes" appended, so "a.dll" is loaded from
            // "Assets/Src/Dll/AOT/a.dll.bytes"; other names are used as they are.
            string assetPath = "Assets/Src/Dll/AOT/" + Asset;
            if (assetPath.EndsWith(".dll"))
            {
                assetPath += ".bytes";
            }
            var handle = ResourceManager.LoadAssetAsync<TextAsset>(assetPath);
            // Each assembly is awaited in turn, so the metadata is loaded one assembly at a time
            // in list order.
            await handle.Task;
            // 加载assembly对应的dll，会自动为它hook。一旦aot泛型函数的native函数不存在，用解释器版本代码
            LoadImageErrorCode err = RuntimeApi.LoadMetadataForAOTAssembly(handle.AssetObject.bytes, mode);
            // The error code is only logged; a failed assembly does not stop the loop.
            Debug.Log($"LoadMetadataForAOTAssembly:{Asset}. mode:{mode} ret:{err}");
            // The handle is released once its bytes have been passed to the runtime.
            handle.Dispose();
        }
    }
}
