/// <summary>
/// BasicMovement 的移动条件（玩家和怪物各自实现）
/// </summary>
public interface BacicMovementStrategy
{
    bool GetCanEnterChildRoadPoint();

    bool GetIsCanLerpToMid();

    bool GetIsCanLerpToGroundLevel();

    bool GetIsCanUpdatePostion();

    /// <summary>true 为玩家的移动方式</summary>
    bool GetMovementType();
}
