/*
 * Drives a three-tab screen (weapon, equipment and role pages) that shares one role model, a
 * footer of three buttons and many popups. Awake registers for notifications whose constant names
 * mirror handler methods here, loads the role data and starts loading every page prefab. A "show
 * new" handler awaits Preload, configures the screen in ShowNewZB and then calls ChangePage, which
 * hides the other two pages and shows the chosen one. Each page's show method compares the current
 * score multiplier with the one saved at the last entry, animates any rise, and then runs the
 * guides. Returning home hides every page, resets PageIndex to None and posts notifications that
 * bring the home UI back.
 */
using System.Collections;
using System.Threading.Tasks;
using DG.Tweening;
using BrireRel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// PageIndex holds the open tab. ChangePage sets it to a real page and AfterCloseWindow resets it
/// to None, so these two methods decide whether the next tab request is honoured.
/// </summary>
public class XinZBManager : MonoBehaviour
{
    /// <summary>
    /// Footer root. Awake and BeforeCloseWindow hide it, ShowNewZB shows it, and the weapon buy and
    /// upgrade guides hide it so the player cannot leave the page mid-guide.
    /// </summary>
    [SerializeField]
    private GameObject GobjFooter;

    /// <summary>
    /// Every commercial popup is opened through this manager. The wrappers below add close
    /// callbacks that re-bind the back button and, for most windows, show the role model again.
    /// </summary>
    [SerializeField]
    private XinZBPopupManager popupManager;
    /// <summary>
    /// Holds the one role model, which is handed to the equipment page or the role page on entry
    /// and hidden while full-screen popups cover it.
    /// </summary>
    [SerializeField]
    public XinZBRoleModelManager roleModelManager;

    /// <summary>
    /// Arrow shown by ShowClosePageButtonGuide; ShowNewZB hides it on entry.
    /// </summary>
    [SerializeField]
    private GameObject ClosePageButtonGuide;

    /// <summary>
    /// Footer tab buttons. ChangePage sets IsOnChoose on the one it opens, RefreshRedPoint drives
    /// their red dots, and EquipmentButton also carries the marker for the HeiDong guide step.
    /// </summary>
    [SerializeField]
    private XinZBFootButton RoleButton;
    [SerializeField]
    private XinZBFootButton WeaponButton;
    [SerializeField]
    private XinZBFootButton EquipmentButton;

    #region 服务
    /// <summary>
    /// These service properties go through the factory on every access instead of caching the
    /// result.
    /// </summary>
    private ZuoLuoManager zuoLuoDataService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    private ShanZhiManager shanZhiDataService => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    private GameStatisticsService gameStatisticsService =>
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
    private RoleService roleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
    private JinxCharacterService characterService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData();
    #endregion

    #region UI界面
    /// <summary>
    /// Starts at None, the first enum member, so the first ChangePage to any real page passes the
    /// "same page" check.
    /// </summary>
    private PageType PageIndex;
    /// <summary>
    /// Page objects are created lazily by the Load methods as children of this transform. Unity's
    /// null test (!page) decides whether to load, and the Hide methods return early while a page is
    /// still missing.
    /// </summary>
    private ZuoLuoPageUIViewModel ZuoLuoPage;
    private ShanZhiPageUIViewModel equipmentPage;
    private ShanZhiYuSheWindowManager shanZhiYuShePage;
    private LuFeiPageUIViewModel LuFeiPage;
    private ZiTaiWindowManager ZiTaiWindow;
    private DaoGuangWindowManager DaoGuangWindow;
    #endregion

    /// <summary>
    /// Handle of the running score-panel coroutine, kept so that StartUpScoreMultiplier can stop an
    /// earlier one before starting another.
    /// </summary>
    private Coroutine UpScoreMultiplier;
    /// <summary>
    /// Handle of the pending ad coroutine, so a second request restarts the wait instead of running
    /// two waits at once.
    /// </summary>
    private Coroutine mWatchAdCoroutine;
    /// <summary>
    /// Set by RefreshRoleInfo. Its level gates the hair gift in CheckPlayerLevelUnclockHair and the
    /// guide checks in ShowNewZB.
    /// </summary>
    private RoleDetailData mRoleDetailData;
    private JinxCharacterData characterData;
    /// <summary>
    /// Parsed in RefreshRoleInfo from characterData.characterId after its first character, and
    /// passed with the prefab name to InitRoleModel.
    /// </summary>
    public int chanaracterId;
    /// <summary>
    /// Set from outside. CheckZuoLuoGuide reads it once, runs the grade prompt step and clears it.
    /// </summary>
    public bool NeedShowPingji;
    /// <summary>
    /// True from the start of the HeiDong guide until its step 5 finishes.
    /// </summary>
    private bool mIsOnHeiDongGuide;

    /// <summary>
    /// Sums of these three multipliers, times 100 and rounded, are the integer totals that each
    /// page shows.
    /// </summary>
    public float AllZuoLuoFSJC => gameStatisticsService.GetWeaponBasicScoreMultiplier();
    public float AllTaoZhuangFSJC => gameStatisticsService.GetEquipmentBasicScoreMultiplier();
    public float AllLuFeiFSJC => gameStatisticsService.GetCharacterBasicScoreMultiplier();

