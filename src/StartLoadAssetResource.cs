/*
 * Runs the startup sequence: it prepares the asset package, records the app's version as the
 * package version, hands GameInitialize a tip-logging callback and the play mode, and then creates
 * the GameInitialize object.
 */
using UnityEngine;
using YooAsset;

/// <summary>
/// 启动器：准备 YooAsset 资源包（资源随应用发布，离线模式，没有要从 CDN 下的补丁，包版本即应用版本），
/// 再把加载提示和运行模式交给 GameInitialize，由它启动游戏
/// </summary>
public class StartLoadAssetResource : MonoBehaviour
{
    public const string PackageName = "DefaultPackage";

    public static ResourcePackage _package;
    public static string PackageVersion = "";

    [SerializeField]
    private EPlayMode playMode = EPlayMode.OfflinePlayMode;

    private void Start()
    {
        _package = YooAssets.GetPackage(PackageName);
        ResourceManagerByYooAsset.Initialize(PackageName);
        PackageVersion = new TrackedBundleVersion().current.version;

        // Must come before the GameInitialize object is created, because adding the component runs
        // its Awake immediately.
        GameInitialize.SetInitializeGameData(tips => Debug.Log("LoadingTips===" + tips), playMode);
        new GameObject("GameInitialize", typeof(GameInitialize));
    }
}
