/*
 * Runs a chest window that tracks a percentage toward the h00_48 part. It shows that percentage on
 * a label and a slider and allows one chest claim per time window, tracked under
 * GET_LOVECHEST_TIME_KEY. A claim rolls a reward, records the claim time and plays the chest page;
 * when that page finishes, the claim is counted and the window is shown again or refreshed. An
 * optional callback set through SetCallBack runs once when the part is won.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class JinxLoveSinginWindows : MonoBehaviour {
	[SerializeField]
	private UILabel LabGaiLv;
	[SerializeField]
	private UILabel LabNextTime;
	[SerializeField]
	private UILabel LabGot;
	[SerializeField]
	private UISlider SliGaiLv;
	[SerializeField]
	private GameObject GobjGetitBth;
	[SerializeField]
	private GameObject GobjHidepanel;
	[SerializeField]
	private GameObject GobjNextTimeBT;
	[SerializeField]
	private GameObject GobjParticle;
	[SerializeField]
	private GameObject tomParticle;


	private Action GetLoveHairCallBack;
    private JinxReward LoveTempReward;
	private TimeService gmTime{
		get{
			return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService() as TimeService;
		}
	}

	private GameStatisticsService m_GameStatistics
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
		}
	}

	private QuaviRiaDataService QuaviRiaData
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
		}
	}
	/// <summary>
	/// True when the time service says the last claim time stored under this key has passed;
	/// GetLoveChest records a new time under the same key.
	/// </summary>
	private bool CanGetLoveChest
	{
		get
		{
			return gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_LOVECHEST_TIME_KEY);
		}
	}

	/// <summary>
	/// True only when FaLaoHuHang.JieFaLaoZi applied to the part's IsOwn value equals the part's
	/// UniqueId followed by "_8888".
	/// </summary>
	private bool isOwnLoveHair
	{
		get
		{
			IPartData _pdata = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId("h00_48");
			return FaLaoHuHang.JieFaLaoZi(_pdata.IsOwn).Equals(_pdata.UniqueId+"_8888");
		}
	}


	/// <summary>
	/// With isshop true, the scale tween and the hide panel are turned off and the particles go on
	/// layer 29; otherwise the tween and panel stay on and the layer is 8. GetComponentsInChildren
	/// includes the root, so the particle object and all its descendants get the layer; tomParticle
	/// is changed in the same block.
	/// </summary>
	public void ShowLanMaWeiWindows(bool isshop)
	{
		transform.GetChild(0).GetComponent<MyTweenScale>().enabled = !isshop;
		GobjHidepanel.SetActive(!isshop);
		RefreshWindows();
		transform.GetChild(0).gameObject.SetActive(true);
		int layerid = 29;
		if (!isshop)
		{
			layerid = 8;
		}

		if (GobjParticle!=null)
		{
			GobjParticle.layer = layerid;
			tomParticle.layer = layerid;
			foreach (Transform item in GobjParticle.transform.GetComponentsInChildren<Transform>())
			{
				item.gameObject.layer = layerid;
			}
		}


	}

	public void SetCallBack(Action _GetLoveHairCallBack)
	{
		GetLoveHairCallBack = _GetLoveHairCallBack;
	}


	private void RefreshWindows()
	{
		LabGaiLv.text = m_GameStatistics.GetLanMaWeiGaiLv().ToString();
		// There are three states: owned shows the "got" label; not owned and claimable shows the
		// get button; not owned and not claimable shows the next-time button and the countdown.
		GobjNextTimeBT.gameObject.SetActive(!CanGetLoveChest && !isOwnLoveHair);
		GobjGetitBth.gameObject.SetActive(!isOwnLoveHair && CanGetLoveChest);
		LabGot.gameObject.SetActive(isOwnLoveHair);
		if (!CanGetLoveChest && !isOwnLoveHair)
		{
			// Takes the server time, adds one day and rebuilds the date with a time of 0:00,
			// parsed in the server culture, so the countdown runs to the start of the next day.
			DateTime nowtime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
			DateTime farTime = nowtime.AddDays(1);
			DateTime north = Convert.ToDateTime(farTime.Month.ToString() + "/" + farTime.Day.ToString() + "/" + farTime.Year.ToString() + " 0:00:00 AM", JinxServerTimeServiceImpl.cultureInfo);
			LabNextTime.gameObject.GetComponent<DaoJishiTool>().StartRefreshDaoJiShi(north);
			LabNextTime.gameObject.SetActive(true);
			GobjNextTimeBT.gameObject.SetActive(true);
		}
		if (isOwnLoveHair)
		{
			SliGaiLv.value = 1;
			LabGaiLv.text = "MAX";
		}else{
			// The stored percentage maps onto the 0 to 1 slider; for example, 45 gives 0.45.
			SliGaiLv.value = m_GameStatistics.GetLanMaWeiGaiLv() / 100f;
		}
	}

	private void GetLoveChest()
	{
		if (!isOwnLoveHair)
		{
			if (CanGetLoveChest)
			{
				// The claim time is recorded right after the chest page is opened, not in
				// LoveCallBack, so the claim counts even if that page never finishes.
				LoveTempReward = GetRealReward();
				if (GetLoveHairCallBack !=null)
				{
					// The window closes only when a callback is registered; without one it stays
					// open under the chest page.
					CloseWindows();
				}
				List<string> toreward = new List<string>();
				toreward.Add(GetBoxNameFromReward(LoveTempReward));
				chestPlayingUIManager
					.chestPlayingUIManagerInstance.
					NEWJinxUITreasureChestPageShow(toreward, LoveCallBack);
				gmTime.SetLastDateTime(JinxUserInfoServiceImpl.GET_LOVECHEST_TIME_KEY);
			}
			else
			{
				JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(QuaviRiaData.GetLanguage("JinxCommonPopup_SimplePopup_TodayFinsh"));
			}
		}

	}

	private void CloseWindows()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}

	private void LoveCallBack()
	{
		// Winning the part enables the grade prompt if it has not been pushed, then runs the
		// registered callback once and clears it.
		if (LoveTempReward.rewardType == "h00_48")
		{
            if (!JinxPushNotificationService.SharedJinxPushNotificationService.GetGradeIsPushed())
            {
                JinxPushNotificationService.SharedJinxPushNotificationService.CanShowGrade = true;
            }
            if (GetLoveHairCallBack !=null)
			{
				GetLoveHairCallBack();
				GetLoveHairCallBack = null;
			}
		}
		m_GameStatistics.addLanMaWeiGetTimes();

		// A callback that is still set means the part was not won this time, so the window is
		// shown again; otherwise it is only refreshed.
		if (GetLoveHairCallBack !=null)
		{
			ShowLanMaWeiWindows(false);
		}else{
			RefreshWindows();
		}
	}

	private JinxReward GetRealReward()
	{
		JinxReward _reward = new JinxReward();
		// Below 80 the reward is always "gailv". At 100 or more it is always the part. From 80 to
		// 99, Random.Range(0,100) returns an integer from 0 to 99, so the values 0 to 24 give the
		// part: a 25 in 100 chance.
		if (m_GameStatistics.GetLanMaWeiGaiLv() >= 80)
		{
			if (m_GameStatistics.GetLanMaWeiGaiLv() >= 100)
			{
				_reward.rewardType = "h00_48";
				_reward.rewardCount = 1;
			}else{
				if (UnityEngine.Random.Range(0,100) < 25)
				{
					_reward.rewardType = "h00_48";
					_reward.rewardCount = 1;
				}else{
					_reward.rewardType = "gailv";
					_reward.rewardCount = 1;
				}
			}
		}else{
			_reward.rewardType = "gailv";
			_reward.rewardCount = 1;
		}
		return _reward;
	}

	private string GetBoxNameFromReward(JinxReward _cureward)
	{

        // Any type other than h00_48, including unknown ones, maps to lovebox1.
        if (_cureward.rewardType == "gailv")
        {
            return "lovebox1";
        }
        else if (_cureward.rewardType == "h00_48")
        {
            return "lovebox2";
        }
        return "lovebox1";
	}
}
