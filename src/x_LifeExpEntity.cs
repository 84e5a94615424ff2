/*
 * Plain data rows: LeiLiConfigData holds one level with its star count, target experience,
 * string-keyed rewards and weekly rewards, and LeiLiRenWuConfigData holds one task row. Experience
 * and counts are kept as strings.
 */
using System.Collections.Generic;

/// <summary>
/// 新的等级经验表
/// </summary>
public class LeiLiConfigData
{
	public int UniqueID;
	public int Level;
	public string IconName;
	public int StarCount;
	public string TargetExp;
	public Dictionary<string, LeiLiRewardConfig> RewardConfigs;
	public List<JinxReward> WeekRewards;
}

/// <summary>
/// 新成就配置表
/// </summary>
public class LeiLiRenWuConfigData
{
	public int RenWuId;
	public string LeiLiNumber;
	public string Exp;
	public string TargetCount;
	public string Context;
	public LeiLiRenWuJiShuType RenWuJiShuType;
	public RenWuTargetType RenWuTargetType;
	public JumpWay jumpPage;
	public HZTaskBattleShowType BattleShowType;
}
