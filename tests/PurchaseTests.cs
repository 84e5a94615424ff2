using JinxServer;
using PreviewLabs;
using SDKPurchase;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The game's purchase flow (JinxBillingService over SDKUnityIAP and its receipt check), the store answering
// unpaid unless a test approves the purchase: the no-ads gift bought on the market opened from the home page.
public class PurchaseTests
{
    static JinxMarketNoAdGiftUIViewModel NoAdsGiftInTheMarket()
    {
        Shop.HomePage.HomeToMarket();
        return Shop.Opened<JinxMarketNoAdGiftUIViewModel>();
    }

    [Fact]
    public void BuyingAProductWithoutPaymentShowsThePaymentFailedAndGrantsNothing()
    {
        using var home = TestGame.Home();
        PageWiring.Tap(NoAdsGiftInTheMarket(), "ClickBuyButton");
        Assert.True(EngineLoop.RunUntil(() => Shop.Tip == Shop.Language("JinxCommonPopup_SimplePopup_PayFailed")));

        Assert.Equal(0, Shop.Factory.GetJinxUserInfoService().GetUserPayTimes());
        Assert.False(Shop.Factory.GetGameStatisticsService().GetPlayerIsPayRealMoney());
        Assert.False(Shop.Factory.GetJinxRoleService().IsNoADsFreeCoin());
        Shop.NoException(home);
    }

    // Paid in the store: the store's receipt validates, the game server finds the transaction new, the gift's goods come
    // out of the reward page into the player's data, the player's pay times count it and the game's servers record it.
    [Fact]
    public void AnApprovedPurchaseFromTheMarketHandsOutTheGoodsCountsThePaymentAndTheServerRecordsIt()
    {
        using var home = TestGame.Home();
        var gift = NoAdsGiftInTheMarket();
        StandInStore.Approve("NoAdHeJi");
        PageWiring.Tap(gift, "ClickBuyButton");
        Shop.TakeRewards();

        RoleService roles = Shop.Factory.GetJinxRoleService();
        Assert.True(roles.IsNoADsFreeCoin());
        Assert.True(roles.GetDefaultCharacter().IsINNoADsRebirth);
        Assert.True(roles.GetDefaultCharacter().IsGameOver3timeRewardNoAD);
        Assert.Equal("", SunnyPlayerPrefs.GetString(chestPlayingUIManager.GIVE_REWARD_LIST, ""));   // nothing owed
        Assert.Equal(1, Shop.Factory.GetJinxUserInfoService().GetUserPayTimes());
        Assert.True(Shop.Factory.GetGameStatisticsService().GetPlayerIsPayRealMoney());
        string transaction = SDKUnityIAP.shareInstance.GetProduct("NoAdHeJi").transactionID;
        Assert.True(TestGame.Wait(() => JinxServerStandIn.Paid(transaction)));
        Shop.NoException(home);
    }

    // A receipt the store never issued (a forged transaction) for the purchase in progress fails the receipt check:
    // nothing is granted and the game's servers record nothing.
    [Fact]
    public void AReceiptTheStoreDidNotIssueIsRefusedAndGrantsNothing()
    {
        using var home = TestGame.Home();
        PageWiring.Tap(NoAdsGiftInTheMarket(), "ClickBuyButton");
        Product product = SDKUnityIAP.shareInstance.GetProduct("NoAdHeJi");
        product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"StandIn.999999\",\"Payload\":\"NoAdHeJi\"}";

        SDKUnityIAP.shareInstance.ProcessPurchase(new PurchaseEventArgs(product));   // handed over as if it had been paid
        EventTest.LetSavesEnd();

        Assert.Equal(0, Shop.Factory.GetJinxUserInfoService().GetUserPayTimes());
        Assert.False(Shop.Factory.GetJinxRoleService().IsNoADsFreeCoin());
        Assert.False(JinxServerStandIn.Paid("StandIn.999999"));
        Shop.NoException(home);
    }
}
