/*
 * Holds one exchange entry: an id, reward type and count strings that HeiDongExchangeData turns
 * into rewardType and rewardCount, a cost string, a probability string and a PinJie grade.
 */
using Newtonsoft.Json;
public class HeiDongExchangeConfig
{
    public string UniqueId;

    public string RewardTypeMi;

    public string RewardCountMi;



    public string ExchangeCost;

    public string ExchangeProbability;

    #region Set
    public ItemPinJie PinJie
    {
        get;
        set;
    }
    #endregion
}
