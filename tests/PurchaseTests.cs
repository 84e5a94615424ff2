using System.Reflection;
using SDKPurchase;
using UnityEngine;
using Xunit;

// Issue 5, job 10: the game's purchase flow (JinxBillingService over SDKUnityIAP), the store answering unpaid.
public class PurchaseTests
{
    [Fact]
    public void BuyingAProductWithoutPaymentRunsTheFailureCallbackAndGrantsNothing()
    {
        TestGame.LoadTables();
        PageWiring.CommonPopup();   // the scene's common popup, which the purchase flow reports through

        JinxBillingService billing = JinxBillingService.SharedJinxBillingService;
        Assert.True(EngineLoop.RunUntil(() => SDKUnityIAP.shareInstance.GetProduct("NoAdHeJi") != null));   // the store lists the catalog
        var user = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        int payTimes = user.GetUserPayTimes();

        string paid = null, failed = null;
        billing.YouDianDonXiRMB("NoAdHeJi", msg => paid = msg, msg => failed = msg);   // as JinxMarketNoAdGiftUIViewModel buys
        EngineLoop.RunUntil(() => failed != null);

        Assert.Null(paid);
        Assert.Equal("NoAdHeJi", failed);
        Assert.Equal(payTimes, user.GetUserPayTimes());
        Assert.False(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerIsPayRealMoney());
    }
}