    /// <summary>
    /// The order of calls matters. RefreshRoleInfo must run first, because the hair check reads
    /// mRoleDetailData.level and LoadLuFeiPage passes the role data to the page.
    /// </summary>
    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.ShowNewZBToWeapon);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.ShowNewZBToEquipment);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.ShowNewZBToRole);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.ZBToHomeNotPopupWindow);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.ZBToHomeCanPopupWindow);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.RefreshDefShanZhiToChoose);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.RefreshDefZuoLuoToChoose);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.ShowGuideBuyWeaponPanel);

        RefreshRoleInfo(roleService.GetDefaultCharacter());//先配置数据再命名
        CheckPlayerLevelUnclockHair();
        // The task is discarded, so Awake returns before the pages exist. Preload later awaits the
        // same Load methods, which skip any page already assigned.
        _ = LoadAllPagePrefab();

        // The footer stays hidden until a ShowNewZB path opens the screen.
        ShowGobjFooter(false);
    }

    /// <summary>
    /// Shows the spinner and deactivates this object while every page prefab loads, then turns the
    /// object back on. Callers await it before ShowNewZB and ChangePage so the page fields are
    /// assigned.
    /// </summary>
    private async Task Preload()
    {
        JinxCommonPopup.JuhuaShow();
        this.gameObject.transform.SetActiveEx(false);
        await LoadAllPagePrefab();
        this.gameObject.transform.SetActiveEx(true);
        JinxCommonPopup.JuhuaHide();
    }


    /// <summary>
    /// Created on the first call only. Later calls find it non-null and await the same task, so the
    /// pool preloading below is requested once per instance.
    /// </summary>
    TaskCompletionSource<object> IsPreloadedPrefabs;
    /// <summary>
    /// Gathers the prefab path of every weapon data and of every part of each ZBPartType, and asks
    /// the object pool to preload one instance of each. Each load callback increments a shared
    /// counter. For example, with 3 weapons and 5 parts the task completes on the 8th callback.
    /// </summary>
    private async Task PreloadNeedShowObjs()
    {
        if (IsPreloadedPrefabs == null)
        {
            IsPreloadedPrefabs = new TaskCompletionSource<object>();

            var itemPrefabs = new List<IZBBaseData>();
            itemPrefabs.AddRange(zuoLuoDataService.GetZuoLuoDatas());
            foreach (ZBPartType item in Enum.GetValues(typeof(ZBPartType)))
            {
                itemPrefabs.AddRange(shanZhiDataService.GetZBPartDatasByPartType(item));
            }

            int finishCount = 0;
            for (int i = 0; i < itemPrefabs.Count; i++)
            {
                ObjectPool.DefaultObjectPool.PreloadInRuntime(itemPrefabs[i].PartPrefabPath, 1, () =>
                {
                    // The pre-increment means the callback that brings the count to
                    // itemPrefabs.Count completes the task; any later callback would also pass >=
                    // and call SetResult again.
                    if (++finishCount >= itemPrefabs.Count)//遍历完成修改状态
                    {
                        IsPreloadedPrefabs.SetResult(null);
                    }
                });
            }
        }
        await IsPreloadedPrefabs.Task;
    }

    /// <summary>
    /// Loads run one after another; each awaits the previous, in the order role, pose, equipment,
    /// preset, weapon and blade light.
    /// </summary>
    private async Task LoadAllPagePrefab()
    {
        await LoadLuFeiPage();
        await LoadZiTaiWindow();
        await LoadShanZhiPage();
        await LoadShanZhiYuShePage();
        await LoadZuoLuoPage();
        await LoadDaoGuangWindow();
    }


    #region 武器界面
    /// <summary>
    /// Instantiates the weapon page under this transform, gives it a back reference to this
    /// manager, initialises it, and hides it until ChangePage shows it.
    /// </summary>
    private async Task LoadZuoLuoPage()
    {
        if (!ZuoLuoPage)
        {
            //返回武器的页面
            var prefabPath = "UI/ZuoLuo/App/@@ZuoLuoUINew";
            ZuoLuoPage = await this.transform.AddChildEx<ZuoLuoPageUIViewModel>(prefabPath);
            ZuoLuoPage.SetXinZBManager(this);
            ZuoLuoPage.InitZuoLuoPage();
            ZuoLuoPage.HideView();
        }
    }

    private async Task LoadDaoGuangWindow()
    {
    }

    /// <summary>
    /// Guide module and cached step for the equipment page. A value of -1 means the saved step has
    /// not been read yet.
    /// </summary>
    private ElmeTiaXiaoBaiModule ShanZhiGuideModule = ElmeTiaXiaoBaiModule.EquipmentPage;
    private int _ShanZhiCurGuideStep = -1;
    /// <summary>
    /// The getter reads the saved step once, clamps values below 1 up to 1 (a saved 0 becomes 1),
    /// and caches the result. The setter changes only the cache.
    /// </summary>
    private int ShanZhiCurGuideStep
    {
        get
        {
            if (_ShanZhiCurGuideStep < 0)
            {
                int savingStep = ElmeTiaNeiHan.GetXiaoBaiSte(ShanZhiGuideModule);
                if (savingStep < 1)
                {
                    savingStep = 1;
                }
                _ShanZhiCurGuideStep = savingStep;
            }
            return _ShanZhiCurGuideStep;
        }
        set
        {
            _ShanZhiCurGuideStep = value;
        }
    }

    /// <summary>
    /// Activates the weapon pool (HideZuoLuoPage releases it), re-sorts the list and shows the page
    /// with the total minus any rise since the last visit. For example, with weapon 1.25, equipment
    /// 0.5, role 0.3 and a saved weapon value of 1.10, the total is 205 and the rise is 15. The
    /// page first shows 190, and the animation then adds 15.
    /// </summary>
    private void ShowZuoLuoPage(Action onPageShow)
    {
        MonoSingleton<ZuoLuoObjectPool>.ShareSingleTon.ActivePool();
        zuoLuoDataService.SortZuoLuoList();
        ZuoLuoPage.RefreshWrapIndex();
        ZuoLuoPage.RefreshList();

        var tempAllMultiple = Mathf.RoundToInt((AllZuoLuoFSJC + AllTaoZhuangFSJC + AllLuFeiFSJC) * 100f);
        var diffInt = Mathf.RoundToInt((AllZuoLuoFSJC - gameStatisticsService.GetLastEntryWeaponWeaponMultiplier()) * 100f);
        // A drop is not animated. The rise is clamped to 0 and the lower current value becomes the
        // new baseline, so a later rise is measured from it.
        if (diffInt < 0)
        {
            diffInt = 0;
            gameStatisticsService.SaveLastEntryWeaponWeaponMultiplier(AllZuoLuoFSJC);
        }
        ZuoLuoPage.SetTotalEquipmentMultiple(tempAllMultiple - diffInt);

        ZuoLuoPage.LoadZuoLuoModel();
        ZuoLuoPage.ShowView(true);

        //（武器、装备、角色）积分上涨动画
        if (diffInt != 0)
        {
            gameStatisticsService.SaveLastEntryWeaponWeaponMultiplier(AllZuoLuoFSJC);
            StartUpScoreMultiplier(diffInt, () =>
            {
                this.SetMyButtonFreeze();
                JinxCommonPopup.jinxCommonPopupInstance.StartFly(() =>
                {
                    ZuoLuoPage.UpScoreMultiplierByAnima(diffInt, () =>
                    {
                        this.SetMyButtonNotFreeze();
                        onPageShow?.Invoke();
                        CheckZuoLuoGuide();//放在积分增加后面
                    });
                });
            }, 1);
        }
        else
        {
            onPageShow?.Invoke();
            //展示新手引导
            CheckZuoLuoGuide();//放在积分增加后面
        }

    }

    /// <summary>
    /// Runs after any score animation. It first handles the pending grade prompt, then either
    /// starts the weapon page guide with CheckShowQYNBGuide as its finish callback or calls
    /// CheckShowQYNBGuide directly, so that check runs on both paths.
    /// </summary>
    private void CheckZuoLuoGuide()
    {
        if (NeedShowPingji)
        {
            // CanShowGrade is raised only if the grade prompt has not been pushed before; the send
            // check runs either way.
            if (!JinxPushNotificationService.SharedJinxPushNotificationService.GetGradeIsPushed())
            {
                JinxPushNotificationService.SharedJinxPushNotificationService.CanShowGrade = true;
            }
            JinxPushNotificationService.SharedJinxPushNotificationService.CheckCanSendGradePopups("WatchAdGetWeapon");
            NeedShowPingji = false;
        }
        if (!JinxServiceFactory.isOldGuide && !ElmeTiaNeiHan.GetXiaoBaiAllWan(ZuoLuoGuideModule))
        {
            ShowBlaBlaBlaGuideWindow(ZuoLuoGuideModule, ZuoLuoCurGuideStep, null, CheckShowQYNBGuide);
        }
        else
        {
            CheckShowQYNBGuide();//放在积分增加后面
        }
    }

    /// <summary>
    /// The buy-first-weapon guide takes priority over the upgrade guide. Both hide the footer. With
    /// neither pending, the list is prepared for the home guide.
    /// </summary>
    private void CheckShowQYNBGuide()
    {
        if (isNeedShowZuoLuoGuide)
        {
            //武器界面展示，购买武器1确认页面引导
            ZuoLuoPage.ShowBuyWeaponGuide();
            this.ShowGobjFooter(false);
        }
        else if (isNeedShowUpgradeZuoLuoGuide)
        {
            //武器界面展示，升级武器1确认页面引导
            ZuoLuoPage.ShowUpgradeWeaponGuide();
            this.ShowGobjFooter(false);
        }
        else
        {
            ZuoLuoPage.SetWeaponListForHomeGuide();
        }
    }

    /// <summary>
    /// Both properties query ElmeTiaDSer on each access. The same pair blocks ClickRole,
    /// ClickEquipment and ZBToHome while either guide is pending.
    /// </summary>
    static bool isNeedShowZuoLuoGuide => ElmeTiaDSer.NeedShowWeaponBuyGuide();
    bool isNeedShowUpgradeZuoLuoGuide => ElmeTiaDSer.NeedShowUPGRADEGuide();

    private ElmeTiaXiaoBaiModule ZuoLuoGuideModule = ElmeTiaXiaoBaiModule.WeaponPage;
    private int _ZuoLuoCurGuideStep = -1;
    /// <summary>
    /// Same lazy step pattern as the equipment guide: the first read loads the saved step, clamps
    /// values below 1 up to 1 and caches it.
    /// </summary>
    private int ZuoLuoCurGuideStep
    {
        get
        {
            if (_ZuoLuoCurGuideStep < 0)
            {
                int savingStep = ElmeTiaNeiHan.GetXiaoBaiSte(ZuoLuoGuideModule);
                if (savingStep < 1)
                {
                    savingStep = 1;
                }
                _ZuoLuoCurGuideStep = savingStep;
            }
            return _ZuoLuoCurGuideStep;
        }
        set
        {
            _ZuoLuoCurGuideStep = value;
        }
    }

    /// <summary>
    /// Resets the chosen weapon to the default before recycling the models, then hides the page and
    /// releases the weapon pool. After a destroy, Unity's null test on ZuoLuoPage turns false, so
    /// LoadZuoLuoPage would build the page again.
    /// </summary>
    private void HideZuoLuoPage(bool needDestroy = false)
    {
        if (!ZuoLuoPage)
            return;
        this.RefreshDefZuoLuoToChoose();
        ZuoLuoPage.RecycleZuoLuoModel();
        ZuoLuoPage.RecycleItemModel();
        ZuoLuoPage.OnReturnToHome();
        ZuoLuoPage.HideView();
        MonoSingleton<ZuoLuoObjectPool>.ShareSingleTon.Release();

        if (needDestroy)
        {
            Destroy(ZuoLuoPage.gameObject);
        }
    }

    /// <summary>
    /// Notification handler that needs ZuoLuoPage to be loaded already; it opens both the panel and
    /// its tip.
    /// </summary>
    public void ShowGuideBuyWeaponPanel()
    {
        ZuoLuoPage.ShowGuideBuyWeaponPanel(true);
        ZuoLuoPage.ShowGuideBuyWeaponTips(true);
    }
    #endregion

    #region 套装界面
    /// <summary>
    /// Same lazy pattern as the weapon page: instantiate, link back to this manager, initialise and
    /// hide.
    /// </summary>
    private async Task LoadShanZhiPage()
    {
        if (!equipmentPage)
        {
            var prefabPath = "UI/ShanZhi/App/@@ShanZhiUINew";
            equipmentPage = await this.transform.AddChildEx<ShanZhiPageUIViewModel>(prefabPath);
            equipmentPage.SetXinZBManager(this);
            equipmentPage.InitShanZhiPage();
            equipmentPage.HideView();
        }
    }

    private async Task LoadShanZhiYuShePage()
    {
        if (!shanZhiYuShePage)
        {
            // The preset window receives ClickEquipToCurYuShe as its callback, so preset choices
            // reach the equipment page only once that page exists.
            shanZhiYuShePage = await this.transform.AddChildEx<ShanZhiYuSheWindowManager>("UI/ShanZhi/@@ShanZhiYuShe");
            shanZhiYuShePage.InitYuSheWindow(this, ClickEquipToCurYuShe);
            shanZhiYuShePage.ShowWindow(false);
        }
    }

    private void ClickEquipToCurYuShe(ShanZhiYuSheData curYuSheData)
    {
        if (equipmentPage)
        {
            equipmentPage.ClickEquipToCurYuShe(curYuSheData);
        }
    }
    private ElmeTiaXiaoBaiModule HeiDongGuideModule = ElmeTiaXiaoBaiModule.HeiDongEquip;
    private int _HeiDongGuideStep = -1;
    /// <summary>
    /// Step cache for the HeiDong guide. CheckHeiDongGuide clamps it and StartNextHeiDongGuide
    /// advances it.
    /// </summary>
    private int HeiDongGuideStep
    {
        get
        {
            if (_HeiDongGuideStep < 0)
            {
                int savingStep = ElmeTiaNeiHan.GetXiaoBaiSte(HeiDongGuideModule);
                if (savingStep < 1)
                {
                    savingStep = 1;
                }
                _HeiDongGuideStep = savingStep;
            }
            return _HeiDongGuideStep;
        }
        set
        {
            _HeiDongGuideStep = value;
        }
    }

    /// <summary>
    /// Mirrors ShowZuoLuoPage using the equipment multiplier and its own saved baseline, and passes
    /// 2 as the panel's "where" value. The role model is moved into this page before the view is
    /// shown.
    /// </summary>
    private void ShowShanZhiPage(Action onPageShow)
    {
        MonoSingleton<ShanZhiObjectPool>.ShareSingleTon.ActivePool();
        equipmentPage.SortDataList();
        equipmentPage.RefreshWrapIndex();
        equipmentPage.RefreshList();
        this.SetRoleModelToEquipmentPage();

        var tempAllMultiple = Mathf.RoundToInt((AllZuoLuoFSJC + AllTaoZhuangFSJC + AllLuFeiFSJC) * 100f);
        var diffInt = Mathf.RoundToInt((AllTaoZhuangFSJC - gameStatisticsService.GetLastEntryEquipmentMultiplier()) * 100f);
        if (diffInt < 0)
        {
            diffInt = 0;
            gameStatisticsService.SaveLastEntryEquipmentMultiplier(AllTaoZhuangFSJC);
        }
        equipmentPage.SetTotalEquipmentMultiple(tempAllMultiple - diffInt);
        equipmentPage.CheckChooseTypeRedPoint();

        equipmentPage.ShowView(true);

        // When GetisEntryCloth reports false, SetisFirstEntryCloth(true) is written on every entry
        // until that changes.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetisEntryCloth())
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetisFirstEntryCloth(true);
        }
        if (diffInt != 0)
        {
            gameStatisticsService.SaveLastEntryEquipmentMultiplier(AllTaoZhuangFSJC);

            StartUpScoreMultiplier(diffInt, () =>
            {
                this.SetMyButtonFreeze();
                JinxCommonPopup.jinxCommonPopupInstance.StartFly(() =>
                {
                    equipmentPage.UpScoreMultiplierByAnima(diffInt, () =>
                    {
                        this.SetMyButtonNotFreeze();
                        onPageShow?.Invoke();
                        CheckShanZhiGuide();
                    });
                });
            }, 2);
        }
        else
        {
            onPageShow?.Invoke();
            CheckShanZhiGuide();
        }
    }

    /// <summary>
    /// Starts the equipment page guide with no finish callback, unless old guides are in use or the
    /// module is already finished.
    /// </summary>
    private void CheckShanZhiGuide()
    {
        if (!JinxServiceFactory.isOldGuide && !ElmeTiaNeiHan.GetXiaoBaiAllWan(ShanZhiGuideModule))
        {
            ShowBlaBlaBlaGuideWindow(ShanZhiGuideModule, ShanZhiCurGuideStep);
        }
    }

    /// <summary>
    /// When the HeiDong equip guide may show, the equipment and weapon page guides are marked
    /// finished so they cannot start alongside it. The resume step is capped at 2, so a saved 4
    /// restarts at step 2. Each step then finishes into OnHeiDongGuideFinish.
    /// </summary>
    private void CheckHeiDongGuide()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().CanShowEquipGuide())
        {
            ElmeTiaNeiHan.SetXiaoBaiAllWan(ShanZhiGuideModule);
            ElmeTiaNeiHan.SetXiaoBaiAllWan(ZuoLuoGuideModule);
            mIsOnHeiDongGuide = true;
            if (HeiDongGuideStep > 2)
            {
                HeiDongGuideStep = 2;
            }
            ShowBlaBlaBlaGuideWindow(HeiDongGuideModule, HeiDongGuideStep, null, OnHeiDongGuideFinish);
        }
    }

    /// <summary>
    /// Step machine for the HeiDong guide. Steps 1 and 4 advance at once. Step 2 waits for the
    /// equipment page to open, step 3 waits for a hair-tag click, and step 5 clears the flag.
    /// </summary>
    private void OnHeiDongGuideFinish()
    {
        switch (HeiDongGuideStep)
        {
            case 1:
                {
                    StartNextHeiDongGuide();
                    break;
                }
            case 2:
                {
                    //让玩家去选择一个套装并装备, 玩家点击地图上的装备按钮执行后续操作
                    this.EquipmentButton.ShowGobjGuide(true);
                    // ClickEquipment passes this as ChangePage's onPageShow. ShowShanZhiPage runs
                    // it after any score animation, and it clears itself so later visits do not
                    // advance the guide again.
                    onEquipmentPageShow = () =>
                    {
                        StartNextHeiDongGuide();
                        onEquipmentPageShow = null;
                    };
                    break;
                }
            case 3:
                {
                    equipmentPage.ShowHairButtonGuide(true);
                    // One-shot hook: the first hair-tag click advances the guide, hides the marker
                    // and unhooks itself.
                    equipmentPage.onClickHairTag = () =>
                    {
                        StartNextHeiDongGuide();
                        equipmentPage.ShowHairButtonGuide(false);
                        equipmentPage.onClickHairTag = null;
                    };
                    break;
                }
            case 4:
                {
                    //让全身胸针落下
                    equipmentPage.ShowTargetQiaoBa("h00_105");
                    StartNextHeiDongGuide();
                    break;
                }
            case 5:
                {
                    mIsOnHeiDongGuide = false;
                    break;
                }
        }
    }

    /// <summary>
    /// Advances the cached step, not the saved one, and shows that step with the same finish
    /// handler, which keeps the chain going until step 5.
    /// </summary>
    private void StartNextHeiDongGuide()
    {
        this.HeiDongGuideStep++;
        ShowBlaBlaBlaGuideWindow(HeiDongGuideModule, HeiDongGuideStep, null, OnHeiDongGuideFinish);
    }

    /// <summary>
    /// Hides and recycles the equipment page and releases its pool. A destroy also removes the
    /// preset window, which then needs to be loaded.
    /// </summary>
    private void HideShanZhiPage(bool needDestroy = false)
    {
        if (!equipmentPage)
            return;

        equipmentPage.OnHidePage();
        equipmentPage.RecycleItemModel();
        equipmentPage.HideView();
        MonoSingleton<ShanZhiObjectPool>.ShareSingleTon.Release();

        if (needDestroy)
        {
            Destroy(equipmentPage.gameObject);
            Destroy(shanZhiYuShePage.gameObject);
        }
    }

    /// <summary>
    /// 展示预设界面
    /// </summary>
    /// <param name="onCloseWindow">关闭窗口后的回调</param>
    public void ShowYuSheWindow(Action onCloseWindow)
    {
        shanZhiYuShePage.ShowYuShe(() =>
        {
            onCloseWindow?.Invoke();
            this.SetRoleModelToEquipmentPage();
            this.SetAndroidBackBthReturnHome();
        });
    }
    #endregion

    public void ShowGobjFooter(bool show)
    {
        GobjFooter.SetActiveEx(show);
    }

    /// <summary>
    /// Notification handler that needs equipmentPage to be loaded.
    /// </summary>
    public void RefreshDefShanZhiToChoose()
    {
        equipmentPage.RefreshDefShanZhiToChoose();
    }

    /// <summary>
    /// Called by HideZuoLuoPage and as a notification handler. It selects the default weapon on the
    /// page, passing false as the second argument.
    /// </summary>
    private void RefreshDefZuoLuoToChoose()
    {
        ZuoLuoPage.OnChooseZuoLuo(zuoLuoDataService.GetDefaultZuoLuo(), false);
    }

    /// <summary>
    /// Set only by HeiDong guide step 2 and cleared by its own body; null otherwise.
    /// </summary>
    Action onEquipmentPageShow;

    /// <summary>
    /// Awaits Preload so the pages exist, configures the entry, then opens the weapon tab and
    /// checks the HeiDong guide once the page shows. If the weapon tab is already open, ChangePage
    /// returns early and this callback does not run.
    /// </summary>
    private async void ShowNewZBToWeapon()
    {
        await this.Preload();
        this.ShowNewZB();
        ChangePage(PageType.Weapon, () =>
        {
            CheckHeiDongGuide();
        });
    }

    private async void ShowNewZBToEquipment()
    {
        await this.Preload();
        this.ShowNewZB();
        this.ChangePage(PageType.Equipment);
    }

    private async void ShowNewZBToRole()
    {
        await this.Preload();
        this.ShowNewZB();
        this.ChangePage(PageType.Role);
    }

    /// <summary>
    /// Prepares the screen: item models may load, the role model is built for the current
    /// character, the back button returns home, the footer shows, and the home model, home UI and
    /// click effect are told to hide. AfterCloseWindow reverses CanLoadItemModel and the QUASAVIK
    /// value.
    /// </summary>
    private void ShowNewZB()
    {
        IZBItemUIViewModelBase.CanLoadItemModel = true;

        roleModelManager.InitRoleModel(characterData.characterPrefabName, chanaracterId);

        this.ShowClosePageButtonGuide(false);
        SetAndroidBackBthReturnHome();

        ShowGobjFooter(true);

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_HIDE);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_UI_HIDE_CLICK_EFFECT);

        //按钮状态
        this.RefreshRedPoint();

        //SCT
        QUASAVIKController.ShowQUASAVIK.Value = false;

        //这个界面进去时候才需要检测功能解锁
        if (mRoleDetailData.level >= 2)
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10000))
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(10000, true);
            }
            else if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10001)
                || (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s006") && !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10005)))
            {
                if (JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s006") && !JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10003))
                {
                    JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(10003, true);
                }
            }
        }
    }

    /// <summary>
    /// The role dot lights if either the new detail flag or the new role flag is set; the weapon
    /// and equipment dots each follow one flag.
    /// </summary>
    public void RefreshRedPoint()
    {
        RoleButton.ShowGobjRedPoint(roleService.HaveNewLuFeiDetail || roleService.HaveNewLuFei);
        WeaponButton.ShowGobjRedPoint(zuoLuoDataService.HaveNewZuoLuo);
        EquipmentButton.ShowGobjRedPoint(shanZhiDataService.HaveNewShanZhi);
    }

    #region 角色界面
    /// <summary>
    /// Blocked while either weapon guide is pending, like ClickEquipment and ZBToHome.
    /// </summary>
    private async void ClickRole()
    {
        //弹Tips期间按钮不能点
        if (isNeedShowZuoLuoGuide || isNeedShowUpgradeZuoLuoGuide)
        {
            //需要购买第一把武器或引导去升级武器，需要玩家购买后才展示玩家模型
            return;
        }

        this.ChangePage(PageType.Role);
    }

    /// <summary>
    /// Spinner-wrapped loads of only the role page and the pose window; the equipment and weapon
    /// variants below follow the same shape.
    /// </summary>
    private async Task LoadRolePage()
    {
        JinxCommonPopup.JuhuaShow();
        await LoadLuFeiPage();
        await LoadZiTaiWindow();
        JinxCommonPopup.JuhuaHide();
    }
    #endregion

    #region 装备按钮
    private void ClickEquipment()
    {
        //弹Tips期间按钮不能点
        if (isNeedShowZuoLuoGuide || isNeedShowUpgradeZuoLuoGuide)
        {
            //需要购买第一把武器或引导去升级武器，需要玩家购买后才展示玩家模型
            return;
        }

        // Passes the HeiDong step-2 hook, if set, so it runs once the equipment page has shown,
        // then hides the button's guide marker.
        this.ChangePage(PageType.Equipment, onEquipmentPageShow);

        this.EquipmentButton.ShowGobjGuide(false);
    }

    private async Task LoadEquipmentPage()
    {
        JinxCommonPopup.JuhuaShow();
        await LoadShanZhiPage();
        await LoadShanZhiYuShePage();
        JinxCommonPopup.JuhuaHide();
    }
    #endregion

    #region 武器按钮
    private void ClickWeapon()
    {
        this.ChangePage(PageType.Weapon);
    }

    private async Task LoadWeaponPage()
    {
        JinxCommonPopup.JuhuaShow();
        await LoadZuoLuoPage();
        await LoadDaoGuangWindow();
        JinxCommonPopup.JuhuaHide();
    }
    #endregion

    /// <summary>
    /// None means no tab is open; it is the value set on return home.
    /// </summary>
    private enum PageType
    {
        None,
        Weapon,//武器界面
        Role,//路飞界面
        Equipment,//套装界面
    }

    #region 打开界面
    /// <summary>
    /// Returns early when the tab is already open, so repeated clicks do not rebuild the page, and
    /// any onPageShow passed then is dropped. Each case hides the other two pages, adds to the
    /// timing statistic, marks its footer button and shows its page. PageType.None only updates
    /// PageIndex.
    /// </summary>
    private void ChangePage(PageType type, Action onPageShow = null)
    {
        if (this.PageIndex == type)
            return;
        this.PageIndex = type;

        switch (type)
        {
            case PageType.Weapon:
                this.HideShanZhiPage();
                this.HideLuFeiPage();

                FlurryStatisticsGame.SumTime(GMKeys.K_F_CFPWBTH);
                this.WeaponButton.IsOnChoose = true;

                this.ShowZuoLuoPage(onPageShow);
                break;
            case PageType.Role:
                this.HideZuoLuoPage();
                this.HideShanZhiPage();

                FlurryStatisticsGame.SumTime(GMKeys.K_F_CFRBTH);
                this.RoleButton.IsOnChoose = true;

                this.ShowLuFeiPage(onPageShow);
                break;
            case PageType.Equipment:
                this.HideZuoLuoPage();
                this.HideLuFeiPage();

                FlurryStatisticsGame.SumTime(GMKeys.K_F_CFPEBTH);
                this.EquipmentButton.IsOnChoose = true;

                this.ShowShanZhiPage(onPageShow);
                break;
        }
    }

    /// <summary>
    /// Shows the spinner for half a second of real time, unaffected by timeScale, then runs the
    /// callback.
    /// </summary>
    private IEnumerator DelayShowPage(Action showPage)
    {
        JinxCommonPopup.JuhuaShow();
        yield return new WaitForSecondsRealtime(0.5f);
        JinxCommonPopup.JuhuaHide();

        showPage?.Invoke();
    }
    #endregion

    #region 返回首页

    /// <summary>
    /// Footer and back-button handler. It is blocked during the weapon guides; otherwise it returns
    /// home with popups allowed.
    /// </summary>
    public void ZBToHome()
    {
        //弹Tips期间按钮不能点
        if (isNeedShowZuoLuoGuide || isNeedShowUpgradeZuoLuoGuide)
        {
            //需要购买第一把武器或引导去升级武器，需要玩家购买后才展示玩家模型
            return;
        }

        ZBToHomeCanPopupWindow(null);
    }

    /// <summary>
    /// Notification handler and jump target. It differs from the popup-allowed variant only in the
    /// flag it passes.
    /// </summary>
    private void ZBToHomeNotPopupWindow(Action onBackHome)
    {
        RealZBToHome(false, onBackHome);
    }

    private void ZBToHomeCanPopupWindow(Action onBackHome)
    {
        RealZBToHome(true, onBackHome);
    }

    /// <summary>
    /// Returns home without popups, and only then posts the market notification, so the market
    /// opens on top of a home UI that is already restored.
    /// </summary>
    private void ZBToShop()
    {
        ZBToHomeNotPopupWindow(() =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_TO_MARKET);
        });
    }

    private void ZBToShopBuyWuQi()//跳转武器商城购买
    {
        ZBToHomeNotPopupWindow(() =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.HOME_TO_MARKETWEAPONSALE);
        });
    }

    private void ZBToShopBuyDianQuan()//跳转武器商城购买点券
    {
        ZBToHomeNotPopupWindow(() =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.HOME_TO_MARKET_DIANQUAN);
        });
    }

    /// <summary>
    /// Hides every page first, then restores the home state and runs onBackHome last.
    /// </summary>
    private void RealZBToHome(bool CanPopWindow, Action onBackHome)
    {
        BeforeCloseWindow();
        AfterCloseWindow(CanPopWindow, onBackHome);
    }

    /// <summary>
    /// Hides without destroying, so the next entry reuses the loaded pages.
    /// </summary>
    private void BeforeCloseWindow()
    {
        this.HideZuoLuoPage(false);
        this.HideShanZhiPage(false);
        this.HideLuFeiPage(false);
        ShowGobjFooter(false);
    }

    /// <summary>
    /// Resetting PageIndex to None lets the next entry's ChangePage open any tab. The no-popup
    /// notification is posted only when popups are not allowed, before the home refresh and show
    /// notifications.
    /// </summary>
    private void AfterCloseWindow(bool CanPopWindow, Action onBackHome)
    {
        PageIndex = PageType.None;
        //SCT
        QUASAVIKController.ShowQUASAVIK.Value = true;

        IZBItemUIViewModelBase.CanLoadItemModel = false;

        if (!CanPopWindow)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_NOT_POP_ANY_WINDOW);
        }
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_SHOW);

        onBackHome?.Invoke();
    }

    /// <summary>
    /// Same as RealZBToHome, with a half-second real-time spinner between hiding the pages and
    /// restoring home.
    /// </summary>
    private IEnumerator DelayRealZBToHome(bool CanPopWindow, Action onBackHome)
    {
        BeforeCloseWindow();

        JinxCommonPopup.JuhuaShow();
        yield return new WaitForSecondsRealtime(0.5f);
        JinxCommonPopup.JuhuaHide();

        AfterCloseWindow(CanPopWindow, onBackHome);
    }

    /// <summary>
    /// Popup and window close callbacks call this to point the back button at ZBToHome again.
    /// </summary>
    private void SetAndroidBackBthReturnHome()
    {
        AlneNorADManager.SetonClickAndBackBth(ZBToHome);
    }

    #endregion

    /// <summary>
    /// 玩家等级到了解锁头发的等级,赠送路飞金箍
    /// </summary>
    private void CheckPlayerLevelUnclockHair()
    {
        // Runs from Awake. For each hair part that unlocks by character level and is not yet
        // owned, it grants the part through SetTZPartToBao once the role level reaches the value
        // FaLaoHuHang.JieFaLaoZheng returns for UnlockCost. The key is built by
        // FaLaoHuHang.JiaFaLao from the part id plus a fixed suffix.
        List<IPartData> partDatas = shanZhiDataService.GetZBPartDatasByPartType(ZBPartType.FaXing);
        for (int i = 0; i < partDatas.Count; i++)
        {
            IPartData partData = partDatas[i];
            if (partData.UnlockConfig.UnlockType == ItemUnlockType.JueSeLevel && !partData.IsOwnForSort)
            {//达到解锁等级
                if (mRoleDetailData.level >= FaLaoHuHang.JieFaLaoZheng(partData.UnlockConfig.UnlockCost))
                {//判断有没有宝箱
                    shanZhiDataService.SetTZPartToBao(FaLaoHuHang.JiaFaLao(partData.UniqueId + "_8888"), partData.UniqueId, 0, true);
                }
            }
        }
    }

    #region 商业化相关弹窗
    //显示每日限时促销
    private void PopupHomeLimitSaleWindow(int LiBaoID, Action OnCloseChestUI, Action onCloseWindow)
    {
        // The role model is hidden right after the window is requested and shown again in its
        // close callback, together with the back-button rebind; the wrappers below follow the same
        // pattern.
        popupManager.PopupHomeLimitSaleWindow(LiBaoID, OnCloseChestUI, () =>
        {
            onCloseWindow?.Invoke();
            this.SetAndroidBackBthReturnHome();
            roleModelManager.ShowRoleModel();
        });

        roleModelManager.HideRoleModel();
    }

    //短期武器切换
    private void ShowWeaponSaleBannerFromID(int BiaoQian, Action CGCB, Action onCloseWindow)
    {
        popupManager.ShowWeaponSaleBannerFromID(BiaoQian, CGCB, () =>
        {
            onCloseWindow?.Invoke();
            this.SetAndroidBackBthReturnHome();
            roleModelManager.ShowRoleModel();
        });

        roleModelManager.HideRoleModel();
    }

    //展示短期套装切换
    private void ShowClothSaleBanner(string BiaoQian, Action CGCB, Action onCloseWindow)
    {
        // Two tags have dedicated banners; any other tag uses the generic cloth banner, which also
        // receives ZBToShop as its jump.
        if (BiaoQian == "HuGanGift")
        {
            popupManager.ShowHuGanSaleBanner(CGCB, () =>
            {
                onCloseWindow?.Invoke();
                this.SetAndroidBackBthReturnHome();
                roleModelManager.ShowRoleModel();
            });
        }
        else if (BiaoQian == "Alpha")
        {
            popupManager.ShowAlphaSaleBanner(CGCB, () =>
            {
                onCloseWindow?.Invoke();
                this.SetAndroidBackBthReturnHome();
                roleModelManager.ShowRoleModel();
            });
        }
        else
        {
            popupManager.ShowClothSaleBanner(BiaoQian, CGCB, () =>
            {
                onCloseWindow?.Invoke();
                this.SetAndroidBackBthReturnHome();
                roleModelManager.ShowRoleModel();
            }, this.ZBToShop);
        }

        roleModelManager.HideRoleModel();
    }

    //显示节日促销
    private void PopuHolidaySaleWindow(string SaleId, Action OnShowSaleWindow, Action OnCloseChestUI, Action onCloseWindow)
    {
        // Ids with this prefix go straight to the dedicated sale window without looking up holiday
        // sale data.
        if (SaleId.StartsWith("2025WanSheng"))
        {
            roleModelManager.HideRoleModel();
            popupManager.ShowChunJieSaleWindow(SaleId, OnShowSaleWindow, OnCloseChestUI, () =>
            {
                onCloseWindow?.Invoke();
                this.SetAndroidBackBthReturnHome();
                roleModelManager.ShowRoleModel();
            });
            return;
        }
        JinxMarketHolidaySaleData saleData = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetSaleDataBySaleID(SaleId);
        // An unknown id opens nothing and invokes none of the callbacks.
        if (saleData == null) return;

        JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().StartHolidaySaleOnEquipPage(saleData);

        // A sale that can refresh its start time and is not the current special sale opens without
        // the end-time check.
        if (saleData.CanRefreshStartTime && !saleData.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetCurSpecialSaleData()))
        {
            popupManager.PopuHolidaySaleWindow(SaleId, OnShowSaleWindow, OnCloseChestUI, (isOwn) =>
            {
                onCloseWindow?.Invoke();
                this.SetAndroidBackBthReturnHome();
                roleModelManager.ShowRoleModel();
            });

            roleModelManager.HideRoleModel();
            return;
        }
        // Otherwise the service must report an end time whose ticks exceed the server-time value
        // from FaLaoHuHang.JieFaLaoChang. If the end time is missing or reached, a closed tip is
        // shown instead.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().TryGetHolidaySaleEndTimeOnEquipPage(saleData, out DateTime EndTime)
            || EndTime.Ticks <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HolidaySale_CloseTips");
            return;
        }
        popupManager.PopuHolidaySaleWindow(SaleId, OnShowSaleWindow, OnCloseChestUI, (isOwn) =>
        {
            onCloseWindow?.Invoke();
            this.SetAndroidBackBthReturnHome();
            roleModelManager.ShowRoleModel();
        });

        roleModelManager.HideRoleModel();
    }

    //显示节日累充
    private void PopuHolidayLeiChongWindow(string SaleId, Action OnCloseChestUI, Action onCloseWindow)
    {
        popupManager.PopuHolidayLeiChongWindow(SaleId, OnCloseChestUI, () =>
        {
            onCloseWindow?.Invoke();
            this.SetAndroidBackBthReturnHome();
            roleModelManager.ShowRoleModel();
        });

        roleModelManager.HideRoleModel();
    }

    private void ShowDailyCoffee(int BiaoQian, Action CGCB, Action onCloseWindow)
    {
        // Unlike most popups here, the role model stays visible and only the back button is
        // re-bound on close.
        popupManager.ShowDailyCoffee(BiaoQian, CGCB,
            () =>
            {
                onCloseWindow?.Invoke();
                this.SetAndroidBackBthReturnHome();
            });
    }

    private void ShowSignInWindows(Action CGCB, Action onCloseWindow)
    {
        // This object is moved off screen while the sign-in window is open and moved back in the
        // close callback.
        MoveOutManager();
        popupManager.ShowSignInWindows(CGCB,
            () =>
            {
                onCloseWindow?.Invoke();
                this.SetAndroidBackBthReturnHome();
                MoveBackManager();
            });
    }

    //抖音登首页的福利弹窗
    private void ShowDouYinFuLiWindow(Action CGCB, Action onCloseWindow)
    {
        // The popup receives MoveOutManager to call itself, and the close callback moves this
        // object back.
        popupManager.ShowDouYinFuLiWindow(CGCB, MoveOutManager, () =>
        {
            onCloseWindow?.Invoke();
            this.SetAndroidBackBthReturnHome();
            MoveBackManager();
        });
    }

    private void MoveOutManager()//解决切视频、打开相机点赞关注时的框UI问题
    {
        // An x offset of 10000 local units keeps the object active but out of view;
        // MoveBackManager restores the local position to zero.
        this.transform.localPosition = new Vector3(10000f, 0, 0);
    }
    private void MoveBackManager()
    {
        this.transform.localPosition = Vector3.zero;
    }

    //显示首充礼包
    private void ShowFirstPayGiftWindow(string BiaoQian, Action callBack, Action onCloseWindow)
    {
        // ZBToShopBuyWuQi is passed as the popup's shop jump, which returns home without popups
        // and then opens the weapon sale.
        popupManager.ShowFirstPayGiftWindow(BiaoQian, callBack, ZBToShopBuyWuQi,
            () =>
            {
                onCloseWindow?.Invoke();
                this.SetAndroidBackBthReturnHome();
            });
    }
    //显示开车礼包
    private void ShowEasyTravelGiftWindow(Action callBack, Action onCloseWindow)
    {
        popupManager.ShowEasyTravelGiftWindow(callBack,
            () =>
            {
                onCloseWindow?.Invoke();
                this.SetAndroidBackBthReturnHome();
                roleModelManager.ShowRoleModel();
            });

        roleModelManager.HideRoleModel();
    }
    #endregion

    #region 货币促销弹窗
    public void ShowCoinSale(int NeedCoin, Action CallBack)
    {
        // Only the back button is re-bound on close; the role model is left as it is.
        popupManager.ShowCoinSale(NeedCoin, CallBack, () =>
        {
            this.SetAndroidBackBthReturnHome();
        });
    }

    public void ShowDiamondSale(int NeedCoin, Action CallBack)
    {
        popupManager.ShowDiamondSale(NeedCoin, CallBack, () =>
        {
            this.SetAndroidBackBthReturnHome();
        });
    }

    #endregion

    /// <summary>
    /// 跳转到外部界面
    /// </summary>
    public bool JumpToGetWayPage(ItemUnlockConfig UnlockConfig)
    {
        // For HeiDong unlocks with a time-limited reward, the server time must lie within the
        // reward's optional start and end times; outside that window a tip is shown and false is
        // returned. Without such a reward, or inside the window, control falls through to the
        // generic jump.
        if (UnlockConfig.UnlockType == ItemUnlockType.HeiDong)
        {
            HeiDongRewardConfig heiDongRewardConfig = JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().GetHaveTimeLimitReward(UnlockConfig.UIUnlockCost);
            if (heiDongRewardConfig != null)
            {
                long curTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
                if (heiDongRewardConfig.StartShowTime.HasValue)
                {
                    if (curTime < heiDongRewardConfig.StartShowTime.Value.Ticks)
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_PopupTips_UnknowMisson");
                        return false;
                    }
                }
                if (heiDongRewardConfig.EndShowTime.HasValue)
                {
                    if (curTime > heiDongRewardConfig.EndShowTime.Value.Ticks)
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_PopupTips_UnknowMisson");
                        return false;
                    }
                }
            }
        }
        else if (UnlockConfig.UnlockType == ItemUnlockType.TapQianDao)
        {
            JinxCommonPopup.JuhuaShow();
            // The end time comes asynchronously from server config, and this branch returns true
            // before the answer arrives. An unparsable value counts as ended. A value that parses
            // to null counts as not ended. Otherwise the sign jump happens only while the server
            // ticks are below the configured end ticks.
            MainSvService.Instance.GetSvConfigContent("TapWeaponQianDaoEndTime",
                (string val) =>
                {
                    JinxCommonPopup.JuhuaHide();
                    bool isEnd = true;
                    if (val.TryParse2DateTimeEx(out DateTime? curTime))
                    {
                        long curTimeTick = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
                        isEnd = curTime.HasValue && curTimeTick >= curTime.Value.Ticks;
                    }
                    if (isEnd)
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("NianShouEnd2");
                        return;
                    }
                    HomeShouNaControlModel.JumpToTapSign(null);
                },
                () =>
                {
                    JinxCommonPopup.JuhuaHide();
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("NianShouEnd2");
                });
            return true;
        }

        // Only BagShop jumps carry arguments, with the bag shop type taken from UIUnlockCost. The
        // jump receives ZBToHomeNotPopupWindow to leave this screen.
        Hashtable jobj = null;
        if (UnlockConfig.JumpWay == JumpWay.BagShop)
        {
            jobj = new Hashtable();
            jobj["BagShopType"] = UnlockConfig.UIUnlockCost;
        }
        return UnlockConfig.JumpWay.TryJump(this, ZBToHomeNotPopupWindow, jobj);
    }

    //跟随X领取，目前只有装备界面使用
    public void FollowUsGetItem(SunnyChannel channel, Action CallBack)
    {
        // The callback runs before the channel review jump, not after the player returns.
        CallBack?.Invoke();
        ContactUsUtil.JumpToChannelReview(channel);
    }

    //获取皮肤类弹窗
    public bool PopupWindow(ItemUnlockConfig UnlockConfig, Action<string> callBack, Action onPopupWindow, Action onCloseWindow, bool justPopupSale = false)
    {
        // Returns whether a window was handled. With justPopupSale set, only Sale, HolidaySale and
        // HomeLiBao are handled; every other type returns false without opening anything. Each
        // callback receives a tag, for example "Sale_" plus the cost.
        bool haveHandle = true;
        switch (UnlockConfig.UnlockType)
        {
            case ItemUnlockType.CheckIn:
                if (!justPopupSale)
                {
                    onPopupWindow?.Invoke();
                    ShowSignInWindows(() => { callBack?.Invoke("CheckIn"); }, onCloseWindow);
                }
                else
                {
                    haveHandle = false;
                }
                break;
            case ItemUnlockType.FirstPay:
                if (!justPopupSale)
                {
                    onPopupWindow?.Invoke();
                    ShowFirstPayGiftWindow(UnlockConfig.UIUnlockCost, () => { callBack?.Invoke("XinZBManager"); }, onCloseWindow);
                }
                else
                {
                    haveHandle = false;
                }
                break;
            case ItemUnlockType.Sale:
                // NumberStyles.None rejects signs and spaces. For example, "12" opens weapon
                // banner 12 and reports "Sale_12", while "-3" or " 12" fall through to the cloth
                // banner with the raw string.
                if (int.TryParse(UnlockConfig.UIUnlockCost, NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out int Id))
                {
                    onPopupWindow?.Invoke();
                    ShowWeaponSaleBannerFromID(Id, () => { callBack?.Invoke("Sale_" + UnlockConfig.UIUnlockCost); }, onCloseWindow);
                }
                else
                {
                    onPopupWindow?.Invoke();
                    ShowClothSaleBanner(UnlockConfig.UIUnlockCost, () => { callBack?.Invoke("Sale_" + UnlockConfig.UIUnlockCost); }, onCloseWindow);
                }
                break;
            case ItemUnlockType.HolidaySale:
                PopuHolidaySaleWindow(UnlockConfig.UIUnlockCost, onPopupWindow, () => { callBack?.Invoke("HolidaySale_" + UnlockConfig.UIUnlockCost); }, onCloseWindow);
                break;
            case ItemUnlockType.HolidayLeiChong:
                if (!justPopupSale)
                {
                    onPopupWindow?.Invoke();
                    PopuHolidayLeiChongWindow(UnlockConfig.UIUnlockCost, () => { callBack?.Invoke("HolidaySale_" + UnlockConfig.UIUnlockCost); }, onCloseWindow);
                }
                else
                {
                    haveHandle = false;
                }
                break;
            case ItemUnlockType.HomeLiBao:
                // If the id does not parse, no window opens and onPopupWindow is not called.
                if (int.TryParse(UnlockConfig.UIUnlockCost, NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out int LiBaoId))
                {
                    onPopupWindow?.Invoke();
                    PopupHomeLimitSaleWindow(LiBaoId, () => { callBack?.Invoke("HomeLiBao_" + UnlockConfig.UIUnlockCost); }, onCloseWindow);
                }
                break;
            case ItemUnlockType.FinishEasyMode:
                if (!justPopupSale)
                {
                    onPopupWindow?.Invoke();
                    ShowEasyTravelGiftWindow(() => { callBack?.Invoke("FinishEasyMode"); }, onCloseWindow);
                }
                else
                {
                    haveHandle = false;
                }
                break;
            case ItemUnlockType.DailyCoffe:
                if (!justPopupSale)
                {
                    onPopupWindow?.Invoke();
                    // int.Parse throws if Desc is not a plain integer.
                    ShowDailyCoffee(int.Parse(UnlockConfig.Desc), () => { callBack?.Invoke("DailyCoffe"); }, onCloseWindow);
                }
                else
                {
                    haveHandle = false;
                }
                break;
            case ItemUnlockType.DouYinDesktop:
                if (!justPopupSale)
                {
                    onPopupWindow?.Invoke();
                    ShowDouYinFuLiWindow(() => { callBack?.Invoke("DouYinDesktop"); }, onCloseWindow);
                }
                else
                {
                    haveHandle = false;
                }
                break;
            default:
                haveHandle = false;
                break;
        }
        return haveHandle;
    }

    #region Role界面

    /// <summary>
    /// Gets the role data captured in Awake; it loads on Awake or through Preload, as the other
    /// pages do.
    /// </summary>
    private async Task LoadLuFeiPage()
    {
        if (!LuFeiPage)
        {
            var prefabPath = "UI/LuFei/App/@@LuFeiUInEW";
            LuFeiPage = await this.transform.AddChildEx<LuFeiPageUIViewModel>(prefabPath);
            LuFeiPage.SetXinZBManager(this);
            LuFeiPage.SetRoleInfo(mRoleDetailData, characterData);
            LuFeiPage.HideView();
        }
    }

    private async Task LoadZiTaiWindow()
    {
        if (!ZiTaiWindow)
        {
            ZiTaiWindow = await this.transform.AddChildEx<ZiTaiWindowManager>("UI/LuFei/PoseChangeWin");
            ZiTaiWindow.InitZiTaiWindow(this);
        }
    }

    /// <summary>
    /// Same score logic as the other pages, using the role multiplier and baseline and passing 0 as
    /// "where". The role model and bar button move into this page first.
    /// </summary>
    private void ShowLuFeiPage(Action onPageShow)
    {
        this.SetRoleModelToRolePage();
        LuFeiPage.RefreshSkinList(mRoleDetailData.characterId);

        var tempAllMultiple = Mathf.RoundToInt((AllZuoLuoFSJC + AllTaoZhuangFSJC + AllLuFeiFSJC) * 100f);
        var diffInt = Mathf.RoundToInt((AllLuFeiFSJC - gameStatisticsService.GetLastEntryRolePageMultiplier()) * 100f);
        if (diffInt < 0)
        {
            diffInt = 0;
            gameStatisticsService.SaveLastEntryRolePageMultiplier(AllLuFeiFSJC);
        }
        LuFeiPage.SetTotalEquipmentMultiple(tempAllMultiple - diffInt);
        LuFeiPage.RefreshHaveRedPoint();

        LuFeiPage.ShowView(true);

        if (diffInt != 0)
        {
            gameStatisticsService.SaveLastEntryRolePageMultiplier(AllLuFeiFSJC);

            StartUpScoreMultiplier(diffInt, () =>
            {
                this.SetMyButtonFreeze();
                JinxCommonPopup.jinxCommonPopupInstance.StartFly(() =>
                {
                    LuFeiPage.UpScoreMultiplierByAnima(diffInt, () =>
                    {
                        this.SetMyButtonNotFreeze();
                        onPageShow?.Invoke();
                    });
                });
            }, 0);
        }
    }

    /// <summary>
    /// Stores the role and looks up its character data. For example, a characterId of "c12" gives
    /// chanaracterId 12; int.Parse throws if the remainder is not numeric.
    /// </summary>
    private void RefreshRoleInfo(RoleDetailData roleDetailData)
    {
        this.mRoleDetailData = roleDetailData;
        this.characterData = this.characterService.GetCharacterData(roleDetailData.characterId);
        chanaracterId = int.Parse(characterData.characterId.Substring(1));
    }

    /// <summary>
    /// A destroy also removes the pose window, so both need to be loaded at that point.
    /// </summary>
    private void HideLuFeiPage(bool needDestroy = false)
    {
        if (!LuFeiPage)
            return;

        LuFeiPage.OnReturnToHome();
        LuFeiPage.HideView();

        if (needDestroy)
        {
            Destroy(LuFeiPage.gameObject);
            Destroy(ZiTaiWindow.gameObject);
        }
    }

    /// <summary>
    /// 展示自拍界面
    /// </summary>
    public void ShowZiPaiPage()
    {
        // The selfie page is requested, then this object is moved off screen; the close callback
        // restores the back button and the position.
        JinXHomeUiController.ShareInstance.ShowZiPaiPage(() =>
        {
            SetAndroidBackBthReturnHome();
            MoveBackManager();
        });
        MoveOutManager();
    }

    /// <summary>
    /// 展示角色姿态界面
    /// </summary>
    /// <param name="onCloseWindow">关闭窗口后的回调</param>
    public void ShowZiTaiWindow(Action onCloseWindow)
    {
        // The role model is hidden while the pose window is open and shown again before
        // onCloseWindow runs.
        roleModelManager.HideRoleModel();
        ZiTaiWindow.ShowZiTaiWindow(() =>
        {
            roleModelManager.ShowRoleModel();
            SetAndroidBackBthReturnHome();
            onCloseWindow?.Invoke();
        });
    }
    #endregion

    #region 换色界面相关
    /// <summary>
    /// Tints the listed color properties on every active mesh and skinned renderer under the
    /// object. The color is white when forced, when no weapon is given, or when the weapon is
    /// owned, and dark grey (0x5A) otherwise. A null object or an empty colorNames list changes
    /// nothing. Renderer.material gives a per-renderer material instance, so shared materials stay
    /// untouched.
    /// </summary>
    public static void RefreshZuoLuoModelColor(ZuoLuoData currentZuoLuo, GameObject ZuoLuoNew, bool bforce = false, params string[] colorNames)//bforce 强制刷新
    {
        if (ZuoLuoNew == null)
            return;

        if (colorNames.Length == 0)
        {
            Debug.Log("没有设定需要控制的颜色");
            return;
        }

        var skinMats = ZuoLuoNew.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        var meshMats = ZuoLuoNew.transform.GetComponentsInChildren<MeshRenderer>();
        Color32 target = Color.white;
        if (!bforce && currentZuoLuo != null && !currentZuoLuo.IsOwnForSort)
        {
            target = new Color32(0x5A, 0x5A, 0x5A, 0xFF);
        }
        foreach (var skinMat in skinMats)
        {
            var skinSingleMat = skinMat.material;
            for (int index = 0; index < colorNames.Length; index++)
            {
                skinSingleMat.SetColorEx(colorNames[index], target);
            }
        }
        foreach (var meshMat in meshMats)
        {
            var meshSingleMat = meshMat.material;
            for (int index = 0; index < colorNames.Length; index++)
            {
                meshSingleMat.SetColorEx(colorNames[index], target);
            }
        }
    }
    #endregion

    #region 道光页面
    public void ShowDaoGuangWindow(Action onCloseWindow)
    {
        this.ZuoLuoPage.ShowZuoLuoModel(false);//隐藏道具，防止穿模
        DaoGuangWindow.ShowDaoGuangWindow(() =>
        {
            onCloseWindow?.Invoke();
            this.ZuoLuoPage.ShowZuoLuoModel(true);
            SetAndroidBackBthReturnHome();
        });
    }

    /// <summary>
    /// 获取道光的预制
    /// </summary>
    public static void GetDaoGuangPerfeb(ZuoLuoData zuoluo, Action<GameObject> CallBack)
    {
        // Convenience overload that reads the weapon's blade-light config.
        GetDaoGuangPerfeb(zuoluo.DaoGuangConfig, CallBack);
    }

    /// <summary>
    /// async void bridge: awaits the pooled object, then hands it to the callback.
    /// </summary>
    public static async void GetDaoGuangPerfeb(ZuoLuoDaoGuangConfig config, Action<GameObject> CallBack)
    {
        GameObject temp = await GetDaoGuangPerfeb(config);
        CallBack?.Invoke(temp);
    }

    /// <summary>
    /// Builds the pool path from the prefab name. For example, prefab "X" gives
    /// "particles/DaoGuangPaPa/X/Daoguang_X". For the default id, "-" plus the service's default
    /// color is appended.
    /// </summary>
    public static async Task<GameObject> GetDaoGuangPerfeb(ZuoLuoDaoGuangConfig config)
    {
        var DaoGuangPrefab = config.DaoGuangPrefab;
        string color = "";
        if (config.DaoGuangId == "DaoGuang_Default_C")
        {
            color = $"-{JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultBaiDaoGuang()}";
        }
        return await ObjectPool.DefaultObjectPool.GetObjectFromPool($"particles/DaoGuangPaPa/{DaoGuangPrefab}/Daoguang_{DaoGuangPrefab}{color}");
    }

    #endregion
    /// <summary>
    /// 显示新手教程-购买武器剪头
    /// </summary>
    public void ShowClosePageButtonGuide(bool show)
    {
        ClosePageButtonGuide.SetActiveEx(show);
    }

    #region 积分上涨
    /// <summary>
    /// Stops any earlier score coroutine, so only one panel sequence runs at a time. The "where"
    /// value is forwarded unchanged.
    /// </summary>
    private void StartUpScoreMultiplier(int _upScoreMultiplier, Action ScoreComfirmButtonClicle, int where)
    {
        if (UpScoreMultiplier != null)
        {
            StopCoroutine(UpScoreMultiplier);
        }
        UpScoreMultiplier = StartCoroutine(DelayStartUpScoreMultiplier(_upScoreMultiplier, ScoreComfirmButtonClicle, where));
    }

    /// <summary>
    /// Buttons are frozen for 0.2 s of scaled time while the panel opens. The confirm callback
    /// freezes them again for the fly and count-up animation.
    /// </summary>
    private IEnumerator DelayStartUpScoreMultiplier(int _upScoreMultiplier, Action ScoreComfirmButtonClicle, int where)//延迟调用开始飞积分    
    {
        SetMyButtonFreeze();
        JinxCommonPopup.jinxCommonPopupInstance.ShowScoreMultiplierPanel(_upScoreMultiplier, ScoreComfirmButtonClicle, where);//装备界面开始增加积分的效果
        yield return new WaitForSeconds(0.2f);
        SetMyButtonNotFreeze();
    }

    private void SetMyButtonNotFreeze()
    {
        // MyButton.isFreeze is accessed through the type, so it is one flag shared by every
        // MyButton.
        MyButton.isFreeze = false;
    }

    private void SetMyButtonFreeze()
    {
        MyButton.isFreeze = true;
    }
    #endregion

    /// <summary>
    /// OnStartGuide runs before the guide starts; onFinish is handed to GuideStepInvoker and is how
    /// the chained guides continue.
    /// </summary>
    private void ShowBlaBlaBlaGuideWindow(ElmeTiaXiaoBaiModule guideModule, int step,
        Action OnStartGuide = null, Action onFinish = null)
    {
        OnStartGuide?.Invoke();
        GuideStepInvoker.StartGuide(guideModule, step, onFinish: onFinish);
    }

    ///看广告获取
    public void WatchAdGetItem(Action<bool> CGHQ, Action OnStartPlayAd)
    {
        // The first callback starts the ad wait, replacing any pending wait. The second callback
        // reports true at once. A finished ad reports false from WatchAd.
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
        {
            if (mWatchAdCoroutine != null)
            {
                StopCoroutine(mWatchAdCoroutine);
            }
            mWatchAdCoroutine = StartCoroutine(WatchAd(CGHQ, OnStartPlayAd));
        }, () =>
        {
            CGHQ?.Invoke(true);
        });
    }

    /// <summary>
    /// Shows the spinner for SDKADTotalManager.ADwaitTime scaled seconds, then requests the ad for
    /// the GetWeapon position with OnStartPlayAd as its start hook.
    /// </summary>
    private IEnumerator WatchAd(Action<bool> CGHQ, Action OnStartPlayAd)
    {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

        SDKADTotalManager.sharedInstance.ShowAd(() =>
        {
            CGHQ?.Invoke(false);
        }, null, ADWeiZhi.GetWeapon, 0, OnStartPlayAd);
    }

    public void SetRoleModelToEquipmentPage()
    {
        // Hands the shared role model to the equipment page through the page's own setter;
        // equipmentPage must be loaded.
        this.roleModelManager.SetRoleModelToEquipmentPage(equipmentPage.SetRoleModelToEquipmentPage);
    }

    private void SetRoleModelToRolePage()
    {
        // The callback delivers both the model and its bar controller, and the role page takes
        // both.
        this.roleModelManager.SetModelToLuFeiPagePage((jinxModel, braController) =>
        {
            LuFeiPage.SetRoleModelToRolePage(jinxModel);
            LuFeiPage.SetBarButtonToRolePage(braController);
        });
    }

    public void ShowTotalMutiPleDetailPage()
    {
        // While the detail page is open, the back button closes it; on close, the back button is
        // bound to ZBToHome again.
        AlneNorADManager.SetonClickAndBackBth(JinxCommonPopup.jinxCommonPopupInstance.CloseTotalMutiPleDetailPage);
        JinxCommonPopup.jinxCommonPopupInstance.ShowTotalMutiPleDetailPage(this.SetAndroidBackBthReturnHome);
    }
}
