using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using BrireRel;
using PreviewLabs;
using UnityEngine;
using Xunit;

// Job 77: notch-safe layouts on tall screens, the player's own offset, the dark / light / colour UI theme.
public class ScreenAdaptationTests
{
    [Fact]
    public void OnATallScreenThePagesMoveTheirEdgesInAndKeepThePlayersOffset()
    {
        EngineLoop.Reset();
        Screen.height = 2340;   // a 19.5:9 phone
        PlayerPrefs.DeleteKey("K_SP_GDO");
        try
        {
            Transform top, bottom;
            IpxShiPeiBase Page()
            {
                var go = new GameObject("Page");
                go.SetActive(false);
                var page = go.AddComponent<IpxShiPeiBase>();
                top = new GameObject("Top").transform;
                bottom = new GameObject("Bottom").transform;
                top.SetParent(go.transform, false);
                bottom.SetParent(go.transform, false);
                PageWiring.Set(page, "JiaHighShiPeiList", new List<IpxShiPeiData> { new IpxShiPeiData { ShiPeiZhuJian = top } });
                PageWiring.Set(page, "JianHighShiPeiList", new List<IpxShiPeiData> { new IpxShiPeiData { ShiPeiZhuJian = bottom } });
                ContentPlaceholders.Fill(page);
                go.SetActive(true);
                EngineLoop.Frame();
                return page;
            }
            IpxShiPeiBase first = Page();
            // 640/1080*2340 = 1386.7 units high for the 1136 laid out: half the difference, less the notch's 45
            Assert.Equal(80.33f, top.localPosition.y, 2);
            Assert.Equal(-80.33f, bottom.localPosition.y, 2);

            var window = new GameObject("ShiPeiSetting").AddComponent<ShiPeiControlWindow>();
            PageWiring.Set(window, "ShiPeiBase", first);
            ContentPlaceholders.Fill(window);
            window.ShowShiPeiWindow(null);
            PageWiring.Get<UISlider>(window, "SliderGaoDuShiPei").value = 0.5f;   // the player drags the slider half way
            window.OnGaoDuSliderValueChange();
            Assert.Equal(97.83f, top.localPosition.y, 2);
            PageWiring.Tap(window, "ComfirmShiPei");

            Page();   // a page opened later takes the kept offset
            Assert.Equal(97.83f, top.localPosition.y, 2);
            Assert.Equal(-97.83f, bottom.localPosition.y, 2);
        }
        finally
        {
            Screen.height = 1920;
            PlayerPrefs.DeleteKey("K_SP_GDO");
        }
    }

    [Fact]
    public void TheThemeButtonCyclesTheThemeItsWidgetsFollowAndTheChoiceIsKept()
    {
        TestGame.LoadTables();
        DarkLightTool.SetDarkOrLight(UIColorType.Dark);
        var widget = new GameObject("Widget");
        widget.SetActive(false);
        var tool = ContentPlaceholders.Fill(widget.AddComponent<GameObjectDarkLightTool>());
        widget.SetActive(true);
        var buttons = ContentPlaceholders.Fill(new GameObject("CommonBtnList").AddComponent<CommonBtnList>());
        buttons.InitBtnList();
        buttons.SetBtnFun(null, null, null, null, null, null, null, null, null, null);
        var themeButton = PageWiring.Get<SettingButtonItemBase>(buttons, "DarkLightBtn");
        var language = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
        Assert.True(PageWiring.Get<GameObject>(tool, "darkMode").activeSelf);

        PageWiring.Tap(themeButton, "OnClickBtn");
        Assert.True(PageWiring.Get<GameObject>(tool, "lightMode").activeSelf);
        Assert.False(PageWiring.Get<GameObject>(tool, "darkMode").activeSelf);
        Assert.Equal(language.GetLanguage("LightModeName"), PageWiring.Get<UILabel>(themeButton, "ButtonName").text);
        Assert.True(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().TryGetDarkOrLightMode(out UIColorType kept));
        Assert.Equal(UIColorType.Light, kept);   // what the gate applies on the way home at the next start

        PageWiring.Tap(themeButton, "OnClickBtn");   // colour: shown with the light widgets
        Assert.True(PageWiring.Get<GameObject>(tool, "lightMode").activeSelf);
        PageWiring.Tap(themeButton, "OnClickBtn");   // and round to dark
        Assert.True(PageWiring.Get<GameObject>(tool, "darkMode").activeSelf);
        Assert.Equal(language.GetLanguage("DarkModeName"), PageWiring.Get<UILabel>(themeButton, "ButtonName").text);
    }
}

// Job 78: a link that opens the game takes the home to the page it names; the player's country looked up by IP.
public class DeepLinkAndLocationTests
{
    // The device hands the app a link it was opened with.
    static void OpenLink(string url) =>
        ((Action<string>)typeof(Application).GetField("deepLinkActivated", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))?.Invoke(url);

