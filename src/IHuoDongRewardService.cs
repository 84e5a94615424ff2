/// <summary>
/// Declares a reward check by type string and an add call whose amounts are all strings.
/// </summary>
public interface IHuoDongRewardService
{
    bool IsHuoDongReward(string rewardType);
    void AddHuoDongReward(string rewardType, string rewardCount, string LM,string FFM);
}
