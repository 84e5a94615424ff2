/// <summary>
/// Three outcomes with explicit values: Normal = 0, Lucky = 1, Miss = 2.
/// </summary>
public enum JXDGDaoGuangType
{
    Normal = 0,
    Lucky,
    Miss
}
