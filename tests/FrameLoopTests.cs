/*
 * Drives ToolScript's delayed calls and coroutines with EngineLoop's simulated frames, resetting
 * the loop before each test.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game's own helpers run on the engine's frame loop: ToolScript's delayed calls and coroutines.
public class FrameLoopTests
{
    [Fact]
    public void ToolScriptRunsADelayedCallItsNumberOfTimesThenDropsIt()
    {
        EngineLoop.Reset();
        int calls = 0;
        ToolScript.Invoke(() => calls++, 0.5f, 2);
        // Nine 0.05 s steps reach 0.45 s, short of the 0.5 s delay; the next 0.1 s crosses it.
        EngineLoop.RunFor(0.45f, 0.05f);
        Assert.Equal(0, calls);
        EngineLoop.RunFor(0.1f, 0.05f);
        Assert.Equal(1, calls);
        // Two more seconds leave room for further calls, yet the count stops at the given 2.
        EngineLoop.RunFor(2f, 0.05f);
        Assert.Equal(2, calls);
    }

    [Fact]
    public void ToolScriptCoroutineWaitsAndOutlivesASceneChange()
    {
        EngineLoop.Reset();
        var steps = new List<float>();
        IEnumerator Steps()
        {
            steps.Add(Time.time);
            yield return new WaitForSeconds(1f);
            steps.Add(Time.time);
        }
        ToolScript.TempStartCoroutine(Steps());
        Assert.Single(steps);
        SceneManager.LoadSceneAsync("SC_Home");
        EngineLoop.RunFor(1.5f, 0.1f);
        Assert.Equal("SC_Home", SceneManager.GetActiveScene().name);
        Assert.Equal(2, steps.Count);
        // The upper bound allows for the 0.1 s frame step.
        Assert.InRange(steps[1] - steps[0], 1f, 1.15f);
    }
}
