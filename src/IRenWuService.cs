/// <summary>
/// Declares progress updates by target type, with counts passed as strings, in add and refresh-max
/// forms, each also offered as an ARound variant.
/// </summary>
public interface IRenWuService
{
    void AddRenWuJinDu(RenWuTargetType targetType, string addCount);
    void RefreshMaxRenWuJinDu(RenWuTargetType targetType,string maxCount);
    void AddRenWuJinDuARound(RenWuTargetType targetType, string addCount);
    void RefreshMaxRenWuJinDuARound(RenWuTargetType targetType, string maxCount);
}
