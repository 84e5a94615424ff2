/*
 * Pairs a DuiHuan id with its reward data and exposes the reward's type, count and cost strings
 * exactly as stored, without converting them.
 */
using UnityEngine;

public class FenChenDuiHuanData
{
    public string DuiHuanId;

    private FenChenDuiHuanRewardData RewardData;

    public FenChenDuiHuanData(string DuiHuanId, FenChenDuiHuanRewardData RewardData)
    {
        this.DuiHuanId = DuiHuanId;
        this.RewardData = RewardData;
    }

    public string RewardType => RewardData.RewardType;

    public string RewardCount => RewardData.RewardCount;

    public string DuiHuanCost => RewardData.DuiHuanCost;
}
