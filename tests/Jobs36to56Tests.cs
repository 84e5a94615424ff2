using PreviewLabs;
using UnityEngine;
using Xunit;

// Jobs 36-56: equipment, characters, dress-up, try-on, avatars, daily tasks, LeiLi medals, rewards and unlocks.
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

    // The reward page gives a reward: the player taps each result it shows (a duplicate's follows) until the page is gone.
    public static void ShowReward(string type, int count = 1)
    {
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(new JinxReward { rewardType = type, rewardCount = count });
        ChestPlayingUIController page = null;
        do
        {
            Assert.True(EngineLoop.RunUntil(() => (page = Object.FindObjectOfType<ChestPlayingUIController>()) != null
                && PageWiring.Get<GameObject>(page, "resultInfo").activeSelf && !MyButton.isFreeze, 600));
            PageWiring.Tap(page, "ContinueOpenTreasureChest");
            EngineLoop.Frames(2);
        } while (Object.FindObjectOfType<ChestPlayingUIController>() != null);
    }

    public static bool Owns(IPartData part) => part.IsOwn.JieFaLaoZi() == part.UniqueId + "_8888";
}

// The grants save the player's data: each test lets those saves end (EventTest.LetSavesEnd).
public abstract class JobHomeTest : System.IDisposable
{
    public void Dispose() => EventTest.LetSavesEnd();
}

// Job 36: weapons are owned, equipped and upgraded (in coins or diamonds); their attack-score bonus grows; duplicates break down
// into currency; star-up fragments are kept for breakdown and star-up.
public class EquipmentTests : JobHomeTest
{
    [Fact]
    public void AGrantedWeaponIsEquippedAndUpgradedToItsTopLevelRaisingTheScoreBonus()
    {
        var factory = JobHome.Start();
        ZuoLuoManager weapons = factory.GetZuoLuoDataService();
        ZuoLuoData weapon = weapons.GetZuoLuoData(332);
        weapons.RestWeaponLevel(332, "tuolaji");
        float bonus = weapons.GetAllFSJC();

        JobHome.Grant("w332");
        Assert.Equal("w332_8888", weapon.IsOwn.JieFaLaoZi());
        Assert.Equal(bonus + 0.1f, weapons.GetAllFSJC(), 3);   // level 1 of ZuoLuoUpgradeConfig
        weapons.SetDefaultWeaponAndIsNotNew(weapon);
        Assert.Same(weapon, weapons.GetDefaultZuoLuo());

        Assert.Equal(100, weapon.MeiLiConfig.UIMeiLiUpXH);   // the coins the page asks for the next level
        weapons.SetWpdengi(weapon, "tuolaji");
        Assert.Equal(2, weapon.MeiLi.JieFaLaoZheng());
        Assert.Equal(bonus + 0.3f, weapons.GetAllFSJC(), 3);
        Assert.True(weapons.ZuoLuoIsTopLevel(weapon));
        Assert.False(weapons.SetWpdengi(weapon, "other caller"));   // only the upgrade page's key upgrades
        Assert.Equal(2, weapon.MeiLi.JieFaLaoZheng());
    }

