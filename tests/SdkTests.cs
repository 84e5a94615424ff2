using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Issue 9: the game's jobs that run through an SDK stand-in reach their result on the stand-in's answer.
public class SdkTests
{
    [Fact]
    public void RewardedAdWithNoAdFromAnyNetworkRunsTheFailureCallbackAndNeverTheReward()
    {
        TestGame.LoadTables();
        PageWiring.CommonPopup();
        // The gate server's answer: try GroMore first, then MAX.
        GameGate.sharedInstance._ParseByStr("{\"adsrwdorder\":\"GroMore;Max\",\"adsinstlorder\":\"Max\"}", false);
        SDKADTotalManager.sharedInstance.Init();
        EngineLoop.RunFor(1f);   // MAX initialises; its first rewarded ad fails to load (no fill)

        int rewards = 0;
        var failures = new List<string>();
        SDKADTotalManager.sharedInstance.ShowAd(() => rewards++, failures.Add, ADWeiZhi.FreeCoin);
        EngineLoop.RunFor(10f);   // MAX waits 5 s for an ad, then hands on; no ad network is left

        Assert.Single(failures);
        Assert.Equal(0, rewards);
        Assert.False(MyButton.isFreeze);
    }

    // The home's rating popup (JinXHomeUiController's popup queue, HomePopupWindowType.HaoPing) on the build's channel,
    // Google Play: the in-app review flow is asked for; with no Play Store it fails and the network tip shows. The
    // prompt counts as pushed.
    [Fact]
    public void HomeRatingPromptOnTheGooglePlayBuildAsksForTheReviewFlowAndWithoutPlayStoreShowsTheNetworkTip()
    {
        PageWiring.Launch();
        TestGame.SignIn();
        UILabel tip = PageWiring.CommonPopup();
        var home = new GameObject("JinXHomeUiController").AddComponent<JinXHomeUiController>();   // the home scene's controller
        EngineLoop.Frame();
        var grade = JinxPushNotificationService.SharedJinxPushNotificationService;
        Assert.False(grade.GetGradeIsPushed());

        PageWiring.Tap(home, "PopupWindow", HomePopupWindowType.HaoPing, (System.Action)null);
        EngineLoop.Frames(5);   // the review request fails with PlayStoreNotFound

        Assert.True(tip.transform.parent.gameObject.activeSelf);
        Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("JinxCommonPopup_SimplePopup_CheckNetWork"), tip.text);
        Assert.True(grade.GetGradeIsPushed());
    }
}
