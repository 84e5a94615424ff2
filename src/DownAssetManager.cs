using Bridge.InstagramApi;
using BrireRel;
using PreviewLabs;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using System.Collections;
using UnityEngine.Purchasing.Extension;
#if Main_Assets
#endif

public class DownAssetManager : MonoBehaviour
{
    public static int ZhenLv = 60;

    static string gameVersion
    {
        //每次通过native下载完整的包￥特别注意，一定要改动这个变量
        get
        {
            return "ver_qx";
        }
    }

    [SerializeField] PreGameDownAsset preGameDownAsset;
    [SerializeField] DownLoadTxtFile downLoadTxt;

    // Start is called before the first frame update
    void Start()
    {
        LanchGame();
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_GM_ENTRANCE);
        
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_GGPLAY_LOGIN);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_GUEST_LOGIN);
    }
    void LanchGame()
    {
        DeepLinkManager.InitDeepLinkManager();

        IniteALLDate();
    }
    IEnumerator DelayIniteALLDate()
    {
        yield return DelayLoadShanZhiConfig();
        yield return DelayLoadZuoLuoConfig();

        BasicManager<SDKGameCenter>.BasicInitInstance("MgrCtrls");

        UnbiasedTime.Instance.Now();

        BaseSDKManager<FacebookSDKManager>.ShareInstance.InitFacebookSDKManager();
        BaseSDKManager<InstagramSDKManager>.ShareInstance.InitInstagramSDKManager();

        InitJinxBillingService();
        
        FlurryStatisticsGame.Guide_ShowLoadingPage();
        yield return null;
        
        ScreenshotListener.InitScreenshotTool();
        GameGate.sharedInstance.InitData();
        yield return null;
        
        AudioMixerManager.ShareSingleTon.InitAudioMixerManager();
        yield return null;
        
        UserLocation.CheckLocation();
        yield return null;

        DownLoadAssetUiManager.ShowPermissionWindow(GameEntranceAndInitAD);
        LoadingTipsUIManager.ShowPermissionWindow(GameEntranceAndInitAD);
    }
    void InitJinxBillingService()
    {
        SingleTon<SDKUnityGameService>.ShareSingleTon.CheckInitialize
        (
            isInited =>
            {
                if (isInited)
                {
                    JinxBillingService.SharedJinxBillingService.Init();
                }
                else
                {
                    const string reinitJinxBillingService = nameof(ReinitJinxBillingService);
                    StopCoroutine(reinitJinxBillingService);
                    StartCoroutine(reinitJinxBillingService);
                }
            }
        );
    }

    IEnumerator ReinitJinxBillingService()
    {
        yield return new WaitForSeconds(1f);
        InitJinxBillingService();
    }

    void IniteALLDate()
    {
        Application.targetFrameRate = ZhenLv;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SunnyPlayerPrefs.DuPaDaXing(diehole: true);
        
        if (SunnyPlayerPrefs.HasKey(GMKeys.K_UID) && SunnyPlayerPrefs.GetString(GMKeys.K_UID) == "-1")
        {
            Debug.Log("GMKeys.K_UID===");
            FlurryStatisticsGame.ChatMe("userid-1,xiuGaiChuSHI");
            JinxHttpClien.SharedJinxHttpClien().CleanGAMESAVE();
            GameGate.sharedInstance.CFLogOut(true);
        }
        else
        {
            CheckYinSi(() =>
            {
                PermissionUtil.CheckExternalStorageWritePermission(_ =>
                {
                    InitAfterPermission();

                });
                
            });
        }

    }

    void CheckYinSi(System.Action onAgreeYinSi)
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().isSkipYinsi)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetAgreeGamePrivayPolicy(true);
            onAgreeYinSi?.Invoke();
            return;
        }
        var playerPrefAgreeYinsi = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal()
            .GetAgreeGamePrivayPolicy();
        var agreeYinsi = playerPrefAgreeYinsi;
        if (!agreeYinsi)
        {
            var localAgreeYinsi = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                .GetAgreeGamePrivayPolicy();
            if (localAgreeYinsi)
            {
                agreeYinsi = true;
                JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetAgreeGamePrivayPolicy(true);
            }
        }

        if (!agreeYinsi)
        {
            //ps, Don't worry if null
            DownLoadAssetUiManager.ShowYinSiWindow(() =>
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetAgreeGamePrivayPolicy(true);
                onAgreeYinSi?.Invoke();
            });
            LoadingTipsUIManager.ShowYinSiWindow(() =>
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetAgreeGamePrivayPolicy(true);
                onAgreeYinSi?.Invoke();
            });
        }
        else
        {
            onAgreeYinSi?.Invoke();
        }
    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    void GameEntrance()
    {
        GameGate.sharedInstance.Entrance(_PreDownLoad, _FailsSvInfo, _ShowWeihu);
    }

    void GameEntranceAndInitAD()
    {
        StartCoroutine(nameof(DelayGameEntranceAndInitAD));
    }

    IEnumerator DelayGameEntranceAndInitAD()
    {
        SDKADTotalManager.sharedInstance.Init();
        yield return null;
        GameEntrance();
    }

    void _FailsSvInfo()
    {
        Debug.Log("_FailsSvInfo====,检查从哪进入");
        _PreDownLoad();
    }

    void _PreDownLoad()
    {
        StartPreGameLoading();
    }

    void _ShowWeihu(string _DataTime)
    {
        DownLoadAssetUiManager.ShowWeiHu(_DataTime);
        LoadingTipsUIManager.ShowWeiHu(_DataTime);
    }

    void CheckGameVersion()
    {
        string[] textData =
        {
            gameVersion
        };

        DownText
        (
            textData,
            DownLoadBundleInfoComplete
        );
    }

    void StartPreGameLoading()
    {
        preGameDownAsset.StartDown(DownCallBack);
    }

    void GGplayerLogin()
    {
        SingtonBasics<SDKGameCenter>.sharedInstance.SignIn(_EntryGame);
    }
    
    void GuestLogin()
    {
        SingtonBasics<SDKGameCenter>.sharedInstance.SignIn(_EntryGame, true);
    }
    
    async void DownCallBack()
    {
        _EntryGame();
    }

    void MinigameSignIn()
    {
        _EntryGame();
    }

    void _EntryGame()
    {
        DownLoadAssetUiManager.showGoogleLoading(true);
        LoadingTipsUIManager.showGoogleLoading(true);
        StartCoroutine(DelayLoadMainScene());
    }

    IEnumerator DelayLoadMainScene()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().CheckAndResetData();
        yield return null;

        GameGate.sharedInstance.StartRequ();
    }

    void DownText(string[] needDownText, DownLoadTxtFile.DownLoadAllAsseteCompelete callback)
    {
        List<string> dataList = new List<string>();
        for (int i = 0; i < needDownText.Length; i++)
        {
            dataList.Add(string.Format(ReadWriteSupport.fmtUrlText, needDownText[i].Trim()));
        }

        downLoadTxt.downloadLists = dataList;
        downLoadTxt.downLoadAllAsseteCompeleteEvent = callback;
        downLoadTxt.NewSartDown();
    }
    
    void DownLoadBundleInfoComplete(bool isSuccessed)
    {
        if (!isSuccessed)
        {
            DownCallBack();
            return;
        }

        if (ForceCheckNewPackageBtn())
        {
            ShowDownNewPackage();
        }
        else
        {
            var gameVer = ReadWriteSupport.ReadNativeText(ReadWriteSupport.textLocalPath + gameVersion + ".txt");
            if (!string.IsNullOrEmpty(gameVer))
            {
                var platformVer = new TrackedBundleVersion().current.version;
                if (CompareVersionText(gameVer, platformVer.ToString()) > 0)
                {
                    ShowDownNewPackage();
                    return;
                }
            }

            StartPreGameLoading();
        }
    }

    internal static int CompareVersionText(string a, string b)
    {
        var pa = a.Trim().Split('.');
        var pb = b.Trim().Split('.');
        int count = Mathf.Max(pa.Length, pb.Length);
        for (int i = 0; i < count; i++)
        {
            string sa = i < pa.Length ? pa[i].Trim() : "0";
            string sb = i < pb.Length ? pb[i].Trim() : "0";
            int c;
            if (int.TryParse(sa, out int na) && int.TryParse(sb, out int nb))
                c = na.CompareTo(nb);
            else
                c = sa.CompareTo(sb);
            if (c != 0) return c;
        }
        return 0;
    }

    void ShowDownNewPackage()
    {
        DownLoadAssetUiManager.ShowDownNewPackage();
        LoadingTipsUIManager.ShowDownNewPackage();
    }

    bool ForceCheckNewPackageBtn()
    {
        return AppConstant.GetJavaAppConstant().CallStatic<bool>("forceCheckNewPackageBtn");
    }
    IEnumerator DelayLoadShanZhiConfig()
    {
        SingleTon<ShanZhiConfigService>.ShareSingleTon.InitShanZhiConfigs();
        yield return null;
        SingleTon<ShanZhiConfigService>.ShareSingleTon.InitShanZhiPartConfigs();
        yield return null;
        SingleTon<ShanZhiConfigService>.ShareSingleTon.InitQiaoBaConfigs();
        yield return null;
        SingleTon<ShanZhiConfigService>.ShareSingleTon.InitCiTiaoConfigs();
        yield return null;
        SingleTon<ShanZhiConfigService>.ShareSingleTon.InitZiTaiConfig();
        yield return null;
        SingleTon<ShanZhiConfigService>.ShareSingleTon.InitZiTaiSpecialObjConfigs();
        yield return null;
    }
    IEnumerator DelayLoadZuoLuoConfig()
    {
        SingleTon<ZuoLuoConfigService>.ShareSingleTon.InitZuoLuoConfig();
        yield return null;
        SingleTon<ZuoLuoConfigService>.ShareSingleTon.InitZuoLuoUpgradeConfig();
        yield return null;
    }



    private void InitAfterPermission()
    {
        IOSHelper.shareInstance.Init();
        StartCoroutine("DelayIniteALLDate");
    }
}
