using System.Collections.Generic;
using System.Linq;
using PreviewLabs;
using UnityEngine;
using Xunit;

// Equipment, characters, dress-up, try-on, avatars, daily tasks, LeiLi medals, rewards and unlocks.
// The game's services come from the service factory as the home page's windows get them; a reward goes the way the
// reward popup (chestPlayingUIManager) sends it: a duplicate is converted first, then collected.
static class JobHome
{
    // The start as far as home on a fresh device: the tables, the font holder (its activity config) and the signed-in user.
    public static JinxServiceFactory Start()
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();
        TestGame.LoadFontHolder();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        TestGame.SignIn();   // the gate's sign-in answer
        return factory;
    }

    public static JinxReward Grant(string type, int count = 1)
    {
        var rewards = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService();
        JinxReward real = rewards.GetRealReward(new JinxReward { rewardType = type, rewardCount = count });
        rewards.CollectRewardPure(real, false, "chestPlayingUIManager", "fixShowResultRewardPage");
        return real;
    }

    public const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

    // The reward page gives a reward: the player taps each result it shows (a duplicate's follows) until the page is gone.
    public static void ShowReward(string type, int count = 1) =>
        ShowReward(() => chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(new JinxReward { rewardType = type, rewardCount = count }));

    // A tap that opens the reward page, then the player's taps on it until it is gone.
    public static void ShowReward(System.Action tap)
    {
        tap();
        TestGame.TakeRewards();
    }

    // The exceptions logged while the action runs.
    public static List<string> Exceptions(System.Action action) => Logged((message, type) => type == LogType.Exception, action);

    // The messages logged while the action runs that `which` picks, with their stacks.
    public static List<string> Logged(System.Func<string, LogType, bool> which, System.Action action)
    {
        var logged = new List<string>();
        Application.LogCallback record = (message, stack, type) => { if (which(message, type)) logged.Add(message + stack); };
        Application.logMessageReceived += record;
        try { action(); }
        finally { Application.logMessageReceived -= record; }
        return logged;
    }

    public static bool Owns(IPartData part) => part.IsOwn.JieFaLaoZi() == part.UniqueId + "_8888";
}

// The grants save the player's data: each test lets those saves end (EventTest.LetSavesEnd).
public abstract class JobHomeTest : System.IDisposable
{
    public void Dispose() => EventTest.LetSavesEnd();
}

// Weapons are owned, equipped and upgraded (in coins or diamonds); their attack-score bonus grows; duplicates break down
// into currency; star-up fragments are kept for breakdown and star-up.
public class EquipmentTests : JobHomeTest
{
    // The player's way: the home page's player button opens the new-gear pages (XinZBManager), the footer's weapon button the
    // weapon page; a tap on a weapon opens its detail, whose buttons buy it (in coins, or diamonds as its row says),
    // upgrade it in coins and equip it.
    [Fact]
    public void TheWeaponPageFromHomeBuysAWeaponInCoinsAnotherInDiamondsThenUpgradesAndEquipsIt()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        ZuoLuoManager weapons = factory.GetZuoLuoDataService();
        HuoBiDataService money = factory.GetHuoBiDataService();
        ZuoLuoData weapon = weapons.GetZuoLuoData(114), diamondWeapon = weapons.GetZuoLuoData(214);
        weapons.RestWeaponLevel(114, "tuolaji");
        JobHome.Grant("q000", 600 - money.GetCoinCount());
        JobHome.Grant("q001", 100 - money.GetDiamondCount());

        var (page, detail) = WeaponPage.Open();
        PageWiring.Tap(WeaponPage.Item(weapon), "OnClickItem");
        PageWiring.Tap(detail, "OnClickGetIt");   // 500 coins (ZuoLuoConfig)
        Assert.Equal(("w114_8888", 100), (weapon.IsOwn.JieFaLaoZi(), money.GetCoinCount()));
        PageWiring.Tap(WeaponPage.Item(diamondWeapon), "OnClickItem");
        PageWiring.Tap(detail, "OnClickGetIt");   // 100 diamonds
        Assert.Equal(("w214_8888", 0), (diamondWeapon.IsOwn.JieFaLaoZi(), money.GetDiamondCount()));

