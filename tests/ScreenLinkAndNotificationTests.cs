using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using BrireRel;
using JinxServer;
using PreviewLabs;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Notch-safe layouts on tall screens: the settings page's adaptation window (UI/ShiPeiKongZhiQi) keeps the player's
// own offset; the dark / light / colour UI theme, asked once on the home page (PrimitiveObjects/DarkLightChoose) and kept.
public class ScreenAdaptationTests
{
    [Fact]
    public void OnATallScreenTheAdaptationWindowKeepsThePlayersOffset()
    {
        Screen.height = 2340;   // a 19.5:9 phone
        PlayerPrefs.DeleteKey("K_SP_GDO");
        try
        {
            using var home = TestGame.Home();
            ShiPeiControlWindow Open()
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowShiPeiSettingWindow(null);   // as the settings page's button
                ShiPeiControlWindow window = null;
                Assert.True(TestGame.Wait(() => (window = Object.FindObjectOfType<ShiPeiControlWindow>()) != null));
                return window;
            }
            ShiPeiControlWindow first = Open();
            UISlider height = PageWiring.Get<UISlider>(first, "SliderGaoDuShiPei");
            Assert.Equal(0f, height.value);
            height.value = 0.5f;   // the player drags the slider half way
            first.OnGaoDuSliderValueChange();
            PageWiring.Tap(first, "ComfirmShiPei");
            EngineLoop.Frame();
            Assert.Equal(17.5f, IpxConfigData.GetShiPeiGaoDuOffset(), 2);   // half of the 35 units the window allows

            Assert.Equal(0.5f, PageWiring.Get<UISlider>(Open(), "SliderGaoDuShiPei").value, 2);   // opened again: the kept offset
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally
        {
            Screen.height = 1920;
            PlayerPrefs.DeleteKey("K_SP_GDO");
        }
    }

    // The new player's arrival asks for the theme, the offered one marked; the player taps the Color option, whose mark
    // alone shows, and confirms it: kept, and not asked again.
    [Fact]
    public void TheHomeAsksForTheThemeAndKeepsTheOneThePlayerPicks()
    {
        GameStatisticsService statistics = null;
        using var home = TestGame.Home(() =>
        {
            statistics = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
            Assert.False(statistics.TryGetDarkOrLightMode(out _));   // not chosen yet: the new player's arrival asks
            var window = Object.FindObjectOfType<DarkLightChooseWindow>();
            GameObject Mark(UIColorType option) => window.transform.Find(option + "/Mark").gameObject;
            Assert.True(Mark(DarkLightTool.mColorType.Value).activeSelf);   // the offered theme marked
            window.transform.Find("Color").GetComponent<MyButton>().SendMessage();
            Assert.True(Mark(UIColorType.Color).activeSelf);
            Assert.False(Mark(UIColorType.Dark).activeSelf || Mark(UIColorType.Light).activeSelf);
        });   // the player confirms it
        try
        {
            Assert.True(statistics.TryGetDarkOrLightMode(out UIColorType kept));   // what the arrival's check reads: not asked again
            Assert.Equal(UIColorType.Color, kept);
            Assert.Equal(UIColorType.Color, DarkLightTool.mColorType.Value);
            Assert.Null(Object.FindObjectOfType<DarkLightChooseWindow>());   // the returning arrival did not ask
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally { DarkLightTool.SetDarkOrLight(UIColorType.Dark, false); }   // the next test's process starts with the default
    }
}

// A link that opens the game takes the home page to the page it names; the player's country, looked up by IP at the
// start (the address echo and the country lookup of the server stand-in), sets the player's market.
public class DeepLinkAndLocationTests
{
    // The device hands the app a link it was opened with.
    static void OpenLink(string url) =>
        ((Action<string>)typeof(Application).GetField("deepLinkActivated", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))?.Invoke(url);

