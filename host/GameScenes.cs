using System;
using System.Collections.Generic;
using System.Linq;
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
    // (DianQuanXianShiLeiChongLingQuManager.InstanceManager), the scene-switch cover (JINX_SWITCH_SCENE_LOADING_*), the
    // pushed gift pack's button (HomeSpecialSaleList) and the play button with the count-down it calls (UIStartGameCountDown).
    static void SC_Home()
    {
        GameObject popup = CommonPopup();
        var home = Inactive("JinXHomeUiController");
        var page = home.AddComponent<JinXHomeUiController>();
        Child("RedPoint", Child("Button", Set(page, "GobjRole", Child("GobjRole", home))));   // the role button and its red point
        // The pushed gift pack's button in the home's right-hand sale list: one view a pack (the table's
        // HomeBtnIndex), each with its countdown label
        GameObject right = Child("RightBtn", home);
        var sales = Set(Set(page, "m_jinxHomeUiRightBtn", right.AddComponent<JinxHomeUiRightBtn>()), "SpecialSaleList",
            Child("SpecialSaleList", right).AddComponent<HomeSpecialSaleList>());
        var packs = Set(sales, "LimitLiBaoBtn", Child("LimitLiBaoBtn", sales.gameObject).AddComponent<LiBaoHomeBthViewModel>());
        Set(packs, "BtnViews", new System.Collections.Generic.List<LiBaoHomeBthView> { PackButton(packs, 0), PackButton(packs, 1) });
        // The home's two holiday sale buttons each name a sale of the holiday sale table, which they look up once the
        // home guide is past (10202): KaMen's its namesake, the pirate one (HaiDao) the table's first (neutral)
        var holiday = Set(page, "gobjNewCuXiao", Child("HolidayCuXiao", home).AddComponent<HomeHolidayCuXiaoList>());
        foreach (var (button, sale) in new[] { ("holidaySaleHomeBtn_KaMen", "KaMen"), ("holidaySaleHomeBtn_HaiDao", "MeiMo") })
            Set(Set(holiday, button, Child(button, holiday.gameObject).AddComponent<HolidaySaleHomeBtn>()), "saleId", sale);
        // The player's name (its view's one label); the guide's tap-to-play hint, whose first child it hides
        var nickName = Child("NickName", home);
        nickName.AddComponent<NickNameItemUIView>();
        Set(nickName.GetComponent<NickNameItemUIView>(), "LabNickName", new List<UILabel> { Child("LabNickName", nickName).AddComponent<UILabel>() });
        Set(page, "NickNameVM", nickName.AddComponent<NickNameItemUIViewModel>());
        Child("Tip", Set(page, "GobjGuide_TapToPlay", Child("GobjGuide_TapToPlay", home)));
        GameObject play = Scene<UIStartGameCountDown>();   // the play button (HomeUIJump), which starts the run
        Child("HomeUIJump", play).AddComponent<HomeUIJump>();
        ContentPlaceholders.FillAll(home);   // and the play list's travel modes (TravelModeListControl's buttons)
        TravelModeListControl modes = home.GetComponentInChildren<TravelModeListControl>(true);
        Set(modes, "buttons", new List<HomeChooseTravelModeBtn> { Child("EasyTravel", modes.gameObject).AddComponent<EasyTravelModeButton>(),
            Child("NormalTravel", modes.gameObject).AddComponent<NormalTravelModeButton>(), Child("HardTravel", modes.gameObject).AddComponent<HardTravelModeButton>() });
        GameObject huoWenEntry = Scene<HomePageHuoDongButton>();   // the HuoWen event's battle entry on the mode panel
        Set(huoWenEntry.GetComponent<HomePageHuoDongButton>(), "GobjGo", Child("GobjGo", huoWenEntry)).AddComponent<UILabel>();   // its label ("END!" once the battle ends)
        // Each event entry's countdown is off until the entry starts it
        foreach (HolidayRuKouBtn entry in home.GetComponentsInChildren<HolidayRuKouBtn>(true))
            entry.HideDaoJiShi();
        // The announcement window (GongGaoWindow.ShowGongGao) with its banners (scene content: two, each
        // shown until its date, the first of them ended), the share window's loader (ShareWindowManagerController) and the UI
        // root whose camera frames a photo (JinxRootController)
        GameObject announcements = Scene<GongGaoWindow>();
        GameObject window = Set(announcements.GetComponent<GongGaoWindow>(), "gobjWindow", Child("gobjWindow", announcements));
        var banners = new List<GongGaoConfig>();
        foreach (var (id, year) in new[] { ("GongGao2", 2020), ("GongGao1", 2099) })
        {
            var banner = Child(id, window).AddComponent<GongGaoConfig>();
            Set(banner, "m_Id", id);
            Set(banner, "m_Year", year);
            banners.Add(banner);
        }
        Set(announcements.GetComponent<GongGaoWindow>(), "banners", banners);
        var root = Inactive("UIRoot");
        Child("Camera", root).AddComponent<Camera>();
        root.AddComponent<JinxRootController>();
        GameObject settings = Scene<SettingUIManager>();   // the home's settings button opens its window under it
        GameObject screenshots = Scene<ScreenshotTool>();   // the device's screenshot listener reports to it
        GameObject antiAddiction = Scene<FangChenMiManager>();   // its windows open under it
        Wake(popup, play, Scene<chestPlayingUIManager>(), Scene<ShouYeTanChuang>(), Scene<JinXHomePageRankUIManager>(),
            Scene<XinZBManager>(), Scene<JinxMarketUiController>(),
            Scene<DianQuanXianShiLeiChongLingQuManager>(), Scene<SwitchSceneLoadingCover>(), huoWenEntry, root,
            announcements, Scene<ShareWindowManagerController>(), settings, screenshots, antiAddiction, home);
        // the home's rig "Momo": the home's player (UiPlayer), its avatar's mount (its fourth child's first) holding the
        // default character's model, which the role dressers dress, and where the player's model shows; its shadow, which
        // the preloader wakes (HomePreLoader, which pools the home's prefabs and posts the arrival, INGAME_GAME_INIT_COMPLETE)
        var momo = Inactive("Momo");
        GameObject player = Child("Player", momo);
        Child("Shadow", momo).SetActive(false);
        foreach (string part in new[] { "1", "2", "Shadow" }) Child(part, player);
        GameObject avatar = Child("3-avatar", player);
        GameObject mount = Child("avatarMount", avatar);
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/PrimitiveObjects/InGameCharacters/CharacterMod/CharacterFramework0"),
            mount.transform).name = "CharacterFramework0";
        var uiPlayer = player.AddComponent<UiPlayer>();
        Set(uiPlayer, "gobjModelParent", avatar);
        Set(uiPlayer, "gobjPlayer", mount);
        Set(uiPlayer, "gobjJoker", Child("Joker", avatar));
        Set(uiPlayer, "gobjShadow", player.transform.GetChild(2).gameObject);
        // the player's entrance on arrival (PlayerJinChangAnimation), whose clip tells its end
        var entrance = Set(player.AddComponent<PlayerJinChangAnimation>(), "jinChangAnimation", player.AddComponent<Animation>());
        AnimationClip clip = entrance.GetClip("QUASAVIKJuese");
        clip.AddEvent(new AnimationEvent { time = clip.length, functionName = "OnFinishJueSeJinChang" });
        Wake(momo, Scene<HomePreLoader>());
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
        // the events' reward page, shown as its container: its tips (a landmark's text and number, a ranking's) and list
        var rewards = Set(popup, "jinxEventRewardPageController", Child("jinxEventRewardPageController", go).AddComponent<JinxEventRewardPageController>());
        rewards.container = Child("container", rewards.gameObject);
        GameObject tips = Child("trafRewardTips", rewards.container);
        foreach (string tip in new[] { "task", "rank" })
        {
            GameObject line = Child(tip, tips);
            Child("desc", line).AddComponent<UILabel>();
            GameObject number = Child("number", line);
            Child("index", tip == "task" ? Child("badge", number) : number).AddComponent<UILabel>();   // (the rank's without a badge)
        }
        rewards.trafRewardTips = tips.transform;
        rewards.trafRewardList = Child("trafRewardList", rewards.container).AddComponent<UIGrid>().transform;
        rewards.container.SetActive(false);
        return go;
    }

    // The game scene: the scene's common popup (in game), the camera rig, the battle HUD (GameBattleManager and its
    // widgets, which the runner sets up as it wakes), the runner's rig "Momo" (the camera target, the runner, its shadow
    // and effects, the scene's first road and the lane road, the road followers that carry the rig along the road and
    // create the roads ahead), the roads' paths (CreatPathData), the level's obstacles (roadblockSelector), the monsters'
    // root, the scene's colours (MgrSceneColor) and the preloader that pools the run's prefabs and places the runner
    // (GamePreloader), then starts the run (InitGameData).
    static void SC_Game()
    {
        GameObject popup = CommonPopup();
        Set(popup.GetComponent<JinxCommonPopup>(), "isInGame", true);

        var cameraRig = Inactive("parCamera");   // the camera's holder: FollowCamera moves it, the start plays its clip
        cameraRig.AddComponent<Animation>();
        GameObject camera = Child("Main Camera", cameraRig);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Animation>();   // the fever's camera moves
        Child("CameraEffects", camera);

        var hud = Inactive("GameBattleManager");
        var battle = hud.AddComponent<GameBattleManager>();
        GameObject tools = Inactive("dialogActivePage", hud);   // the pre-game tool page, shown as the run starts
        Set(battle, "dialogActivePage", tools.AddComponent<VwDialogs4ToolActivePage>());
        GameObject list = Set(tools.GetComponent<VwDialogs4ToolActivePage>(), "PreGameToolListParent", Child("PreGameToolListParent",
            Child("Grid", tools)).transform).gameObject;   // its tools, named by their icons: score, life, perfect and attack boosts, the dark mode's shield
        foreach (string icon in new[] { "Player_Icon_scoreup_Big", "Player_Icon_Healthup_Big", "Player_Icon_Perfectup_Big", "Player_Icon_ARMS_Big", "Darkhudun" })
        {
            GameObject cell = Inactive(icon, list);   // each shown as the page lists it
            cell.AddComponent<BoxCollider>();
            GameObject sprite = Child("icon", cell);
            sprite.AddComponent<UISprite>().spriteName = icon;
            sprite.AddComponent<TweenRotation>();
            sprite.AddComponent<TweenScale>();
            Child("xuanzhong", cell);
            Child("label", Child("ADICON", cell)).AddComponent<UILabel>();   // the count, or
            Child("Gems_lable", Child("items", cell)).AddComponent<UILabel>();   // the price in diamonds
            cell.AddComponent<VwCells4PreUseBuff>();
        }
        ContentPlaceholders.FillAll(hud);
        foreach (BrireRel.AnimationEventControl clip in hud.GetComponentsInChildren<BrireRel.AnimationEventControl>(true))   // its animations (blank art)
            Set(clip, "NeedSetAnimaitonClip", clip.gameObject.AddComponent<Animation>().clip);
        foreach (GameFeverEndAddFenShuView feverScore in hud.GetComponentsInChildren<GameFeverEndAddFenShuView>(true))   // the fever score's clip
            feverScore.gameObject.AddComponent<Animation>();
        foreach (GameTotalFenShuView score in hud.GetComponentsInChildren<GameTotalFenShuView>(true))   // the best-score tip's tween
            ((UILabel)typeof(GameTotalFenShuView).GetField("_labBestTips", Members).GetValue(score)).gameObject.AddComponent<TweenColor>();

        GameObject paths = Inactive("CreatPathData");
        var pathData = paths.AddComponent<PathData>();
        RoadPath(pathData, "road-vvv", "road-vvv");
        RoadPath(pathData, "road-Fever-Start", "road-vvv");
        RoadPath(pathData, "road-vvv-fever", "road-vvv");

        var momo = Inactive("Momo");
        momo.transform.position = new Vector3(0, 0, -10);   // before the road: the first road's bootstrap brings it to the start
        GameObject target = Child("cameraTarget", momo);
        GameObject runner = Child("Player", momo);
        runner.SetActive(false);   // the preloader wakes the rig's parts
        var body = Child("PlayerNoumenon", runner);   // the runner's body, which pick-ups and monsters touch
        body.AddComponent<BoxCollider>().isTrigger = true;
        body.AddComponent<Rigidbody>().isKinematic = true;
        foreach (string part in new[] { "1", "2", "3-avatar", "4-particle" }) Child(part, runner);
        GameObject model = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/PrimitiveObjects/InGameCharacters/CharacterMod/CharacterFramework0"),
            Child("avatarMount", runner.transform.GetChild(3).gameObject).transform);   // the runner's model, the role the model
        model.name = "CharacterFramework0";                                              // compounder dresses for the fever and
        Set(JinxModeCompounder.sharedModeCompounder(), "playingRole", model);             // hands back as the result page shows its own
        var movement = runner.AddComponent<BasicMovement>();
        Set(runner.AddComponent<FollowCamera>(), "targetObject", target);
        runner.AddComponent<CameraManager>();
        foreach (Type part in new[] { typeof(FeverModeManager), typeof(FeverStorageInput), typeof(FeverTimeScaleManager) })   // its fever
            runner.AddComponent(part);
        runner.AddComponent<Player>();
        foreach (string part in new[] { "Shadow", "Effects" }) Child(part, momo).SetActive(false);
        GameObject oldRoad = Child("OldRoad", momo);   // its parts wake once the runner is placed: the level's obstacles
        oldRoad.SetActive(false);
        Child("RealRoad", oldRoad).SetActive(false);   // (the real roads' part, which this build's roads do not use)
        GameObject obstacles = Child("roadblockSelector", oldRoad);
        obstacles.SetActive(false);
        obstacles.AddComponent<RoadBlockSelector>();
        Set(obstacles.AddComponent<ObstacleManager>(), "switchAtRoadStartOnly", true);
        Child("LaneRoad", momo).SetActive(false);
        Set(runner.GetComponent<Player>(), "roadFollower", Set(movement, "roadFollower", Follower("RoadFollowerTrigger", momo, typeof(RoadSelector))));
        // the fever's follower lays the fever's roads (road-vvv-fever); its obstacles, on only in the fever, are the fever
        // levels' (FeverPatternSelector), laid at the fever roads' height
        GameObject feverObstacles = Child("feverBlockSelector", Follower("FeverFollowerTrigger", momo, typeof(FeverRoadSelector)).gameObject);
        feverObstacles.AddComponent<FeverPatternSelector>();
        var feverObstacleManager = feverObstacles.AddComponent<ObstacleManager>();
        feverObstacleManager.switchAtRoadStartOnly = true;
        feverObstacleManager.fixedYPosition = 4000;

        // the run's first road, where the rig stands (its bootstrap, which the preloader enables, starts the road), and the
        // fever's first road, in the fever's world (4000 up and across), where a fever entry carries the rig
        GameObject firstRoad = Road("road-vvv", paths, Vector3.zero);
        firstRoad.AddComponent<FirstRoadBootstrap>().enabled = false;
        GameObject feverRoad = Road("road-Fever-Start", paths, new Vector3(4000, 4000, 0));
        GameObject feverBanner = Child("EnterFeverUi", hud);   // the HUD's fever entry banner, its three parts shown in turn
        for (int i = 0; i < 3; i++) Child("part" + i, feverBanner).SetActive(false);

        Wake(popup, cameraRig, hud, paths, Inactive("Root_Monster"), Scene<MgrSceneColor>(), Scene<GameBackGround>(), Scene<InitGameData>(), Scene<InputManager>(),
            ResultPages());
        Wake(GuideUI());   // the new player's guide run: its arrows and conversations (NewbieGuideUIManager)
        firstRoad.SetActive(true);
        feverRoad.SetActive(true);
        momo.SetActive(true);   // the rig's references are the scene's or the runner's own (no placeholders)
        Wake(Scene<GamePreloader>());
    }

    // The in-run guide's page (NewbieGuideUIManager), whose children it takes by index: the arrows (one a guide icon:
    // left, right, up, down, a plain description; each its animated hint and its description's labels), the
    // conversation box (its labels, continue and skip buttons), the little guide with its label and finger, the intro's
    // click button and the monster's blood tip.
    static GameObject GuideUI()
    {
        GameObject go = Inactive("NewbieGuideUIManager");
        GameObject arrows = Child("Jiantou", go);
        for (int icon = 0; icon <= (int)ICON_TYPE.SINGLE_PLAIN_TYPE; icon++)
        {
            GameObject arrow = Child("Icon" + icon, arrows);
            arrow.SetActive(false);
            Child("hint", Child("anim", arrow)).AddComponent<Animation>();
            GameObject desc = Child("desc", arrow);
            foreach (string label in new[] { "dlable", "nlable", "lable" }) Child(label, desc).AddComponent<UILabel>();
        }
        GameObject conversation = Child("conversation", Child("BigGuide", go));
        foreach (string part in new[] { "label", "desc" }) Child(part, conversation).AddComponent<UILabel>();
        foreach (string part in new[] { "click", "lock", "dontLock" }) Child(part, conversation);
        Child("icon", conversation).AddComponent<UISprite>();
        for (int i = 2; i < 6; i++) Child("part" + i, go);
        GameObject little = Child("content", Child("LittleGuide", go));
        Child("label", Child("labelParent", little)).AddComponent<UILabel>();
        Child("finger", little);
        foreach (string part in new[] { "part7", "ClickButton", "MonsterBlood" }) Child(part, go);
        go.AddComponent<NewbieGuideUIManager>();
        return go;
    }

    // The result pages' holder: the result page goes in as its only child; its click effect is a widget of its own.
    static GameObject ResultPages()
    {
        GameObject go = Scene<ResultNewPageManager>();
        Set(go.GetComponent<ResultNewPageManager>(), "ClickEffect", Inactive("ClickEffect"));
        return go;
    }

    // A road follower of the rig: it carries the rig along the road (RoadFollower), creates the roads ahead as its
    // trigger, a little ahead of it, meets the next road's start (RoadFollowerCreateRoadTrigger, RoadCreateManager and
    // the level's road list), and hands the new road on.
    static RoadFollower Follower(string name, GameObject momo, Type roadSelector)
    {
        GameObject go = Child(name, momo);
        go.SetActive(false);
        var trigger = go.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = new Vector3(0, 0, 2);
        trigger.size = new Vector3(1, 1, 4);
        go.AddComponent<Rigidbody>().isKinematic = true;
        foreach (Type part in new[] { roadSelector, typeof(PatternManager), typeof(RoadManager), typeof(RoadCreateManager),
            typeof(RoadFollowerCreateRoadTrigger) })
            go.AddComponent(part);
        return go.AddComponent<RoadFollower>();
    }

    // A road of the scene (a road piece as the road prefab holds it), laid as RoadConnector lays a first road.
    static GameObject Road(string name, GameObject inactiveParent, Vector3 at)
    {
        GameObject road = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/PrimitiveObjects/road-vvv"), inactiveParent.transform);
        road.name = name;
        road.SetActive(false);
        road.transform.SetParent(null, false);
        road.transform.position = at;
        road.transform.rotation = Quaternion.Euler(-90, 180, 0);
        return road;
    }

    // The path of a road as the editor's Path tool saved it in the scene's CreatPathData: each vertex's triangles, and
    // the road's right edge (its vertices on the lowest x, from start to end), which the runner follows.
    static void RoadPath(PathData data, string road, string prefab)
    {
        Mesh mesh = Resources.Load<GameObject>("Prefab/PrimitiveObjects/" + prefab).GetComponentInChildren<MeshFilter>().sharedMesh;
        Vector3[] vertices = mesh.vertices;
        int[] triangles = mesh.triangles;
        var byVertex = new Dictionary<int, List<Triangle>>();
        for (int i = 0; i < triangles.Length; i += 3)
        {
            var triangle = new Triangle { onePiont = triangles[i], secondePoint = triangles[i + 1], threePoint = triangles[i + 2] };
            for (int j = i; j < i + 3; j++)
            {
                if (!byVertex.TryGetValue(triangles[j], out var list)) byVertex[triangles[j]] = list = new List<Triangle>();
                list.Add(triangle);
            }
        }
        data.AddIndexTrianglesDic(road, byVertex);
        float edge = vertices.Min(v => v.x);
        data.AddPointDic(road, Enumerable.Range(0, vertices.Length).Where(i => vertices[i].x == edge).OrderBy(i => vertices[i].y).ToList());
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
