/// <summary>
/// Declares one check of whether an object, given by name, needs enabling.
/// </summary>
public interface IObjectEnableStrategy
{
    bool GetIsNeedEnable(string objName);
}
