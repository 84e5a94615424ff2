/*
 * Reward slot view that shows one reward and toggles separate objects for got, can-get and
 * can-not-get states plus gobjCanGetGuang. Each toggle is independent, so callers must turn off
 * the other states themselves.
 */
using BrireRel;
using UnityEngine;

public class HolidayBossRewardItem : ViewBase
{
	[SerializeField]
	private JinxRewardUIBase rewardUI;

	[SerializeField]
	private GameObject gobjGot;

	[SerializeField]
	private GameObject gobjCanGet;

	[SerializeField]
	private GameObject gobjCanNotGet;

	[SerializeField]
	private GameObject gobjCanGetGuang;

	/// <summary>
	/// Only gobjCanGetGuang can have its layer changed; inculedChild is forwarded unchanged to
	/// SetLayerEx.
	/// </summary>
	public void SetCanGetGuangLayer(int layer, bool inculedChild)
	{
		UIViewEx.SetLayerEx(gobjCanGetGuang, layer, inculedChild);
	}

	public void SetRewardUI(JinxReward reward)
	{
		rewardUI.SetRewardItem(reward, false, true);
	}

	public void ShowGobjGot(bool show)
	{
		UIViewEx.SetActiveEx(gobjGot, show);
	}

	public void ShowGobjCanGetGuang(bool show)
	{
		UIViewEx.SetActiveEx(gobjCanGetGuang, show);
	}

	public void ShowGobjCanGet(bool show)
	{
		UIViewEx.SetActiveEx(gobjCanGet, show);
	}

	public void ShowGobjCanNotGet(bool show)
	{
		UIViewEx.SetActiveEx(gobjCanNotGet, show);
	}
}