    [Fact]
    public void DuplicatesBreakDownIntoCoinsOrDustAndFragmentsCombineIntoThePart()
    {
        var factory = JobHome.Start();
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
        var factory = JobHome.Start();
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
        JobHome.Start();
        PageWiring.CommonPopup();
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

// Job 37: the run's experience levels the default character up to its top level and opens each level's function.
public class CharacterTests : JobHomeTest
{
    [Fact]
    public void RunExperienceLevelsTheCharacterUpToItsTopLevelAndOpensTheLevelsFunction()
    {
        var factory = JobHome.Start();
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
    }
}

// Job 38: a whole outfit gives its score bonus, its parts are worn; a new skin is worn.
public class DressUpTests : JobHomeTest
{
    [Fact]
    public void AGrantedOutfitCompletesItsSetAndIsWornWithANewSkin()
    {
        var factory = JobHome.Start();
        ShanZhiManager wardrobe = factory.GetShanZhiDataService();
        string[] outfit = { "e01_0", "e01_1", "e01_2", "e01_3" };
        float bonus = wardrobe.AllTZFSJC.JieFaLaoFu();

        foreach (string part in outfit) JobHome.Grant(part);
        Assert.True(wardrobe.GetShanZhiData(1).IsGetALL);
        Assert.Equal(bonus + 0.5f, wardrobe.AllTZFSJC.JieFaLaoFu(), 3);   // ShanZhiConfig's FenShuJiaCheng of set 1

        IPartData top = wardrobe.GetPartDataByPartId("e01_0");
        wardrobe.SetDefaultEquipmentPart(top.PartType, top.UniqueId, 0);   // as ShanZhiPageUIViewModel.SetPartToEquiped
        Assert.True(wardrobe.PartIsEquipped(top));
        Assert.Equal("e00_1", wardrobe.GetDefaultPartByPartType(ZBPartType.ShouTao).UniqueId);

        RoleService roles = factory.GetJinxRoleService();
        Assert.False(roles.CheckIsGet(roles.GetLuFeiData("k001")));
        JobHome.Grant("k001");
        Assert.True(roles.CheckIsGet(roles.GetLuFeiData("k001")));
        roles.RecordDefLuFei("k001");   // as LuFeiPageUIViewModel when the skin is chosen
        Assert.Equal("k001", roles.GetCharacterDefaultLuFei().GoodListID);
    }
}

// Job 39: a try-on dresses the outfit for the configured number of runs, then ends.
public class TryOnTests : JobHomeTest
{
    [Fact]
    public void ATryOnDressesTheOutfitForItsConfiguredRunsThenEnds()
    {
        var factory = JobHome.Start();
        ShanZhiManager wardrobe = factory.GetShanZhiDataService();
        ShiChuanDataService tryOn = factory.GetShiChuanDataService();

        tryOn.StartShiChuan(0);   // ShiChuanViewModel.ClickTryCloth
        Assert.True(tryOn.GetCurISTryingCloth());
        Assert.Equal("e01_0", wardrobe.GetDefaultPartByPartType(ZBPartType.YiFu).UniqueId);
        Assert.Equal(3, tryOn.GetCurShiChuanLeftTimes());

        for (int run = 0; run < 3; run++)
        {
            Assert.True(tryOn.GetCurISTryingCloth());
            if (tryOn.GetCurISTryingCloth()) tryOn.AddCurShiChuanUseTimes();   // GameStarter, each run's start
            if (tryOn.GetCurISTryingCloth() && tryOn.GetCurShiChuanLeftTimes() <= 0) tryOn.StopTryingCloth();   // ResultNewPageManager.ReturnHomePage
        }
        Assert.False(tryOn.GetCurISTryingCloth());
        Assert.Equal(0, tryOn.GetShiChuanLeftTimes(0));
    }
}

// Job 40: an avatar becomes owned and listed among the owned ones; a tampered count is refused.
public class AvatarTests : JobHomeTest
{
    [Fact]
    public void AWonAvatarIsOwnedAndNewAndATamperedCountIsRefused()
    {
        var factory = JobHome.Start();
        UserIconDataManager avatars = factory.GetUserIconDataService();
        Assert.True(avatars.GetUserIconIsOwn("a001"));   // the default avatar
        Assert.False(avatars.GetUserIconIsOwn("a002"));
        int owned = avatars.GetUserIconList().OwnCount;

        JobHome.Grant("a002", 2);   // more than one of an avatar: the reward was edited
        Assert.False(avatars.GetUserIconIsOwn("a002"));

        JobHome.Grant("a002");   // the mission's reward (SettingPageUserIconListItemUIViewModel.SuccessBuyCallBack)
        Assert.True(avatars.GetUserIconIsOwn("a002"));
        Assert.True(avatars.GetUserIconisNew("a002"));
        Assert.Equal(owned + 1, avatars.GetUserIconList().OwnCount);
        Assert.Equal("a002", avatars.GetUserIconList()[owned].UniqueId);
    }
}

// Job 53: the runs count toward today's task and the achievement counters; the reward is given once it is done.
public class DailyTaskTests : JobHomeTest
{
    [Fact]
    public void ThreeNormalRunsCompleteTodaysTaskWhoseRewardIsThenClaimed()
    {
        var factory = JobHome.Start();
        JinxDailyTaskServiceImpl daily = factory.GetJinxDailyTaskService();
        RenWuJianTingManager listener = factory.GetCurRenWuJianTingManager();
        JinxDailyTask task = daily.GetTodayPingGanTask();
        Assert.Equal(RenWuTargetType.JoinNormalTravel, task.DailyTaskType);
        int perfects = listener.GetAllChengJiuCount(RenWuTargetType.LeiJiPerfect).JieFaLaoZheng();

        UILabel tipLabel = PageWiring.CommonPopup();
        var bar = new GameObject("DailyMissionItemBar").AddComponent<DailyMissionItemBar>();
        var getButton = new GameObject("GetBtn");
        var gotButton = new GameObject("GotBtn");
        PageWiring.Set(bar, "GetBtn", getButton);
        PageWiring.Set(bar, "GotBtn", gotButton);
        PageWiring.Set(bar, "CurMissionGetCoffeeCount", new GameObject("count").AddComponent<UILabel>());
        int coffee = 0;
        bar.SetGetCoffeeCallBack(count => coffee += count);
        bar.SetTodayDailyTask(task);
        bar.SetGanGetCoffeeCount(task.RewardCoffCount);

        listener.AddJoinGameTimes(GAMEPLAYMODE.TRAVEL, 1.JiaFaLao());   // GameStarter, at a run's start
        listener.AddJoinGameTimes(GAMEPLAYMODE.TRAVEL, 1.JiaFaLao());
        PageWiring.Tap(bar, "GetCoffee");   // the Get button, before the task is done
        Assert.Equal(0, coffee);
        Assert.Equal(factory.GetQuaviRiaDataService().GetLanguage("DailyCoffee_Tips_MissionNotComplete"), tipLabel.text);

        listener.AddJoinGameTimes(GAMEPLAYMODE.TRAVEL, 1.JiaFaLao());
        Assert.Equal(3, daily.GetCurPingGanJindu());
        listener.AddPerfect(12.JiaFaLao());   // the run's perfect hits: today's fun task and the achievement counter
        Assert.Equal(12, daily.GetCurQuWeiJindu());
        Assert.Equal(perfects + 12, listener.GetAllChengJiuCount(RenWuTargetType.LeiJiPerfect).JieFaLaoZheng());
        PageWiring.Tap(bar, "GetCoffee");
        Assert.Equal(10, coffee);
        Assert.True(daily.ISGetToadyPingGanReward());
        Assert.True(gotButton.activeSelf);
        Assert.False(getButton.activeSelf);
    }
}

// Job 54: a LeiLi task done in runs gives its experience; the medal's rewards are claimed in turn, then the next tier opens.
public class LeiLiTests : JobHomeTest
{
    [Fact]
    public void ATaskDoneInRunsFillsTheMedalWhoseRewardsAreClaimedBeforeTheNextTierOpens()
    {
        var factory = JobHome.Start();
        factory.GetNewbieGuideService().BanGuideOccurrence(0);   // the first guide is over: medals are open
        LeiLiAllDataManager leiLi = factory.GetLeiLiDataManager();
        RenWuJianTingManager listener = factory.GetCurRenWuJianTingManager();
        Assert.Equal(1, leiLi.GetCurHuiZhangLevel());
        LeiLiRenWuConfigData task = leiLi.GetNormalRenWuConfig().Find(t => t.RenWuId == 101);

        for (int run = 0; run < 3; run++) listener.AddJoinGameTimes(GAMEPLAYMODE.TRAVEL, 1.JiaFaLao());
        Assert.Equal(RenWuState.Complete, leiLi.GetRenWuState(task, LeiLiRenWuType.Normal));
        leiLi.GetRenWuExpDo(task, LeiLiRenWuType.Normal);   // LeiLiHomeRenWuItemUIViewModelBase.DianJiLingQuAnNiu
        Assert.Equal(30, leiLi.GetCurExp().JieFaLaoZheng());
        Assert.DoesNotContain(task, leiLi.GetNormalRenWuConfig());

        Assert.True(leiLi.HaveRewardCanGet());
        Assert.False(leiLi.GetRewardReturnCanLevelUp("LeiLiHuiZhangManager", "ClickGetReward"));   // 100 coins at 10 exp
        Assert.Equal(20, leiLi.GetCurRewardExp().JieFaLaoZheng());
        Assert.False(leiLi.GetRewardReturnCanLevelUp("LeiLiHuiZhangManager", "ClickGetReward"));   // 5 diamonds at 10 more
        Assert.Equal(1, leiLi.GetCurHuiZhangLevel());
        Assert.True(leiLi.GetRewardReturnCanLevelUp("LeiLiHuiZhangManager", "ClickGetReward"));   // 30 exp: tier 2
        Assert.Equal(2, leiLi.GetCurHuiZhangLevel());
        Assert.Equal(0, leiLi.GetCurExp().JieFaLaoZheng());
        Assert.False(leiLi.HaveRewardCanGet());
    }
}

// Job 56: a reward goes through the reward page of the home scene (chestPlayingUIManager, its page UI/chestPlayingController)
// into the player's data; the player's tap on the result closes the page. A duplicate weapon is shown as the coins it turns into.
public class RewardTests : JobHomeTest
{
    [Fact]
    public void TheRewardPageHandsOutCurrencyAndANewWeaponThenItsDuplicateAsCoinsAndCloses()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        HuoBiDataService money = factory.GetHuoBiDataService();
        ZuoLuoManager weapons = factory.GetZuoLuoDataService();
        int coins = money.GetCoinCount(), diamonds = money.GetDiamondCount();

        JobHome.ShowReward("q000", 250);
        JobHome.ShowReward("q001", 7);
        Assert.Equal((coins + 250, diamonds + 7), (money.GetCoinCount(), money.GetDiamondCount()));

        JobHome.ShowReward("w332");
        Assert.Equal("w332_8888", weapons.GetZuoLuoData(332).IsOwn.JieFaLaoZi());
        Assert.True(weapons.GetZuoLuoIsNew(332));
        JobHome.ShowReward("w332");   // owned: shown as the coins it turns into (its ReturnXinPian)
        Assert.Equal(coins + 350, money.GetCoinCount());
        Assert.False(AlneNorADManager.isOpenChest);
        Assert.False(MyButton.isFreeze);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}