        PageWiring.Tap(WeaponPage.Item(weapon), "OnClickItem");
        PageWiring.Tap(detail, "OnClickMeiLiUpZuoLuo");
        Assert.Equal(0, money.GetCoinCount());   // level 1's MeiLiUpXH in ZuoLuoUpgradeConfig
        Assert.Equal(2, weapon.MeiLi.JieFaLaoZheng());
        PageWiring.Tap(detail, "OnClickEquipZuoLuo");
        Assert.Same(weapon, weapons.GetDefaultZuoLuo());
        EngineLoop.Frames(200);   // the purchase's label, pooled back after its 3 seconds
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    [Fact]
    public void AGrantedWeaponIsEquippedAndUpgradedToItsTopLevelRaisingTheScoreBonus()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        ZuoLuoManager weapons = factory.GetZuoLuoDataService();
        ZuoLuoData weapon = weapons.GetZuoLuoData(114);   // not the starter weapon (332), which the new player's arrival gives
        weapons.RestWeaponLevel(114, "tuolaji");
        float bonus = weapons.GetAllFSJC();

        JobHome.Grant("w114");
        Assert.Equal("w114_8888", weapon.IsOwn.JieFaLaoZi());
        Assert.Equal(bonus + 0.1f, weapons.GetAllFSJC(), 3);   // level 1 of ZuoLuoUpgradeConfig
        HuoBiDataService money = factory.GetHuoBiDataService();
        JobHome.Grant("q000", 200 - money.GetCoinCount());
        var (_, detail) = WeaponPage.Open();
        PageWiring.Tap(WeaponPage.Item(weapon), "OnClickItem");
        PageWiring.Tap(detail, "OnClickEquipZuoLuo");
        Assert.Same(weapon, weapons.GetDefaultZuoLuo());

        Assert.Equal(100, weapon.MeiLiConfig.UIMeiLiUpXH);   // the coins the page asks for the next level
        PageWiring.Tap(detail, "OnClickMeiLiUpZuoLuo");
        Assert.Equal((2, 100), (weapon.MeiLi.JieFaLaoZheng(), money.GetCoinCount()));
        Assert.Equal(bonus + 0.3f, weapons.GetAllFSJC(), 3);
        Assert.True(weapons.ZuoLuoIsTopLevel(weapon));
        PageWiring.Tap(detail, "OnClickMeiLiUpZuoLuo");   // the top level: no further upgrade
        Assert.Equal((2, 100), (weapon.MeiLi.JieFaLaoZheng(), money.GetCoinCount()));
        Assert.False(weapons.SetWpdengi(weapon, "other caller"));   // only the upgrade page's key upgrades
        Assert.Equal(2, weapon.MeiLi.JieFaLaoZheng());
    }

    [Fact]
    public void DuplicatesBreakDownIntoCoinsOrDustAndFragmentsCombineIntoThePart()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        ShanZhiManager wardrobe = factory.GetShanZhiDataService();
        HuoBiDataService money = factory.GetHuoBiDataService();
        JobHome.Grant("w332");

        int coins = money.GetCoinCount();
        JinxReward again = JobHome.Grant("w332");
        Assert.Equal("q000", again.rewardType);
        Assert.Equal(coins + 100, money.GetCoinCount());   // the weapon's ReturnXinPian

        Assert.Equal("e01_2_SuiPian", JobHome.Grant("e01_2_SuiPian", 4).rewardType);
        Assert.False(JobHome.Owns(wardrobe.GetPartDataByPartId("e01_2")));
        JinxReward whole = JobHome.Grant("e01_2_SuiPian", 6);   // 4 + 6 reach the part's 10 fragments
        Assert.Equal("e01_2", whole.rewardType);
        Assert.True(JobHome.Owns(wardrobe.GetPartDataByPartId("e01_2")));

        FenChenDataManager dust = factory.GetFenChenDataManager();
        int Dust() => IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(dust.GetShanZhiFenChenCount()).Replace(dust.GetShanZhiFenChenCountMiYao(), ""));
        int before = Dust();
        Assert.Equal("ShanZhiFenChen", JobHome.Grant("e01_2").rewardType);   // a duplicate part: its HeChengSuiPianCost in dust
        Assert.Equal(before + 10, Dust());
    }

    [Fact]
    public void StarUpFragmentsWonAreListedForBreakdownAndTheStarUpAsksTheTablesFragments()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        ShengXingSJService starUp = factory.GetShengXingService();
        FenJieSJService breakdown = factory.GetFenJieSJService();
        Assert.Empty(breakdown.GetOwerFenJieList());

        starUp.JiwaShengXCLShu("e01_2", FaLaoHuHang.JiaFaLao(3));   // fragments won
        GoodsBaseData owned = Assert.Single(breakdown.GetOwerFenJieList());
        Assert.Equal(("e01_2", 3), (owned.GoodsID, owned.GoodsCount.JieFaLaoZheng()));
        Assert.Equal(10, breakdown.GetZBFenJieData("e01_2").FenJieGetCJBiCount.JieFaLaoZheng());   // SXSuiPianConfig

        ShengXingPeiZhiData star = factory.GetShanZhiDataService().GetShengXingPeiZhiData("e01_2", "1");   // ShengXingConfig
        ShengXingNeedCaiLiaoData need = Assert.Single(star.ShengXingNeedCL);
        Assert.Equal(("e01_2", 10), (need.SXSuiPianGoodListID, need.Count.JieFaLaoZheng()));
        Assert.Null(starUp.GetShengXingData("e01_2", "2"));   // no second star
        starUp.JiwaShengXCLShu("e01_2", FaLaoHuHang.JiaFaLao(-3));   // spent
        Assert.Empty(breakdown.GetOwerFenJieList());
    }

    [Fact]
    public void AWeaponUpgradePaidInDiamondsTakesThemOnlyWhenThereAreEnough()
    {
        using var home = TestGame.Home();
        HuoBiDataService money = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
        JobHome.Grant("q001", 1000 - money.GetDiamondCount());
        string paid = null, refused = null;
        JinxBillingService.SharedJinxBillingService.YouDianDonxiZuanShi(1200, msg => paid = msg, msg => refused = msg, 7);   // as the weapon page, short of diamonds
        Assert.Equal(("Fails", null), (refused, paid));
        Assert.Equal(1000, money.GetDiamondCount());

        JinxBillingService.SharedJinxBillingService.YouDianDonxiZuanShi(100, msg => paid = msg, msg => refused = msg, 7);
        Assert.NotNull(paid);
        Assert.Equal(900, money.GetDiamondCount());
    }
}

