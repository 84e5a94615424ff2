/// <summary>
/// Plain copy of a JinxReward's values, read through its checked getters.
/// </summary>
public struct JinxRewardData
{
	public JinxRewardData(JinxReward reward)
	{
		this.rewardType = reward.rewardType;
		this.rewardCount = reward.rewardCount;
	}

	public string rewardType;

	public int rewardCount;
}
