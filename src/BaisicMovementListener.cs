/// <summary>
/// BasicMovement 的动作事件监听（左右移动、下落、落地、翻滚、攀爬、踩踏结束等）
/// </summary>
public interface BaisicMovementListener
{
    /// <summary>
    /// Every member is a parameterless void hook, so listeners receive no data about the movement.
    /// </summary>
    void TurnOver();

    void FallStart();

    void FallOver();

    void LandOver();

    void RollOver();

    void ClimbOver();

    void JumpClimax();

    void TreadOver();

    void ClimbStatusDefeult();
}