// The weapon page as the player opens it from home: the player button, then the footer's weapon button; its detail page.
static class WeaponPage
{
    public static (ZuoLuoPageUIViewModel, ZuoLuoDetailUIViewModel) Open()
    {
        JinXHomeUiController.ShareInstance.HomeToPlayer();
        XinZBManager pages = Object.FindObjectOfType<XinZBManager>();
        Assert.True(EngineLoop.RunUntil(() => PageWiring.Get<LuFeiPageUIViewModel>(pages, "LuFeiPage") != null, 300));
        EngineLoop.Frames(30);
        PageWiring.Tap(pages, "ClickWeapon");
        var page = PageWiring.Get<ZuoLuoPageUIViewModel>(pages, "ZuoLuoPage");
        Assert.False(PageWiring.Get<bool>(page.GetComponent<ZuoLuoPageUIView>(), "mIsHidden"));   // shown, its list filled
        ZuoLuoDetailUIViewModel detail = null;
        Assert.True(EngineLoop.RunUntil(() => (detail = PageWiring.Get<ZuoLuoDetailUIViewModel>(page, "zuoLuoDetailPage")) != null, 300));
        return (page, detail);
    }

    // The weapon's slot in the page's list.
    public static ZuoLuoItemUIViewModel Item(ZuoLuoData weapon)
    {
        ZuoLuoItemUIViewModel item = null;
        Assert.True(EngineLoop.RunUntil(() => (item = Object.FindObjectsOfType<ZuoLuoItemUIViewModel>().FirstOrDefault(i => i.CurPart == weapon)) != null, 300));
        return item;
    }
}

