using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game's jobs that run through an SDK stand-in reach their result on the stand-in's answer.
public class SdkTests
{
    // On the home page, the ads SDK that the start initialised (SC_Load's GameEntranceAndInitAD) is asked for a
    // rewarded ad, as a watch-ad button asks it: no network has an ad, so the failure callback runs and never the reward.
    [Fact]
    public void RewardedAdWithNoAdFromAnyNetworkRunsTheFailureCallbackAndNeverTheReward()
    {
        using var home = TestGame.Home();
        int rewards = 0;
        var failures = new List<string>();
        SDKADTotalManager.sharedInstance.ShowAd(() => rewards++, failures.Add, ADWeiZhi.FreeCoin);
        EngineLoop.RunFor(10f);   // MAX waits 5 s for an ad, then hands on; no ad network is left

        Assert.Single(failures);
        Assert.Equal(0, rewards);
        Assert.False(MyButton.isFreeze);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // The home's arrival popup queue for a player whose rating prompt is due (the reward page the arrival showed
    // allows it), on the home scene's next load (HomePopupControl_HomeToHome, in the table HomePopupOrder_Home's order),
    // on the build's channel, Google Play: the in-app review flow is asked for; with no Play Store it fails and the network
    // tip shows. The prompt counts as pushed.
    [Fact]
    public void HomeRatingPromptOnTheGooglePlayBuildAsksForTheReviewFlowAndWithoutPlayStoreShowsTheNetworkTip()
    {
        using var home = TestGame.Home();
        var grade = JinxPushNotificationService.SharedJinxPushNotificationService;
        grade.SetGradeIsPushed(false);   // the last prompt was long ago
        grade.SetGradeCanPushInHome(true);
        Assert.True(HomePopupControl.S_CanOpenHaoPingWindow);   // the arrival's reward page closed

        MgrLoadScene.instance.GoHomeScene();   // the home scene loads again, as the home's pages that go home load it
        Assert.True(TestGame.Wait(() => JinxCommonPopup.jinxCommonPopupInstance != null
            && PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner").activeSelf));   // the review request fails with PlayStoreNotFound
        var tip = PageWiring.Get<GameObject>(JinxCommonPopup.jinxCommonPopupInstance, "simplePopupContiner");
        Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"), tip.GetComponentInChildren<UILabel>().text);
        Assert.True(grade.GetGradeIsPushed());
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }

    // A Russian player's purchase (as the market's no-ads gift buys it) first asks the way to pay
    // (UI/PayWayPopupWindow); the store's way goes to the store, which answers unpaid: the failure callback runs and
    // nothing is paid.
    [Fact]
    public void ARussianPlayersPurchaseAsksTheWayToPayAndTheUnpaidStoreGrantsNothing()
    {
        using var home = TestGame.Home();
        var factory = JinxServiceFactory.SharedJinxServiceFactory();
        factory.GetGameDataLocal().SetPlayerLanguage("Russian");
        try
        {
            string paid = null, failed = null;
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB("NoAdHeJi", msg => paid = msg, msg => failed = msg);
            Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<JinxPayPopupWindow>() != null, 60));
            var window = Object.FindObjectOfType<JinxPayPopupWindow>();
            Assert.True(window.gameObject.activeSelf);
            Assert.Null(failed);   // nothing asked of the store yet

            PageWiring.Tap(window, "ClickWeChatPay");   // the first way: the store
            Assert.True(EngineLoop.RunUntil(() => failed != null, 600));
            Assert.Null(paid);
            Assert.Equal("NoAdHeJi", failed);
            Assert.Equal(0, factory.GetJinxUserInfoService().GetUserPayTimes());
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally { factory.GetGameDataLocal().SetPlayerLanguage("English"); }
    }
}
