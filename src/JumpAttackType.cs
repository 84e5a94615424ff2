/// <summary>
/// Three positions valued UP = 0, MIDDLE = 1, Down = 2.
/// </summary>
public enum JumpAttackType
{
    UP = 0,
    MIDDLE,
    Down
}