// The compounder dresses the default character's model part by part, as the try-on window (UI/ShiChuanAA) shows it in
// its outfit; the run's experience levels the character up to its top level and opens each level's function.
public class CharacterTests : JobHomeTest
{
    [Fact]
    public void TheTryOnWindowShowsTheCharacterDressedInItsOutfitAndRunExperienceLevelsItUp()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        JinXHomeUiController.ShareInstance.ShowShiChuanWindows();
        string[] Slots(GameObject model)
        {
            Transform parts = model.GetComponent<ModelNodeAttrs>().trsfRootSMR;
            return new[] { 0, 1, 2, 3 }.Select(i => parts.GetChild(i).name).ToArray();
        }
        GameObject model = null;
        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<ShiChuanView>() is ShiChuanView view
            && PageWiring.Get<Dictionary<int, GameObject>>(view, "RoleModelList").TryGetValue(0, out model) && Slots(model)[3] == "e01_3"));
        Assert.Equal(new[] { "e01_0", "e01_1", "e01_2", "e01_3" }, Slots(model));   // try-on 0: outfit set 1, part by part
        Assert.NotNull(model.GetComponent<ModelNodeAttrs>().trsfRootSMR.GetChild(0).GetComponent<SkinnedMeshRenderer>());

        RoleService roles = factory.GetJinxRoleService();
        UnlockFunctionService functions = factory.GetFunctionOpenService();
        RoleDetailData role = roles.GetDefaultCharacter();
        Assert.Equal("c000", role.characterId);
        Assert.Equal(11, factory.GetJinxCharacterData().GetCharacterData("c000").topLevel);
        Assert.Equal(1, role.level);
        Assert.False(functions.GetFunctionIsOpen("s001"));
        roles.SetCharacterExpNew("c000", 60);   // as ResultNewExpPanelMode.SetExpInCurrentRound
        Assert.Equal((1, 60), (role.level, role.exp));
        roles.SetCharacterExpNew("c000", 90);
        Assert.Equal((2, 50), (role.level, role.exp));   // 100 to level 2, the rest kept
        Assert.True(functions.GetFunctionIsOpen("s001"));
        roles.SetCharacterExpNew("c000", 10000);
        Assert.Equal((11, 0), (role.level, role.exp));   // the top level keeps no experience
        roles.SetCharacterExpNew("c000", 500);
        Assert.Equal(11, roles.GetDefaultCharacter().level);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// A new player's face creation (UI/EN_CN/EN/NieLianWin, which the new player's arrival opens after the theme) shows the model in the default
