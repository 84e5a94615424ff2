using UnityEngine;
using Xunit;

// Rules of a run: how the monsters on the road move.
public class RunTests
{
    // A monster prefab's shape as Monster.Awake reads it: the model (its movement and three triggers),
    // a second child, and the central pivot whose model holds the animator.
    static T NewMonster<T>(string name) where T : Monster
    {
        var root = new GameObject(name);
        var model = new GameObject("model");
        model.transform.SetParent(root.transform);
        model.AddComponent<BasicMovement>();
        for (int i = 0; i < 3; i++)
        {
            var trigger = new GameObject("trigger" + i);
            trigger.transform.SetParent(model.transform);
            trigger.AddComponent<BoxCollider>();
        }
        new GameObject("shadowRoot").transform.SetParent(root.transform);
        var pivot = new GameObject("centralPivot");
        pivot.transform.SetParent(root.transform);
        var pivotModel = new GameObject("pivotModel");
        pivotModel.transform.SetParent(pivot.transform);
        pivotModel.AddComponent<Animator>();
        root.AddComponent<MonsterAnimationController>();
        return root.AddComponent<T>();
    }

    // The monster listens to its own movement (Awake), and its movement strategy (the one Monster.Start sets)
    // keeps a standing monster in place, lets a fleeing one move, and lets one fallen to its death fall on.
    [Fact]
    public void AThiefStandingStillHoldsItsPlaceUntilItRunsAndOneFallenToDeathDoesNotLandAgain()
    {
        EngineLoop.Reset();
        var thief = NewMonster<ThiefMonster>("E_N_TC01");
        var movement = thief.transform.GetChild(0).GetComponent<BasicMovement>();
        Assert.Contains(thief.GetComponent<MonsterBasicMovementListener>(), movement.GetBaisicMovementListener());
        movement.SetBasicMovementStrategy(thief.gameObject.AddComponent<MonsterBasicMovementStrategy>());
        BacicMovementStrategy strategy = movement.GetBacicMovementStrategy();

        thief.mosterState = MonsterState.IDEL;
        Assert.False(strategy.GetIsCanUpdatePostion());
        thief.mosterState = MonsterState.SCARERUN;
        Assert.True(strategy.GetIsCanUpdatePostion());

        Assert.True(strategy.GetIsCanLerpToGroundLevel());
        thief.isfalldie = true;
        Assert.False(strategy.GetIsCanLerpToGroundLevel());
    }
}
