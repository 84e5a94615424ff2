/*
 * Picks which of five prepared light views stands for a reward level and plays its opening
 * animation. SetKaiJiangGuang hides all five, then shows only the one mapped to the level and
 * keeps it in curGuang for PlayKaiJiang. SetKaiJiangGuang therefore has to run before
 * PlayKaiJiang.
 */
using System;
using UnityEngine;

public class HeiDongKaiJiangGuangManager : MonoBehaviour
{
	[SerializeField]
	private HeiDongKaiJiangGuangItemUIViewModel guangSS;

	[SerializeField]
	private HeiDongKaiJiangGuangItemUIViewModel guangS;

	[SerializeField]
	private HeiDongKaiJiangGuangItemUIViewModel guangA;

	[SerializeField]
	private HeiDongKaiJiangGuangItemUIViewModel guangB;

	[SerializeField]
	private HeiDongKaiJiangGuangItemUIViewModel guangC;

	private HeiDongKaiJiangGuangItemUIViewModel curGuang;

	public void SetKaiJiangGuang(HeiDongRewardLevel level)
	{
		HideAll();
		switch (level)
		{
		case HeiDongRewardLevel.SS:
			curGuang = guangSS;
			break;
		case HeiDongRewardLevel.S:
			curGuang = guangS;
			break;
		case HeiDongRewardLevel.A:
			curGuang = guangA;
			break;
		case HeiDongRewardLevel.B:
			curGuang = guangB;
			break;
		case HeiDongRewardLevel.C:
			curGuang = guangC;
			break;
		// A level outside SS to C selects no view, so all five lights stay hidden.
		default:
			curGuang = null;
			break;
		}
		if (curGuang != null)
		{
			curGuang.ShowView();
		}
	}

	/// <summary>
	/// Forwards both callbacks unchanged to the selected view. Callers pass null for whichever one
	/// that path does not use.
	/// </summary>
	public void PlayKaiJiang(Action onShowReward, Action onPlayDaJiang)
	{
		curGuang.PlayKaiJiang(onShowReward, onPlayDaJiang);
	}

	private void HideAll()
	{
		guangSS.HideView();
		guangS.HideView();
		guangA.HideView();
		guangB.HideView();
		guangC.HideView();
	}
}
