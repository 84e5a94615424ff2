/*
 * The ad variant of the JuanZeng button. A click restarts the WatchAd coroutine, which freezes the
 * button and shows a loading indicator for the configured wait, then shows an ad. Success logs
 * step 1, sets the JuanZeng flag and grants one fixed reward. The base success callback fires when
 * the reward page closes. The last callback passed to ShowAd logs step 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ElephontJuanZengAdBtn : ElephontJuanZengBtnBase
{
	protected override void OnClickBuy()
	{
		const string coroutineKey = "WatchAd";
		// Because the coroutine is started by name, stopping it by the same string cancels an
		// earlier run, so repeated clicks leave only one WatchAd running.
		StopCoroutine(coroutineKey);
		StartCoroutine(coroutineKey);
	}

	IEnumerator WatchAd()
	{
		MyButton.isFreeze = true;
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
		yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
		MyButton.isFreeze = false;
		SDKADTotalManager.sharedInstance.ShowAd(WatchADSucc, null, ADWeiZhi.HaoRen, 0, () =>
		{
			FlurryWatchAd(0);
		});
	}

	void WatchADSucc()
	{
		FlurryWatchAd(1);
		dataManager.SetIsBuyJuanZeng(true);
		chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan("ElephontJuanZengBtn", "OnClickBuy");
		var list = new List<JinxReward>();
		list.Add(new JinxReward() { rewardType = "a591", rewardCount = 1 });
		chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(list, OnBuySuccess, null, GetRewardWay.Normal);
	}
		

	void FlurryWatchAd(int step)
	{
		FlurryStatisticsGame.FlurryWatchAd(step, "大象活动捐献广告", false, false);
	}
}
