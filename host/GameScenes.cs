using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// Unity's stand-in for the game's scenes, which are not in this tree: when a scene loads, the host puts in the objects
// that the game's code finds there (by type, name or singleton) with the references the code reads, as Unity would load
// them from the scene; what else those scripts reference is a blank placeholder (ContentPlaceholders). The host example
// and the tests use this one set-up: after GameScenes.Install() each scene the game loads gets its content. To add a
// scene's object, add it to that scene's method below.
public static class GameScenes
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    static int installs;

    // From now on each scene the game loads gets its content, until the returned handle is disposed (the host keeps it
    // for its whole run; a test disposes it at its end, as the frame loop's Reset does not undo it).
    public static IDisposable Install()
    {
        if (installs++ == 0) SceneManager.activeSceneChanged += OnSceneChanged;
        return new Installed();
    }

    static void OnSceneChanged(Scene from, Scene to) => SetUp(to.name);

    sealed class Installed : IDisposable
    {
        bool disposed;
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            if (--installs == 0) SceneManager.activeSceneChanged -= OnSceneChanged;
        }
    }

    // Puts in the content of the scene of that name; a scene with none added here stays empty.
    public static void SetUp(string scene)
    {
        switch (scene)
        {
            case "SC_Load": SC_Load(); break;
            case "SC_Home": SC_Home(); break;
            case "SC_Game": SC_Game(); break;
        }
    }

    // The loading scene: its entry script and the loading page (the two first-run windows and the sign-in spinner that
    // the start chain opens).
    static void SC_Load()
    {
        var entry = Inactive("DownAssetManager");
        Set(entry.AddComponent<DownAssetManager>(), "preGameDownAsset", entry.AddComponent<PreGameDownAsset>());
        var page = Inactive("LoadingTipsUIManager");
        var tips = page.AddComponent<LoadingTipsUIManager>();
        Set(tips, "yinSiWindow", Inactive("YinSiWindow", page).AddComponent<JinxYinSiWindow>());
        Set(tips, "permissionWindow", Inactive("PermissionWindow", page).AddComponent<PermissionWindow>());
        Set(tips, "googleLoading", Inactive("GoogleLoading", page));
        Wake(page, entry);
    }

    // The home scene: the home page, the common popup, and the scene's managers that the code finds (by singleton) or
    // that alone listen for what the home page's handlers post: the reward and chest pages (chestPlayingUIManager), the
    // home's sign-in popups (ShouYeTanChuang), the weekly ranking (JINX_RANKING_UI_SHOW), the new-gear pages
    // (ShowNewZBToWeapon, ShowNewZBToRole), the market (JINX_MARKET_*), the points top-up reward keeper
    // (DianQuanXianShiLeiChongLingQuManager.InstanceManager), the scene-switch cover (JINX_SWITCH_SCENE_LOADING_*) and the
    // pushed gift pack's button (HomeSpecialSaleList).
    static void SC_Home()
    {
        GameObject popup = CommonPopup();
        var home = Inactive("JinXHomeUiController");
        var page = home.AddComponent<JinXHomeUiController>();
        Child("RedPoint", Child("Button", Set(page, "GobjRole", Child("GobjRole", home))));   // the role button and its red point
        // Job 42: the pushed gift pack's button in the home's right-hand sale list: one view a pack (the table's
        // HomeBtnIndex), each with its countdown label
        GameObject right = Child("RightBtn", home);
        var sales = Set(Set(page, "m_jinxHomeUiRightBtn", right.AddComponent<JinxHomeUiRightBtn>()), "SpecialSaleList",
            Child("SpecialSaleList", right).AddComponent<HomeSpecialSaleList>());
        var packs = Set(sales, "LimitLiBaoBtn", Child("LimitLiBaoBtn", sales.gameObject).AddComponent<LiBaoHomeBthViewModel>());
        Set(packs, "BtnViews", new System.Collections.Generic.List<LiBaoHomeBthView> { PackButton(packs, 0), PackButton(packs, 1) });
        // The home's two holiday sale buttons (job 67) each name a sale of the holiday sale table, which they look up once the
        // home guide is past (10202): KaMen's its namesake, the pirate one (HaiDao) the table's first (neutral)
        var holiday = Set(page, "gobjNewCuXiao", Child("HolidayCuXiao", home).AddComponent<HomeHolidayCuXiaoList>());
        foreach (var (button, sale) in new[] { ("holidaySaleHomeBtn_KaMen", "KaMen"), ("holidaySaleHomeBtn_HaiDao", "MeiMo") })
            Set(Set(holiday, button, Child(button, holiday.gameObject).AddComponent<HolidaySaleHomeBtn>()), "saleId", sale);
        GameObject huoWenEntry = Scene<HomePageHuoDongButton>();   // job 64: the HuoWen event's battle entry on the mode panel
        ContentPlaceholders.FillAll(home);   // jobs 57, 58: each event entry's countdown is off until the entry starts it
        foreach (HolidayRuKouBtn entry in home.GetComponentsInChildren<HolidayRuKouBtn>(true))
            entry.HideDaoJiShi();
        // jobs 35 and 71: the announcement window (GongGaoWindow.ShowGongGao; its banners are scene content, none here), the
        // share window's loader (ShareWindowManagerController) and the UI root whose camera frames a photo (JinxRootController)
        var root = Inactive("UIRoot");
        Child("Camera", root).AddComponent<Camera>();
        root.AddComponent<JinxRootController>();
        GameObject settings = Scene<SettingUIManager>();   // jobs 7, 12-14: the home's settings button opens its window under it
        GameObject screenshots = Scene<ScreenshotTool>();   // job 15: the device's screenshot listener reports to it
        GameObject antiAddiction = Scene<FangChenMiManager>();   // job 74: its windows open under it
        Wake(popup, Scene<chestPlayingUIManager>(), Scene<ShouYeTanChuang>(), Scene<JinXHomePageRankUIManager>(),
            Scene<XinZBManager>(), Scene<JinxMarketUiController>(),
            Scene<DianQuanXianShiLeiChongLingQuManager>(), Scene<SwitchSceneLoadingCover>(), huoWenEntry, root,
            Scene<GongGaoWindow>(), Scene<ShareWindowManagerController>(), settings, screenshots, antiAddiction, home);
    }

    // A pushed gift pack's view on the home button, its countdown on its own label.
    static LiBaoHomeBthView PackButton(LiBaoHomeBthViewModel packs, int index)
    {
        var view = Child("Btn" + index, packs.gameObject).AddComponent<LiBaoHomeBthView>();
        var countdown = Child("DaoJiShi", view.gameObject);
        Set(Set(view, "DaoJiShi", countdown.AddComponent<DaoJishiTool>()), "LabLeftTime", countdown.AddComponent<UILabel>());
        return view;
    }

    // A root object of the scene holding the script.
    static GameObject Scene<T>() where T : Component
    {
        var go = Inactive(typeof(T).Name);
        go.AddComponent<T>();
        return go;
    }

    // The scene's common popup (JinxCommonPopup.jinxCommonPopupInstance): the simple-tip box, whose first child holds
    // its label, and the parent of the windows it loads.
    static GameObject CommonPopup()
    {
        var go = Inactive("JinxCommonPopup");
        var popup = go.AddComponent<JinxCommonPopup>();
        GameObject simple = Set(popup, "simplePopupContiner", Child("simplePopupContiner", go));
        Child("label", simple).AddComponent<UILabel>();
        simple.SetActive(false);
        Set(popup, "UIPopParent", Child("UIPopParent", go).transform);
        return go;
    }

    // The game scene: GameStarter's run needs none yet.
    static void SC_Game()
    {
    }

    // The scene's objects, once their content is in: what they reference and the scene did not set is a blank
    // placeholder; then they wake, in order.
    public static void Wake(params GameObject[] objects)
    {
        foreach (GameObject go in objects) ContentPlaceholders.FillAll(go);
        foreach (GameObject go in objects) go.SetActive(true);
    }

    // An object of the scene, inactive until its content is in (Unity wakes a scene's objects once it is loaded).
    public static GameObject Inactive(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(false);
        return go;
    }

    public static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // A serialized reference as the scene sets it.
    public static T Set<T>(object target, string field, T value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo info = t.GetField(field, Members | BindingFlags.DeclaredOnly);
            if (info != null) { info.SetValue(target, value); return value; }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
