using System.Reflection;
using UnityEngine;
using Xunit;

// The game's own UI and service framework (BrireRel): a view model shown and hidden over its view,
// and a service singleton.
public class FrameworkTests
{
    [Fact]
    public void PreGameBuffPanelHidesItselfOnInitThenShowsAChosenBuff()
    {
        EngineLoop.Reset();
        var go = new GameObject("SaiQianBuff");
        go.SetActive(false);
        var model = go.AddComponent<GameSaiQianBuffViewModel>();
        var view = go.GetComponent<GameSaiQianBuffView>();
        var sprites = new UISprite[5];
        string[] fields = { "SprScoreUp", "SprPerfectUp", "SprhealthUp", "SprCoinUp", "SprATKUp" };
        for (int i = 0; i < fields.Length; i++)
        {
            sprites[i] = new GameObject(fields[i]).AddComponent<UISprite>();
            sprites[i].transform.SetParent(go.transform);
            PageWiring.Set(view, fields[i], sprites[i]);
        }

        // The battle UI switches the panel on; its OnInite greys every buff out and hides the panel: off the screen, still
        // active, so that a view model's init over several frames goes on.
        go.SetActive(true);
        Assert.True(go.activeSelf);
        Assert.Equal(10000, go.transform.localPosition.x);
        Assert.All(sprites, s => Assert.False(s.gameObject.activeSelf));
        Assert.All(sprites, s => Assert.Equal(0.49803922f, s.alpha));

        model.SetPreToolBuffState(JINX_TOOL_TYPE.ATK_UP, true);
        model.ShowView();
        Assert.Equal(Vector3.zero, go.transform.localPosition);
        Assert.True(sprites[4].gameObject.activeSelf);
        Assert.Equal(1f, sprites[4].alpha);
        Assert.False(sprites[0].gameObject.activeSelf);

        model.HideView();
        Assert.Equal(10000, go.transform.localPosition.x);
    }

    [Fact]
    public void ServiceSingletonIsMadeOnceAndInitialisedOnce()
    {
        var service = UserReturnEventConfigService.ShareSingleTon;
        Assert.Same(service, BrireRel.SingleTon<UserReturnEventConfigService>.ShareSingleTon);
        var shanZhiIds = service.GetSignShanZhiIdConfigs();
        Assert.Equal(new[] { 82, 67, 72 }, shanZhiIds);
        Assert.Equal(1800, service.GetSignRewardCount(7));

        // A second InitService (as JinxServiceFactory calls it) does not build the configs again.
        service.InitService();
        Assert.Same(shanZhiIds, service.GetSignShanZhiIdConfigs());
    }
}
