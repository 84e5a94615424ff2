/// <summary>
/// Tag list that binds ItemPinJie values to HeiDongRewardPinJieTag items.
/// </summary>
public class HeiDongRewardPinJieTagList : HeiDongRewardTagListBase<ItemPinJie, HeiDongRewardPinJieTag>
{
}