    [Fact]
    public void ALinkTakesTheHomeToThePageItNamesOrSaysThePageIsLocked()
    {
        PageWiring.Launch();
        DeepLinkManager.InitDeepLinkManager();   // as the loading scene does
        UILabel tip = PageWiring.CommonPopup();
        new GameObject("JinXHomeUiController", typeof(JinXHomeUiController));   // the home scene's controller
        EngineLoop.Frame();
        bool battle = false;
        ulong observer = NotificationCenter.DefaultCenter.AddObserver(JinXNotificationConstant.JINX_CHOOSEGAME_BTH, () => battle = true);
        try
        {
            OpenLink("jinx://open?jumpway=Battle");
            Assert.True(battle);   // the mode choice opens

            OpenLink("jinx://open?jumpway=HeiDong");   // the role page is not unlocked yet
            Assert.Equal(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HuoDongLocked"), tip.text);
        }
        finally { NotificationCenter.DefaultCenter.RemoveObserver(observer); }
    }

    [Fact]
    public void TheCountryLookedUpByIpSetsThePlayersMarketAndAFailedLookupLeavesItUnknown()
    {
        EngineLoop.Reset();
        using var outside = new OutsideService((path, form) =>
            path == "/checkip/" ? "203.0.113.9\n" : path == "/ipinfo/203.0.113.9/json" ? "{\"country\":\"JP\"}" : null);
        Environment.SetEnvironmentVariable("JINX_IPINFO_URL", outside.Url + "ipinfo/");
        try
        {
            Environment.SetEnvironmentVariable("JINX_CHECKIP_URL", outside.Url + "nothing/");   // the lookup fails
            UserLocation.CheckLocation();
            EngineLoop.RunUntil(() => { Thread.Sleep(1); return false; }, 120);
            Assert.Equal(CountryLevel.Unknown, UserLocation.CountryLevel);

            Environment.SetEnvironmentVariable("JINX_CHECKIP_URL", outside.Url + "checkip/");
            UserLocation.CheckLocation();
            Assert.True(EngineLoop.RunUntil(() => { Thread.Sleep(1); return UserLocation.CountryLevel != CountryLevel.Unknown; }, 3000));
            Assert.Equal(CountryLevel.A, UserLocation.CountryLevel);   // Japan: a main market
        }
        finally
        {
            Environment.SetEnvironmentVariable("JINX_CHECKIP_URL", null);
            Environment.SetEnvironmentVariable("JINX_IPINFO_URL", null);
        }
    }
}

// Job 73: local push notifications: the home page starts the service, and its check schedules the comeback
// notifications once (the seven-day one six days on at 8 PM, one each evening for 35 days) and the daily noon one
// each time, on the device's notification system.
public class PushNotificationTests
{
    [Fact]
    public void TheHomesCheckSchedulesTheComebackNotificationsOnceAndTheDailyOneEachTime()
    {
        TestGame.LoadTables();
        SunnyPlayerPrefs.DeleteAll();
        var push = JinxPushNotificationService.SharedJinxPushNotificationService;
        push.Init();   // as the home page's start
        push.CheckPushNotificationAndGrade();   // and its check before the popups
        var scheduled = Unity.Notifications.Android.AndroidNotificationCenter.Scheduled;
        DateTime today = DateTime.Now.Date;

        var sevenDays = scheduled[JinxPushNotificationService.SEVEN_DAYS_PUSH];
        Assert.Equal("PushNotification_Seven_Day_Push_Title", sevenDays.Title);
        Assert.Equal(today.AddDays(6).AddHours(20), sevenDays.FireTime, TimeSpan.FromSeconds(2));
        Assert.Equal(today.AddDays(35).AddHours(21), scheduled[JinxPushNotificationService.DORIS_LOVE_PUSH_DAYS_35].FireTime, TimeSpan.FromSeconds(2));
        var noon = scheduled[JinxPushNotificationService.Everyday_MIDDAY_Tishi_PUSH];
        Assert.Equal(today.AddDays(1).AddHours(12.5), noon.FireTime, TimeSpan.FromSeconds(2));
        Assert.Equal(TimeSpan.FromDays(1), noon.RepeatInterval);

        push.CancelActiveLocalNotification(JinxPushNotificationService.SEVEN_DAYS_PUSH);
        push.CancelActiveLocalNotification(JinxPushNotificationService.Everyday_MIDDAY_Tishi_PUSH);
        push.CheckPushNotificationAndGrade();   // the home's next check
        Assert.False(scheduled.ContainsKey(JinxPushNotificationService.SEVEN_DAYS_PUSH));
        Assert.True(scheduled.ContainsKey(JinxPushNotificationService.Everyday_MIDDAY_Tishi_PUSH));
    }
}
