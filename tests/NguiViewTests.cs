using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's windows over the NGUI stand-in: the anti-addiction recharge tips (job 74).
public class NguiViewTests
{
    [Fact]
    public void RechargeTipsWindowShowsItsTipsAndHandsThemBackOnceWhenClosed()
    {
        EngineLoop.Reset();
        var go = new GameObject("ChongZhiTips");
        go.SetActive(false);
        var window = go.AddComponent<ChongZhiTipsWindow>();
        var autoTips = new GameObject("autoTips");
        var tips = new GameObject("tips");
        var label = new GameObject("labTips").AddComponent<UILabel>();
        autoTips.transform.SetParent(go.transform);
        tips.transform.SetParent(go.transform);
        label.transform.SetParent(tips.transform);
        // The prefab's references.
        PageWiring.Set(window, "autoTips", autoTips);
        PageWiring.Set(window, "gobjTips", tips);
        PageWiring.Set(window, "labTips", label);

        var handedBack = new List<string>();
        window.ShowChongZhiTips("Recharge limit reached today", handedBack.Add);
        Assert.True(go.activeSelf);
        Assert.True(tips.activeSelf);
        Assert.False(autoTips.activeSelf);
        Assert.Equal("Recharge limit reached today", label.text);

        // The close button's onClick names the window's method, as NGUI buttons do.
        var onClick = new List<EventDelegate> { new EventDelegate(window, "CloseWindow") };
        EventDelegate.Execute(onClick);
        EventDelegate.Execute(onClick);
        Assert.False(go.activeSelf);
        Assert.Equal(new[] { "Recharge limit reached today" }, handedBack);
    }
}
