/// <summary>
/// Holds one exchange entry together with its list index, built either from raw values or from a
/// HeiDongExchangeConfig. Both constructors keep the RewardTypeMi and RewardCountMi strings and
/// also derive rewardType and rewardCount from them through FaLaoHuHang. ToSaveString writes the
/// entry as one comma-separated line. The two CheckXiangTong overloads compare only the type, count
/// and cost strings.
/// </summary>
public class HeiDongExchangeData : HeiDongRewardConfigBase, IRewardConfig
{
    public int Index;

    public string RewardTypeMi;

    public string RewardCountMi;


    public string ExchangeCost;

    public ItemPinJie PinJie
    {
        get;
        set;
    }

    public string rewardType
    {
        get;
        set;
    }

    public int rewardCount
    {
        get;
        set;
    }


    public HeiDongExchangeData(int index,ItemPinJie pinJie, string rewardTypeMi, string rewardCountMi, string exchangeCost)
    {
        Index = index;

        PinJie = pinJie;

        RewardTypeMi = rewardTypeMi;

        RewardCountMi = rewardCountMi;

        // The derived values are computed once, at construction; assigning RewardTypeMi or
        // RewardCountMi later does not refresh them.
        rewardType = FaLaoHuHang.JieFaLaoZi(rewardTypeMi);

        rewardCount = FaLaoHuHang.JieFaLaoZheng(rewardCountMi);

        ExchangeCost = exchangeCost;
    }

    public HeiDongExchangeData(int index, HeiDongExchangeConfig config)
    {
        Index = index;

        PinJie = config.PinJie;

        RewardTypeMi = config.RewardTypeMi;

        RewardCountMi = config.RewardCountMi;

        rewardType = FaLaoHuHang.JieFaLaoZi(RewardTypeMi);

        rewardCount = FaLaoHuHang.JieFaLaoZheng(RewardCountMi);

        ExchangeCost = config.ExchangeCost;
    }

    /// <summary>
    /// Writes the fields in the order Index, PinJie, RewardTypeMi, RewardCountMi, ExchangeCost,
    /// with PinJie formatted through its ToString; for example, index 3 gives
    /// "3,&lt;PinJie&gt;,&lt;type&gt;,&lt;count&gt;,&lt;cost&gt;".
    /// </summary>
    public string ToSaveString()
    {
        return string.Format("{0},{1},{2},{3},{4}"
            , Index, PinJie, RewardTypeMi, RewardCountMi, ExchangeCost);
    }

    public bool CheckXiangTong(HeiDongExchangeData config)
    {
        // Compares the three strings joined by commas, so two entries with a different Index or
        // PinJie still count as equal.
        return RewardTypeMi + "," + RewardCountMi + "," + ExchangeCost == config.RewardTypeMi + "," + config.RewardCountMi + "," + config.ExchangeCost;
    }

    public bool CheckXiangTong(HeiDongExchangeConfig config)
    {
        return RewardTypeMi + "," + RewardCountMi + "," + ExchangeCost == config.RewardTypeMi + "," + config.RewardCountMi + "," + config.ExchangeCost;
    }
}
