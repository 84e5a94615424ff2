using System.Reflection;
using UnityEngine;
using Xunit;

// DOTween drives the game's tweens on the frame loop: TweenLocalPosTool moves its object from a start point to a
// target with three DOTween tweens (one an axis, each on its own curve and time) after its delay, and runs its
// onFinished delegates once all three have completed.
public class TweenTests
{
    [Fact]
    public void TweenLocalPosToolMovesItsObjectToTheTargetThenRunsOnFinishedOnce()
    {
        EngineLoop.Reset();
        Transform start = new GameObject("Start").transform, target = new GameObject("Target").transform;
        start.position = new Vector3(1f, 1f, 1f);
        target.position = new Vector3(4f, -2f, 7f);
        var item = new GameObject("Item");
        item.SetActive(false);
        var tool = item.AddComponent<TweenLocalPosTool>();
        PageWiring.Set(tool, "StartTransform", start);
        PageWiring.Set(tool, "TagetTransform", target);
        PageWiring.Set(tool, "DelayTimes", 0.5f);
        PageWiring.Set(tool, "TargetXTran", new TweenTransFromData { TweenTimes = 1f });
        PageWiring.Set(tool, "TargetYTran", new TweenTransFromData { TweenTimes = 0.25f });
        PageWiring.Set(tool, "TargetZTran", new TweenTransFromData { TweenTimes = 1f });
        int finished = 0;
        tool.onFinished.Add(new EventDelegate(() => finished++));

        item.SetActive(true);
        EngineLoop.RunFor(0.5f);
        Assert.Equal(start.position, item.transform.position);
        EngineLoop.RunFor(0.5f);
        Vector3 halfway = item.transform.position;
        Assert.InRange(halfway.x, 2f, 3f);
        Assert.Equal(-2f, halfway.y);
        Assert.Equal(0, finished);
        EngineLoop.RunFor(1f);
        Assert.Equal(new Vector3(4f, -2f, 7f), item.transform.position);
        Assert.Equal(1, finished);
    }
}
