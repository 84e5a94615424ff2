/// <summary>
/// Declares item data with an ID, detail type, unlock config and a settable owned flag.
/// </summary>
public interface ILuFeiBaseData
{
    string GoodListID { get; }
    LuFeiDetailType DetailType { get; }
    ItemUnlockConfig UnlockConfig { get; }
    bool IsOwn { get; set; }
}