// outfit and is done once confirmed; a whole outfit given through the reward page gives its score bonus and its parts are
// worn; a new skin is worn.
public class DressUpTests : JobHomeTest
{
    [Fact]
    public void FaceCreationIsConfirmedAndAGivenOutfitCompletesItsSetAndIsWornWithANewSkin()
    {
        var faceCreation = new List<string>();
        using var home = TestGame.Home(() => faceCreation = JobHome.Exceptions(() =>
        {
            var factory = JinxServiceFactory.SharedJinxServiceFactory();
            Object.FindObjectOfType<DarkLightChooseWindow>().ClickConfirm();   // the new player's arrival: the theme, then the face
            NewbieNieLianWindowManager window = null;
            Assert.True(EngineLoop.RunUntil(() => (window = Object.FindObjectOfType<NewbieNieLianWindowManager>()) != null
                && PageWiring.Get<Transform>(window, "roleModelPoint").childCount == 1));
            Transform parts = PageWiring.Get<Transform>(window, "roleModelPoint").GetChild(0).GetComponent<ModelNodeAttrs>().trsfRootSMR;
            Assert.True(EngineLoop.RunUntil(() => parts.GetChild(3).name == "e00_3"));
            Assert.Equal("e00_0", parts.GetChild(0).name);
            Assert.False(factory.GetNewbieNieLianDataManager().GetIsCompleteNewbieNieLian());
            PageWiring.Tap(window, "ComfirmChoose");
            Assert.True(factory.GetNewbieNieLianDataManager().GetIsCompleteNewbieNieLian());
            Assert.Equal("k000", factory.GetJinxRoleService().GetCharacterDefaultLuFei().GoodListID);
        }));
        Assert.Empty(faceCreation);

        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        ShanZhiManager wardrobe = factory.GetShanZhiDataService();
        float bonus = wardrobe.AllTZFSJC.JieFaLaoFu();
        foreach (string part in new[] { "e01_0", "e01_1", "e01_2", "e01_3" }) JobHome.ShowReward(part);
        Assert.True(wardrobe.GetShanZhiData(1).IsGetALL);
        Assert.Equal(bonus + 0.5f, wardrobe.AllTZFSJC.JieFaLaoFu(), 3);   // ShanZhiConfig's FenShuJiaCheng of set 1

        IPartData top = wardrobe.GetPartDataByPartId("e01_0");
        JinXHomeUiController.ShareInstance.HomeToPlayer();   // the outfit page: a tap on an owned part wears it
        XinZBManager pages = Object.FindObjectOfType<XinZBManager>();
        Assert.True(EngineLoop.RunUntil(() => PageWiring.Get<LuFeiPageUIViewModel>(pages, "LuFeiPage") != null, 300));
        EngineLoop.Frames(30);
        PageWiring.Tap(pages, "ClickEquipment");
        ZBPartItemUIViewModel topItem = null;
        Assert.True(EngineLoop.RunUntil(() => (topItem = Object.FindObjectsOfType<ZBPartItemUIViewModel>().FirstOrDefault(i => i.CurPart == top)) != null, 300));
        PageWiring.Tap(topItem, "OnClickItem");
        Assert.True(wardrobe.PartIsEquipped(top));
        Assert.Equal("e00_1", wardrobe.GetDefaultPartByPartType(ZBPartType.ShouTao).UniqueId);

        RoleService roles = factory.GetJinxRoleService();
        Assert.False(roles.CheckIsGet(roles.GetLuFeiData("k001")));
        JobHome.ShowReward("k001");
        Assert.True(roles.CheckIsGet(roles.GetLuFeiData("k001")));
        PageWiring.Tap(pages, "ClickRole");   // the role page: a tap on an owned skin wears it
        LuFeiItemUIViewModel skin = null;
        Assert.True(EngineLoop.RunUntil(() => (skin = Object.FindObjectsOfType<LuFeiItemUIViewModel>().FirstOrDefault(i => i.CurData?.GoodListID == "k001")) != null, 300));
        PageWiring.Tap(skin, "OnClickItem");
        Assert.Equal("k001", roles.GetCharacterDefaultLuFei().GoodListID);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // From home's player button: the outfit page lists the outfits' parts (sorted by their grade); the role page lists the
    // character's skins and the skin's makeup; its odd-eye option opens the odd-eye sale (UI/YiTong/YiTongBanner), bought
    // with money only: paid, the option is active, with its points and eyes.
    [Fact]
    public void TheOutfitAndRolePagesListTheirRowsAndTheOddEyeSaleIsBoughtOnlyPaid()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        JinXHomeUiController.ShareInstance.HomeToPlayer();
        XinZBManager pages = Object.FindObjectOfType<XinZBManager>();
        Assert.True(EngineLoop.RunUntil(() => PageWiring.Get<LuFeiPageUIViewModel>(pages, "LuFeiPage") != null, 300));
        EngineLoop.Frames(30);
        PageWiring.Tap(pages, "ClickEquipment");
        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectsOfType<ZBPartItemUIViewModel>().Any(item => item.CurPart != null), 300));

        PageWiring.Tap(pages, "ClickRole");
        var role = PageWiring.Get<LuFeiPageUIViewModel>(pages, "LuFeiPage");
        Assert.True(EngineLoop.RunUntil(() => role.GetComponentsInChildren<LuFeiMakeupItemUIViewModel>().Any(item => item.CurData != null), 300));
        Assert.Equal(new[] { "k000", "k001" }, role.GetComponentsInChildren<LuFeiItemUIViewModel>().Select(item => item.CurData.GoodListID));

        var oddEye = PageWiring.Get<YiTongController>(role, "YiTongController");
        PageWiring.Tap(oddEye, "OnClickOpen");
        var sale = Shop.Opened<YiTongSaleBannerUIViewModel>();
        PageWiring.Tap(sale, "ClickBuyButton");
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));
        Assert.False(factory.GetYiTongDataManager().IsActiveYiTong());
        UnityEngine.Purchasing.StandInStore.Approve("YI_TONG_SALE");
        PageWiring.Tap(sale, "ClickBuyButton");
        TestGame.TakeRewards();
        Assert.True(factory.GetYiTongDataManager().IsActiveYiTong());
        Assert.Equal(160, Shop.Points());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The home page's try-on window (UI/ShiChuanAA) dresses the outfit for the configured number of runs, then it ends.
public class TryOnTests : JobHomeTest
{
    [Fact]
    public void TheTryOnWindowDressesTheOutfitForItsConfiguredRunsThenItEnds()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        ShanZhiManager wardrobe = factory.GetShanZhiDataService();
        ShiChuanDataService tryOn = factory.GetShiChuanDataService();

        JinXHomeUiController.ShareInstance.ShowShiChuanWindows();
        ShiChuanViewModel window = null;
        Assert.True(EngineLoop.RunUntil(() => (window = Object.FindObjectOfType<ShiChuanViewModel>()) != null));
        PageWiring.Tap(window, "ClickTryCloth");
        Assert.True(tryOn.GetCurISTryingCloth());
        Assert.Equal("e01_0", wardrobe.GetDefaultPartByPartType(ZBPartType.YiFu).UniqueId);
        Assert.Equal(3, tryOn.GetCurShiChuanLeftTimes());
        Assert.True(EngineLoop.RunUntil(() => !window));   // the window closes itself

