/*
 * Runs the sign-in window for ChunJieQianDaoService. ShowWindow gives each item view model its
 * 1-based day number, keeps the item that reports itself as today, and shows the get or got button
 * according to the service's TodayIsDone. ClickGetButton asks the service to sign today, turns the
 * returned pair into a JinxReward list and hands that list to the reward page. CloseWindow runs
 * the caller's callback and destroys this window's object; the back button is bound to
 * CloseWindow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using PreviewLabs;

public class ChunJieQianDaoManager : MonoBehaviour
{
    private Action mOnCloseWindow;
	[SerializeField]
	private GameObject GobjGetBtn, GobjGotBtn;
	[SerializeField]
	private KvWindow kvWindow;
	[SerializeField]
	private List<ChunJieQianDaoItemUIViewModel> QianDaoItemVMs;

	private ChunJieQianDaoItemUIViewModel TodayItemVM;

    public void ShowWindow(Action callBack)
    {
        mOnCloseWindow = callBack;
		// Day numbers start at 1. If several items report today, the last one wins; if none does,
		// TodayItemVM keeps its earlier value.
		for(int i = 0; i < QianDaoItemVMs.Count; i++)
        {
			if (QianDaoItemVMs[i].InitItem(i + 1))
			{
				TodayItemVM = QianDaoItemVMs[i];
			}
		} 
		RefreshGetBtn(ChunJieQianDaoService.ShareSingleTon.TodayIsDone());
        gameObject.SetActive(true);

        SetAndroidBackBtn();
    }

    private void SetAndroidBackBtn()
    {
        // ShowKvWin passes this method to the KvWindow as its callback, so the back-button binding
        // can be set again from there.
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    private void RefreshGetBtn(bool isDone)
    {
		GobjGetBtn.SetActiveEx(!isDone);
		GobjGotBtn.SetActiveEx(isDone);
    }

    private void ClickGetButton()
    {
		string[] sinedArr = ChunJieQianDaoService.ShareSingleTon.SignToday();
		// An empty result means the service granted nothing, either because today is already
		// signed or because the day has no reward, so the window just closes.
		if (sinedArr == null || sinedArr.Length == 0)
		{
			CloseWindow();
		}
		else
		{
			try
			{
				List<JinxReward> tempRewardList = new List<JinxReward>();
				string rewardType = FaLaoHuHang.JieFaLaoZi(sinedArr[0]);

				// For "77" the reward becomes one JinxReward per part of the ShanZhi data with
				// that id, each with count 1; otherwise the second element is read as the count.
				if (rewardType == "77")
				{
					var shandian = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(IntTool.Parse(rewardType));
					for (int i = 0; i < shandian.PartDataList.Count; i++)
					{
						tempRewardList.Add(new JinxReward{ rewardType = shandian.PartDataList[i].UniqueId, rewardCount = 1});
					}
				}
				else
				{
					tempRewardList.Add(new JinxReward { rewardType = rewardType, rewardCount = FaLaoHuHang.JieFaLaoZheng(sinedArr[1]) });
				}

				RefreshGetBtn(true);
				TodayItemVM.SetTodayIsDone(true);
				chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(tempRewardList, null, null,GetRewardWay.Normal);
			}
			catch (Exception e)
			{
				CloseWindow();
			}
		}
    }

    private void CloseWindow()
    {
        mOnCloseWindow?.Invoke();
        Destroy(gameObject);
	}

	private void ShowKvWin()
	{
		kvWindow.ShowWindow(SetAndroidBackBtn);
	}
}
