/*
 * Displays one YiChu exchange slot: the reward icon and count, the cost icon and count, the chosen
 * quantity, the remaining limit, and a done/not-done pair of objects.
 */
using BrireRel;
using UnityEngine;

public class GongChangYiChuDuiHuanItemUIView : ViewBase
{
	#region 组件属性
	[SerializeField] UISprLabView SprLabReward;
	[SerializeField] UILabel LabLimitTimes;
	[SerializeField] GameObject GobjUnlimit;
	[SerializeField] UISprLabView SprLabDuiHuanCost;
	[SerializeField] UILabel LabChooseCount;
	[SerializeField] GameObject GobjIsDone;
	[SerializeField] GameObject GobjNotDone;
	#endregion

	#region Set接口
	public void SetDuiHuanTarget(string spriteName,AtlasTypes atlasTypes)
	{
		SprLabReward.SetSprite(spriteName, atlasTypes);
	}

	public void SetDuiHuanTargetCount(int count)
    {
		SprLabReward.SetUILabel(count);
    }

	//兑换上限
	public void SetLimitTimes(int times,int max)
	{
		// A negative max means no limit, so the unlimited marker shows and the label is emptied.
		// Otherwise callers pass the remaining count, so a limit of 5 with 2 used reads "3 / 5".
		if (max < 0)
		{
			GobjUnlimit.SetActiveEx(true);
			LabLimitTimes.SetTextEx("");
		}
        else
        {
			GobjUnlimit.SetActiveEx(false);
			LabLimitTimes.SetTextEx($"{times} / {max}");
		}
	}

	public void SetDuiHuanCostType(string spriteName, AtlasTypes atlasTypes)
	{
		SprLabDuiHuanCost.SetSprite(spriteName, atlasTypes);
	}
	public void SetDuiHuanCost(int cost)
	{
		SprLabDuiHuanCost.SetUILabel(cost);
	}

	//已选择几次兑换
	public void SetChooseCount(int times)
    {
		LabChooseCount.SetTextEx(times);
	}
	public void SetIsDone(bool isDone)
	{
		// Exactly one of the two objects is active at a time.
		GobjIsDone.SetActiveEx(isDone);
		GobjNotDone.SetActiveEx(!isDone);
	}
	#endregion
}