        for (int run = 0; run < 3; run++)
        {
            Assert.True(tryOn.GetCurISTryingCloth());
            if (tryOn.GetCurISTryingCloth()) tryOn.AddCurShiChuanUseTimes();   // GameStarter, each run's start
            if (tryOn.GetCurISTryingCloth() && tryOn.GetCurShiChuanLeftTimes() <= 0) tryOn.StopTryingCloth();   // ResultNewPageManager.ReturnHomePage
        }
        Assert.False(tryOn.GetCurISTryingCloth());
        Assert.Equal(0, tryOn.GetShiChuanLeftTimes(0));
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The settings' avatar button opens the avatar page (SettingPageUserIconListManager), which lists the avatars; a
// tap on one that a weapon's top level unlocks shows its mission window, whose button gets it through the reward page; a
// tap on an owned avatar chooses it as the player's icon. A tampered count is refused.
public class AvatarTests : JobHomeTest
{
    [Fact]
    public void TheAvatarPageGetsTheWeaponsAvatarAndChoosesItAsTheIconButATamperedCountIsRefused()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        UserIconDataManager avatars = factory.GetUserIconDataService();
        JobHome.Grant("a002", 2);   // more than one of an avatar: the reward was edited
        Assert.False(avatars.GetUserIconIsOwn("a002"));
        ZuoLuoManager weapons = factory.GetZuoLuoDataService();
        weapons.RestWeaponLevel(332, "tuolaji");
        JobHome.Grant("w332");   // a002 is the reward of weapon 332 at its top level
        weapons.SetWpdengi(weapons.GetZuoLuoData(332), "tuolaji");

        SettingUiController settings = SettingsTests.OpenSettings();
        PageWiring.Tap(PageWiring.Get<SettingUserInfoManager>(settings, "userInfoManager"), "ChangeUserIcon");
        var page = PageWiring.Get<SettingPageUserIconListManager>(settings, "UserIconPage");
        Assert.True(page.gameObject.activeInHierarchy);
        var items = page.GetComponentsInChildren<SettingPageUserIconListItemUIViewModel>().ToDictionary(item => item.name);
        Assert.Equal(new[] { "a001", "a002", "a592", "a571", "a612" }, items.Keys.Take(5));
        UILabel owned = PageWiring.Get<UILabel>(page, "LabOwnCount");
        Assert.Equal("1 / " + avatars.GetUserIconList().Count, owned.text);

        PageWiring.Tap(items["a002"], "SelectNewUserIcon");   // not owned yet: its mission window
        JinxGetUserICONByMissonTips tips = null;
        Assert.True(EngineLoop.RunUntil(() => (tips = Object.FindObjectOfType<JinxGetUserICONByMissonTips>()) != null, 60));
        Transform container = PageWiring.Get<GameObject>(settings, "container").transform;
        JobHome.ShowReward(() =>
        {
            tips.ClickButton();
            Assert.Equal(10000f, container.localPosition.x);   // the settings move out of the reward page's way
        });
        Assert.Equal(0f, container.localPosition.x);   // and back once it is gone
        Assert.True(avatars.GetUserIconIsOwn("a002"));
        Assert.Equal("a002", avatars.GetUserIconList()[1].UniqueId);   // listed among the owned ones
        Assert.Equal("2 / " + avatars.GetUserIconList().Count, owned.text);

        PageWiring.Tap(items["a002"], "SelectNewUserIcon");   // owned: the player's icon
        Assert.True(TestGame.Wait(() => (string)Newtonsoft.Json.Linq.JObject.Parse(factory.GetJinxUserInfoService().GetJinxUserInfo())["picString"] == "a002"));   // the server's answer
        Assert.True(PageWiring.Get<SettingButtonManager>(settings, "settingButtonManager").gameObject.activeSelf);   // back to the buttons
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// The runs count toward today's task and the achievement counters; on the daily-coffee page (UI/DailyMission, the
// home drawer's button) the task's coffee is claimed once it is done, and the coffee buys the page's weapon through the reward page.
public class DailyTaskTests : JobHomeTest
{
    [Fact]
    public void ThreeNormalRunsCompleteTodaysTaskWhoseCoffeeBuysTheDailyWeapon()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        JinxDailyTaskServiceImpl daily = factory.GetJinxDailyTaskService();
        RenWuJianTingManager listener = factory.GetCurRenWuJianTingManager();
        JinxDailyTask task = daily.GetTodayPingGanTask();
        Assert.Equal(RenWuTargetType.JoinNormalTravel, task.DailyTaskType);
        int perfects = listener.GetAllChengJiuCount(RenWuTargetType.LeiJiPerfect).JieFaLaoZheng();

