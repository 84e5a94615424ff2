using JinxServer;
using PreviewLabs;
using SDKPurchase;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Job 10: the game's purchase flow (JinxBillingService over SDKUnityIAP and its receipt check), the store answering
// unpaid unless a test approves the purchase.
public class PurchaseTests
{
    [Fact]
    public void BuyingAProductWithoutPaymentRunsTheFailureCallbackAndGrantsNothing()
    {
        var factory = Shop.NewPlayer();
        PageWiring.CommonPopup();   // the scene's common popup, which the purchase flow reports through

        string paid = null, failed = null;
        JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB("NoAdHeJi", msg => paid = msg, msg => failed = msg);   // as JinxMarketNoAdGiftUIViewModel buys
        EngineLoop.RunUntil(() => failed != null);

        Assert.Null(paid);
        Assert.Equal("NoAdHeJi", failed);
        Assert.Equal(0, factory.GetJinxUserInfoService().GetUserPayTimes());
        Assert.False(factory.GetGameStatisticsService().GetPlayerIsPayRealMoney());
    }

    // Job 41's no-ads gift bought on the market's page and paid in the store: the store's receipt validates, the game
    // server finds the transaction new, the page grants the gift (kept by the reward keeper until its page hands it out),
    // the player's pay times count it and the game's servers record the transaction.
    [Fact]
    public void AnApprovedPurchaseFromAShopPageGrantsTheGoodsCountsThePaymentAndTheServerRecordsIt()
    {
        var factory = Shop.NewPlayer();
        PageWiring.CommonPopup();
        EventTest.RewardKeeper();
        var gift = Shop.View<JinxMarketNoAdGiftUIViewModel>();

        StandInStore.Approve("NoAdHeJi");
        PageWiring.Tap(gift, "ClickBuyButton");
        Assert.True(TestGame.Wait(() => factory.GetJinxUserInfoService().GetUserPayTimes() == 1));

        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<ChestPlayingUIController>() is { } page
            && PageWiring.Get<GameObject>(page, "resultInfo").activeSelf));   // the reward page shows the last, the others are kept
        Assert.Equal("noadsfreecoin,1/noadsrebirth,1", SunnyPlayerPrefs.GetString(chestPlayingUIManager.GIVE_REWARD_LIST));
        Assert.True(factory.GetGameStatisticsService().GetPlayerIsPayRealMoney());
        string transaction = SDKUnityIAP.shareInstance.GetProduct("NoAdHeJi").transactionID;
        Assert.True(TestGame.Wait(() => JinxServerStandIn.Paid(transaction)));
        EventTest.LetSavesEnd();
        AlneNorADManager.SetisOpenChest(false);   // as the reward page (UI/chestPlayingController, not in the tree) closes
    }

    // A receipt the store never issued (a forged transaction) for the purchase in progress fails the receipt check:
    // nothing is granted and the game's servers record nothing.
    [Fact]
    public void AReceiptTheStoreDidNotIssueIsRefusedAndGrantsNothing()
    {
        var factory = Shop.NewPlayer();
        PageWiring.CommonPopup();
        string paid = null;
        JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB("NoAdHeJi", msg => paid = msg);
        Product product = SDKUnityIAP.shareInstance.GetProduct("NoAdHeJi");
        product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"StandIn.999999\",\"Payload\":\"NoAdHeJi\"}";

        SDKUnityIAP.shareInstance.ProcessPurchase(new PurchaseEventArgs(product));   // handed over as if it had been paid
        EventTest.LetSavesEnd();

        Assert.Null(paid);
        Assert.Equal(0, factory.GetJinxUserInfoService().GetUserPayTimes());
        Assert.False(JinxServerStandIn.Paid("StandIn.999999"));
    }
}
