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
    // (ShowNewZBToWeapon, ShowNewZBToRole), the market (JINX_MARKET_*), the event list and its ranking
    // (HOME_TO_EVENT_LIST_PAGE, RETURN_TO_SHOW_EVENT_RANK_PAGE), the points top-up reward keeper
    // (DianQuanXianShiLeiChongLingQuManager.InstanceManager) and the scene-switch cover (JINX_SWITCH_SCENE_LOADING_*).
    static void SC_Home()
    {
        GameObject popup = CommonPopup();
        var home = Inactive("JinXHomeUiController");
        var page = home.AddComponent<JinXHomeUiController>();
        Child("RedPoint", Child("Button", Set(page, "GobjRole", Child("GobjRole", home))));   // the role button and its red point
        GameObject events = Page<JinxEventListPageController>();
        foreach (string day in new[] { "ToDayButton", "YestDayButton" })   // the day tabs: buttons the page turns off
        {
            GameObject tab = Set(events.GetComponent<JinxEventListPageController>(), day, Child(day, events));
            tab.AddComponent<BoxCollider>();
            tab.AddComponent<MyButton>();
        }
        foreach (string slider in new[] { "Line", "Tumb" })   // the list's scroll bar, coloured by the page
            Set(events.GetComponent<JinxEventListPageController>(), slider, Child(slider, events)).AddComponent<UISprite>();
        GameObject huoWenEntry = Scene<HomePageHuoDongButton>();   // job 64: the HuoWen event's battle entry on the mode panel
        Wake(popup, Scene<chestPlayingUIManager>(), Scene<ShouYeTanChuang>(), Scene<JinXHomePageRankUIManager>(),
            Scene<XinZBManager>(), Scene<JinxMarketUiController>(), events, Page<JinxEventRankPageController>(),
            Scene<DianQuanXianShiLeiChongLingQuManager>(), Scene<SwitchSceneLoadingCover>(), huoWenEntry, home);
    }

    // A root object of the scene holding the script.
    static GameObject Scene<T>() where T : Component
    {
        var go = Inactive(typeof(T).Name);
        go.AddComponent<T>();
        return go;
    }

    // A page whose script takes its first child for the page's container.
    static GameObject Page<T>() where T : Component
    {
        var go = Inactive(typeof(T).Name);
        Child("container", go);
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