        PageWiring.Tap(PageWiring.Get<HomeShouNaControlModel>(JinXHomeUiController.ShareInstance, "ShouNaControl"), "ShowDailyCoffee");
        DailyMissionPageController page = null;
        Assert.True(EngineLoop.RunUntil(() => (page = Object.FindObjectOfType<DailyMissionPageController>()) != null));
        var bar = PageWiring.Get<GameObject>(page, "GobjMissionInfo").transform.GetChild(0).GetComponent<DailyMissionItemBar>();   // today's fixed task

        listener.AddJoinGameTimes(GAMEPLAYMODE.TRAVEL, 1.JiaFaLao());   // GameStarter, at a run's start
        listener.AddJoinGameTimes(GAMEPLAYMODE.TRAVEL, 1.JiaFaLao());
        PageWiring.Tap(bar, "GetCoffee");   // the Get button, before the task is done
        Assert.Equal(0, factory.GetJinxUserInfoService().GetUserHaveCoffeeCount());
        UILabel tip = PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner").GetComponentInChildren<UILabel>(true);
        Assert.Equal(factory.GetQuaviRiaDataService().GetLanguage("DailyCoffee_Tips_MissionNotComplete"), tip.text);

        listener.AddJoinGameTimes(GAMEPLAYMODE.TRAVEL, 1.JiaFaLao());
        Assert.Equal(3, daily.GetCurPingGanJindu());
        listener.AddPerfect(12.JiaFaLao());   // the run's perfect hits: today's fun task and the achievement counter
        Assert.Equal(12, daily.GetCurQuWeiJindu());
        Assert.Equal(perfects + 12, listener.GetAllChengJiuCount(RenWuTargetType.LeiJiPerfect).JieFaLaoZheng());
        PageWiring.Tap(bar, "GetCoffee");
        Assert.Equal(10, factory.GetJinxUserInfoService().GetUserHaveCoffeeCount());
        Assert.True(daily.ISGetToadyPingGanReward());
        Assert.True(PageWiring.Get<GameObject>(bar, "GotBtn").activeSelf);
        Assert.False(PageWiring.Get<GameObject>(bar, "GetBtn").activeSelf);

        JobHome.ShowReward(() => PageWiring.Tap(page, "ClickGetWeapon"));   // 10 coffee: the daily weapon w213
        Assert.Equal("w213_8888", factory.GetZuoLuoDataService().GetZuoLuoData(213).IsOwn.JieFaLaoZi());
        Assert.Equal(0, factory.GetJinxUserInfoService().GetUserHaveCoffeeCount());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// A LeiLi task done in runs is claimed on the medal page (UI/LeiLi/App/~~LeiLi, the home's medal button) for its
// experience; the medal's rewards are claimed in turn through the reward page, into coins and diamonds, then the next tier opens.
public class LeiLiTests : JobHomeTest
{
    [Fact]
    public void ATaskDoneInRunsFillsTheMedalWhoseRewardsReachCoinsAndDiamondsBeforeTheNextTierOpens()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        LeiLiAllDataManager leiLi = factory.GetLeiLiDataManager();
        HuoBiDataService money = factory.GetHuoBiDataService();
        Assert.Equal(1, leiLi.GetCurHuiZhangLevel());
        for (int run = 0; run < 3; run++)
            factory.GetCurRenWuJianTingManager().AddJoinGameTimes(GAMEPLAYMODE.TRAVEL, 1.JiaFaLao());   // GameStarter, at a run's start

