using UnityEngine;
using Xunit;

// Rules of the game's jobs that rest on its shared enums.
public class GameRulesTests
{
    // Fever/normal attack slow-motion: the kind of attack decides how fast the game runs until it is normalised.
    [Fact]
    public void AttackTypeChoosesTheTimeScaleUntilNormalised()
    {
        EngineLoop.Reset();
        var manager = new GameObject("TimeScale").AddComponent<NormalAttackTimeScaleManerger>();
        EngineLoop.Frame();

        manager.SetTimeScaleToFast(AttackType.JUMP_ATTACK);
        Assert.Equal(2f, Time.timeScale);
        manager.SetTimeScaleToFast(AttackType.LEFTRIGHTATTACK);
        Assert.Equal(2.5f, Time.timeScale);
        manager.SetTimeScaleToFast(AttackType.AOE);
        Assert.Equal(1f, Time.timeScale);

        manager.SetTimeScaleToFast(AttackType.ROLL_ATTACK);
        manager.NormalizedTimeScale();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(manager.isChangeSpeed);
    }
}
