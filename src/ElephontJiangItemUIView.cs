/*
 * Draws one Jiang cell: its two-digit number, opened or closed art, whether a reward is present
 * and of which kind, and whether its collider accepts clicks.
 */
using UnityEngine;
using BrireRel;

public class ElephontJiangItemUIView : ViewBase
{
	[SerializeField] GameObject gobjOpened;
	[SerializeField] GameObject gobjNotOpen;
	[SerializeField] GameObject gobjHaveReward;
	[SerializeField] GameObject gobjNotReward;
	[SerializeField] UILabel labIndex;
	[SerializeField] BoxCollider boxCollider;
	[SerializeField] GameObject gobjEquipReward;
	[SerializeField] GameObject gobjHeiDongReward;


	public void SetIndex(int index)
	{
		// Formats with D2, so 3 shows as 03. The caller passes index + 1.
		labIndex.SetTextEx(IntTool.ToStringEX(index, "D2"));
	}

	public void SetOpenState(bool opened)
	{
		gobjOpened.SetActive(opened);
		gobjNotOpen.SetActive(!opened);
	}

	/// <summary>
	/// Ids starting with a, e or h count as equipment and show gobjEquipReward. Any other id shows
	/// gobjHeiDongReward. rewardId must not be null, since StartsWith is called on it.
	/// </summary>
	public void SetRewardState(string rewardId)
	{
		//装备奖励
		var isEquip = rewardId.StartsWith("a") || rewardId.StartsWith("e")|| rewardId.StartsWith("h");
		gobjEquipReward.SetActive(isEquip);
		gobjHeiDongReward.SetActive(!isEquip);
	}

	/// <summary>
	/// Disabling the collider is what stops further clicks on an opened cell.
	/// </summary>
	public void SetBtnOpenState(bool open)
	{
		boxCollider.enabled = open;
	}

	public void SetHaveRewardState(bool have)
	{
		gobjHaveReward.SetActive(have);
		gobjNotReward.SetActive(!have);
	}
}