        PageWiring.Tap(JinXHomeUiController.ShareInstance, "ShowLeiLiPage");   // the medal button
        LeiLiHomeRenWuItemUIViewModel task = null;
        Assert.True(EngineLoop.RunUntil(() => (task = System.Array.Find(Object.FindObjectsOfType<LeiLiHomeRenWuItemUIViewModel>(),
            item => PageWiring.Get<LeiLiRenWuConfigData>(item, "CurConfig")?.RenWuId == 101)) != null));
        Assert.Equal(RenWuState.Complete, leiLi.GetRenWuState(PageWiring.Get<LeiLiRenWuConfigData>(task, "CurConfig"), LeiLiRenWuType.Normal));
        typeof(LeiLiHomeRenWuItemUIViewModelBase<LeiLiHomeRenWuItemUIView>).GetMethod("DianJiLingQuAnNiu", JobHome.Private).Invoke(task, null);
        Assert.Equal(30, leiLi.GetCurExp().JieFaLaoZheng());
        EngineLoop.Frames(100);   // the experience bar fills

        var rewardBar = Object.FindObjectOfType<LeiLiJinDuRewardUIViewModel>();
        int coins = money.GetCoinCount(), diamonds = money.GetDiamondCount();
        JobHome.ShowReward(() => PageWiring.Tap(rewardBar, "ClickGetReward"));   // 100 coins at 10 exp
        Assert.Equal((coins + 100, diamonds), (money.GetCoinCount(), money.GetDiamondCount()));
        JobHome.ShowReward(() => PageWiring.Tap(rewardBar, "ClickGetReward"));   // 5 diamonds at 10 more
        Assert.Equal((coins + 100, diamonds + 5), (money.GetCoinCount(), money.GetDiamondCount()));
        Assert.Equal(1, leiLi.GetCurHuiZhangLevel());
        PageWiring.Tap(rewardBar, "ClickGetReward");   // 30 exp: tier 2
        Assert.Equal(2, leiLi.GetCurHuiZhangLevel());
        Assert.Equal(0, leiLi.GetCurExp().JieFaLaoZheng());
        Assert.False(leiLi.HaveRewardCanGet());
        EngineLoop.Frames(100);
        PageWiring.Tap(Object.FindObjectOfType<LeiLiManager>(), "CloseWindow");   // the page's close
        EngineLoop.Frames(10);
        Assert.Null(Object.FindObjectOfType<LeiLiManager>());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}

// A reward goes through the reward page of the home scene (chestPlayingUIManager, its page UI/chestPlayingController)
// into the player's data; the player's tap on the result closes the page. A duplicate weapon is shown as the coins it turns into;
// an unlocked part is shown behind the lock (PrimitiveObjects/ingame_suo) until the player opens it.
public class RewardTests : JobHomeTest
{
    [Fact]
    public void TheRewardPageHandsOutCurrencyANewWeaponThenItsDuplicateAsCoinsAndAnUnlockedPart()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        HuoBiDataService money = factory.GetHuoBiDataService();
        ZuoLuoManager weapons = factory.GetZuoLuoDataService();
        int coins = money.GetCoinCount(), diamonds = money.GetDiamondCount();

        JobHome.ShowReward("q000", 250);
        JobHome.ShowReward("q001", 7);
        Assert.Equal((coins + 250, diamonds + 7), (money.GetCoinCount(), money.GetDiamondCount()));

        JobHome.ShowReward("w114");   // a weapon the new player does not own (the arrival gives the starter, 332)
        Assert.Equal("w114_8888", weapons.GetZuoLuoData(114).IsOwn.JieFaLaoZi());
        Assert.True(weapons.GetZuoLuoIsNew(114));
        JobHome.ShowReward("w114");   // owned: shown as the coins it turns into (its ReturnXinPian)
        Assert.Equal(coins + 350, money.GetCoinCount());

        chestPlayingUIManager page = chestPlayingUIManager.chestPlayingUIManagerInstance;   // a part a run unlocked, as the result page shows it
        page.SetUnlockRewardlistlist(new List<JinxReward> { new JinxReward { rewardType = "e82_0", rewardCount = 1 } });
        JobHome.ShowReward(() =>
        {
            page.ShowUnlockPage();
            ChestPlayingUIController unlock = null;
            Assert.True(EngineLoop.RunUntil(() => (unlock = Object.FindObjectOfType<ChestPlayingUIController>()) != null
                && PageWiring.Get<GameObject>(unlock, "openChestButton").activeSelf));
            PageWiring.Tap(unlock, "OpenTreasureChest");   // the lock's button
        });
        Assert.True(JobHome.Owns(factory.GetShanZhiDataService().GetPartDataByPartId("e82_0")));
        Assert.False(AlneNorADManager.isOpenChest);
        Assert.False(MyButton.isFreeze);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}
