using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game's windows over the NGUI stand-in: the anti-addiction recharge tips.
public class NguiViewTests
{
    // The home scene's anti-addiction manager shows the recharge tips (UI/ChongZhiTips) as the channel's recharge limit
    // asks it (nothing in the tree calls it: the channel SDK does); the close button hands the tips back once.
    [Fact]
    public void RechargeTipsWindowShowsItsTipsAndHandsThemBackOnceWhenClosed()
    {
        using var home = TestGame.Home();
        var handedBack = new List<string>();
        FangChenMiManager.Instance.ShowChongZhiTips("Recharge limit reached today", handedBack.Add);
        Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<ChongZhiTipsWindow>() != null, 60));
        var window = Object.FindObjectOfType<ChongZhiTipsWindow>();
        Assert.True(PageWiring.Get<GameObject>(window, "gobjTips").activeSelf);
        Assert.False(PageWiring.Get<GameObject>(window, "autoTips").activeSelf);
        Assert.Equal("Recharge limit reached today", PageWiring.Get<UILabel>(window, "labTips").text);

        // The close button's onClick names the window's method, as NGUI buttons do.
        var onClick = new List<EventDelegate> { new EventDelegate(window, "CloseWindow") };
        EventDelegate.Execute(onClick);
        EventDelegate.Execute(onClick);
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal(new[] { "Recharge limit reached today" }, handedBack);
        Assert.True(home.Exceptions.Count == 0, string.Join("\n", home.Exceptions));
    }
}
