/// <summary>
/// Tag list that binds ItemTag values to HeiDongRewardRewardTypeTag items.
/// </summary>
public class HeiDongRewardRewardTypeTagList : HeiDongRewardTagListBase<ItemTag, HeiDongRewardRewardTypeTag>
{
}