    [Fact]
    public void ALinkTakesTheHomeToThePageItNamesOrSaysThePageIsLocked()
    {
        using var home = TestGame.Home();
        UILabel tip = JinxCommonPopup.jinxCommonPopupInstance.transform.Find("simplePopupContiner").GetComponentInChildren<UILabel>(true);
        bool battle = false;
        ulong observer = NotificationCenter.DefaultCenter.AddObserver(JinXNotificationConstant.JINX_CHOOSEGAME_BTH, () => battle = true);
        try
        {
            OpenLink("jinx://open?jumpway=Battle");
            Assert.True(battle);   // the mode choice opens

            OpenLink("jinx://open?jumpway=HeiDong");   // the role page is not unlocked yet
            Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HuoDongLocked"), tip.text);
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally { NotificationCenter.DefaultCenter.RemoveObserver(observer); }
    }

    // The app started with a link (JINX_LAUNCH_URL, Application.absoluteURL): the next launch's arrival opens its page.
    [Fact]
    public void AStartWithALinkOpensThePageItNames()
    {
        using var home = TestGame.Home();
        Environment.SetEnvironmentVariable("JINX_LAUNCH_URL", "jinx://open?jumpway=Battle");
        ulong observer = 0;
        try
        {
            TestGame.Relaunch();
            bool battle = false;
            observer = NotificationCenter.DefaultCenter.AddObserver(JinXNotificationConstant.JINX_CHOOSEGAME_BTH, () => battle = true);
            Assert.True(EngineLoop.RunUntil(() => { HostPlayer.Tap(); return battle; }, 1800));   // the mode choice opens
            Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
        }
        finally
        {
            Environment.SetEnvironmentVariable("JINX_LAUNCH_URL", null);
            NotificationCenter.DefaultCenter.RemoveObserver(observer);
        }
    }

    [Fact]
    public void TheCountryLookedUpByIpAtTheStartSetsThePlayersMarket()
    {
        // this machine's address, as the address echo sees it, is in Japan: a main market
        using var home = TestGame.Home(onServer: () => JinxServerStandIn.RegisterCountry("127.0.0.1", "JP"));
        Assert.True(EngineLoop.RunUntil(() => { Thread.Sleep(1); return UserLocation.CountryLevel == CountryLevel.A; }, 3000));
    }
}

// Local push notifications: the home's arrival starts the service, and its check schedules the comeback
// notifications once (the seven-day one six days on at 8 PM, one each evening for 35 days) and the daily noon one each
// time, on the device's notification system, with their texts.
public class PushNotificationTests
{
    [Fact]
    public void TheHomesCheckSchedulesTheComebackNotificationsOnceAndTheDailyOneEachTime()
    {
        Unity.Notifications.Android.AndroidNotificationCenter.CancelAllNotifications();   // none on the device yet
        using var home = TestGame.Home();
        var push = JinxPushNotificationService.SharedJinxPushNotificationService;
        var scheduled = Unity.Notifications.Android.AndroidNotificationCenter.Scheduled;
        DateTime today = DateTime.Now.Date;

        var sevenDays = scheduled[JinxPushNotificationService.SEVEN_DAYS_PUSH];
        Assert.Equal("A week without you", sevenDays.Title);   // JinxLocalizationData_Notification's text
        Assert.Equal(today.AddDays(6).AddHours(20), sevenDays.FireTime, TimeSpan.FromSeconds(2));
        Assert.Equal(today.AddDays(35).AddHours(21), scheduled[JinxPushNotificationService.DORIS_LOVE_PUSH_DAYS_35].FireTime, TimeSpan.FromSeconds(2));
        var noon = scheduled[JinxPushNotificationService.Everyday_MIDDAY_Tishi_PUSH];
        Assert.Equal(today.AddDays(1).AddHours(12.5), noon.FireTime, TimeSpan.FromSeconds(2));
        Assert.Equal(TimeSpan.FromDays(1), noon.RepeatInterval);
        Assert.Equal("Take a break and beat your best score.", noon.Text);

        push.CancelActiveLocalNotification(JinxPushNotificationService.SEVEN_DAYS_PUSH);
        push.CancelActiveLocalNotification(JinxPushNotificationService.Everyday_MIDDAY_Tishi_PUSH);
        MgrLoadScene.instance.GoHomeScene();   // the home's next arrival checks again
        Assert.True(TestGame.Wait(() => scheduled.ContainsKey(JinxPushNotificationService.Everyday_MIDDAY_Tishi_PUSH)));
        Assert.False(scheduled.ContainsKey(JinxPushNotificationService.SEVEN_DAYS_PUSH));
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}
