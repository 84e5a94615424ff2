/*
 * Runs the reward page, which has two tabs. On the personal tab, entries unlock by the level
 * FaLaoHuHang.JieFaLaoZheng derives from mDataService.NaSha(). The QuanFu tab exists only when
 * mIsOpenQuanFu is set, and its entries unlock by mDataService.QuanFuKillCount. Init builds each
 * grid from config and sorts unclaimed entries into can-get and not-yet lists, which then feed the
 * claim-all action, the red points and later rechecks. A step-based guide, whose current step is
 * read once from the data service and advanced by callbacks, runs over the tabs and the claim-all
 * button.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class HolidayBossRewardViewMode : HolidayBossPageViewModeBase<HolidayBossRewardView>
{
	/// <summary>
	/// Self is the default value, so mChooseList starts on the personal tab.
	/// </summary>
	private enum ChooseListType
	{
		Self,
		All
	}

	/// <summary>
	/// The current step's ToString is passed to the guide invoker as the step key, so renaming a
	/// member changes which guide content is shown; None means the step has not been loaded yet.
	/// </summary>
	private enum GuideStepType
	{
		None,
		StartGuide,
		ClickGetAllReward,
		GotAllSvReward,
		ClickAllSvReward,
		ClickGetAllReward2,
		EndGuide
	}

	[SerializeField]
	private UIGrid UIGridSelflistParent;

	[SerializeField]
	private UIGrid UIGridQuanFulistParent;

	[SerializeField]
	private GameObject GobjSelfScrollView;

	[SerializeField]
	private GameObject GobjQuanFuScrollView;

	/// <summary>
	/// Added the first time each tab is shown, then reused to spring that scroll view back to a
	/// fixed position.
	/// </summary>
	private SpringPanel SeflPanel;

	private SpringPanel QuanFuPanel;

	private ChooseListType mChooseList;

	private bool IsInGuide;

	/// <summary>
	/// Armed at the StartGuide step and run once by the next claim-all click to move the guide to
	/// ClickGetAllReward.
	/// </summary>
	private Action mClickGetAllRewardGuideFunc;

	/// <summary>
	/// The guide step to start after the chest UI closes, or right away when there is nothing to
	/// claim; cleared after one run, and while set it stops the ClickGetAllReward step from
	/// advancing by itself.
	/// </summary>
	private Action mOnFinishChestUIShowGuide;

	private GuideStepType mCurGuideSet;

	/// <summary>
	/// False from the start of a kill-count request until its cooldown ends, which blocks repeat
	/// requests.
	/// </summary>
	private bool mCanRefreshQuanFuCount;

	/// <summary>
	/// Unclaimed entries are split by whether their Cost is met: the CanGet lists hold reachable
	/// ones, the NotGot lists the rest, and claimed entries sit in neither.
	/// </summary>
	private List<HolidayBossSelfRewardItemUIViewModel> mCurSelfCanGetReward = new List<HolidayBossSelfRewardItemUIViewModel>();

	private List<HolidayBossSelfRewardItemUIViewModel> mSelfNotGotReward = new List<HolidayBossSelfRewardItemUIViewModel>();

	private List<HolidayBossServiceRewardItemUIViewModel> mCurQuanFuCanGetReward = new List<HolidayBossServiceRewardItemUIViewModel>();

	private List<HolidayBossServiceRewardItemUIViewModel> mQuanFuNotGotReward = new List<HolidayBossServiceRewardItemUIViewModel>();

	private GuideStepType CurGuideSet
	{
		get
		{
			// Reloads from the data service while the cached value is None; if the service returns
			// 0, this maps back to None and is asked again on every read.
			if (mCurGuideSet == GuideStepType.None)
			{
				mCurGuideSet = (GuideStepType)Enum.ToObject(typeof(GuideStepType), mDataService.GetRewardPageXiaoBaiSte());
			}
			return mCurGuideSet;
		}
		set
		{
			mCurGuideSet = value;
		}
	}

	/// <summary>
	/// True only when both personal lists are empty, meaning every personal entry has been claimed.
	/// </summary>
	public bool IsGetAllSelfReward => mSelfNotGotReward.Count + mCurSelfCanGetReward.Count <= 0;

	private bool mIsOpenQuanFu => mDataService.IsOpenQuanFu;

	/// <summary>
	/// The lists are built before the red points are refreshed because the red points read the list
	/// counts; refreshing starts out allowed and the cooldown display is cleared.
	/// </summary>
	protected override void OnInit()
	{
		InitSelfList();
		InitQuanFuList();
		mUIView.ShowGetAllRewardGuide(false);
		mUIView.ShowGoAllSvRewardGuide(false);
		RefreshGetAllButtonRedPoint();
		RefreshYeQianRedPoint();
		RefreshQuanFuButtonRedPoint();
		mCanRefreshQuanFuCount = true;
		RefreshCDView("", 0f);
	}

	protected override void OnShowing()
	{
		base.OnShowing();
		// The guide runs only when the old-guide flag is off and ElmeTiaNeiHan.GetXiaoBaiAllWan
		// reports the module unfinished; otherwise the page opens on the personal tab.
		if (!JinxServiceFactory.isOldGuide && !ElmeTiaNeiHan.GetXiaoBaiAllWan(mDataService.RewardPageXiaoBiaModule))
		{
			QiXunADManager.SetIsInGuide(true);
			ShowGuide();
			return;
		}
		QiXunADManager.SetIsInGuide(false);
		ShowSelfList();
	}

	private void ShowGuide()
	{
		// Resuming at ClickAllSvReward opens the QuanFu tab; every other step opens the personal
		// tab.
		if (CurGuideSet == GuideStepType.ClickAllSvReward)
		{
			ShowAllList();
		}
		else
		{
			ShowSelfList();
		}
		ShowGuideWindow();
		IsInGuide = true;
	}

	public void ShowGuideWindow()
	{
		ShowGuideWindow(null, GuideOnFinishCallBack, null);
	}

	private void ShowGuideWindow(Action<int> finishPage, Action onFinish, Action<int> onClick)
	{
		GuideStepInvoker.StartGuideByChangeEquip(mDataService.RewardPageXiaoBiaModule, CurGuideSet.ToString(), mDataService.GetJinxBlaBlaBlaModelInfo(), mDataService.GetBlaBlaDuiHuaName(), finishPage, onFinish, onClick);
	}

	/// <summary>
	/// Runs when the dialog for the current step finishes. StartGuide highlights claim-all and arms
	/// two deferred actions: the click handler, which moves to ClickGetAllReward, and the
	/// post-chest step, which goes to GotAllSvReward when QuanFu is open and to EndGuide otherwise.
	/// With QuanFu open the path is StartGuide, click, ClickGetAllReward, chest closes,
	/// GotAllSvReward, tab switch, ClickAllSvReward, EndGuide.
	/// </summary>
	private void GuideOnFinishCallBack()
	{
		switch (CurGuideSet)
		{
			case GuideStepType.StartGuide:
				mUIView.ShowGetAllRewardGuide(true);
				mClickGetAllRewardGuideFunc = () =>
				{
					mUIView.ShowGetAllRewardGuide(false);
					CurGuideSet = GuideStepType.ClickGetAllReward;
					ShowGuideWindow();
				};
				if (mIsOpenQuanFu)
				{
					mOnFinishChestUIShowGuide = StartGoAllSvRewardGuide;
				}
				else
				{
					mOnFinishChestUIShowGuide = StartEndGuide;
				}
				break;
			case GuideStepType.ClickGetAllReward:
				// While the post-chest step is still pending, closing the chest UI will advance
				// the guide, so nothing happens here.
				if (mOnFinishChestUIShowGuide != null)
				{
					break;
				}
				if (mIsOpenQuanFu)
				{
					StartGoAllSvRewardGuide();
				}
				else
				{
					StartEndGuide();
				}
				break;
			case GuideStepType.GotAllSvReward:
				mUIView.ShowGoAllSvRewardGuide(true);
				break;
			case GuideStepType.ClickAllSvReward:
				StartEndGuide();
				break;
			case GuideStepType.EndGuide:
				IsInGuide = false;
				QiXunADManager.SetIsInGuide(false);
				break;
		}
	}

	private void StartGoAllSvRewardGuide()
	{
		CurGuideSet = GuideStepType.GotAllSvReward;
		ShowGuideWindow();
	}

	private void StartEndGuide()
	{
		CurGuideSet = GuideStepType.EndGuide;
		ShowGuideWindow();
	}

	private void InitSelfList()
	{
		List<HolidayBossRewardConfig> configs = mDataService.HolidayBossRewardConfigs;
		mCurSelfCanGetReward.Clear();
		mSelfNotGotReward.Clear();
		// A personal entry is reachable once this level is at least the entry's Cost.
		int level = FaLaoHuHang.JieFaLaoZheng(mDataService.NaSha());
		Transform parent = UIGridSelflistParent.transform;
		// Child 0 is the template, so the grid must hold at least one child; existing children are
		// reused by index and missing ones are cloned from it.
		Transform template = parent.GetChild(0);
		for (int i = 0; i < configs.Count; i++)
		{
			// Example: 5 configs and 3 children reuse children 0 to 2 and clone two more; 5
			// configs and 7 children leave children 5 and 6 to the hide loop below.
			Transform child = i < parent.childCount ? parent.GetChild(i) : Instantiate(template, parent);
			HolidayBossRewardConfig config = configs[i];
			bool isGot = mDataService.GetJinDuRewardIsGot(config.ID);
			bool canGet = level >= config.Cost;
			HolidayBossSelfRewardItemUIViewModel item = child.GetComponent<HolidayBossSelfRewardItemUIViewModel>();
			item.SetConfig(config);
			item.SetStatus(isGot, canGet);
			item.ShowView(true);
			// Entries already claimed go into neither list, so claim-all never offers them again.
			if (!isGot)
			{
				if (canGet)
				{
					mCurSelfCanGetReward.Add(item);
				}
				else
				{
					mSelfNotGotReward.Add(item);
				}
			}
		}
		for (int i = configs.Count; i < parent.childCount; i++)
		{
			parent.GetChild(i).GetComponent<HolidayBossSelfRewardItemUIViewModel>().HideView();
		}
		// Asks the grid to lay out its children again after reuse, cloning and hiding.
		UIGridSelflistParent.repositionNow = true;
	}

	private void InitQuanFuList()
	{
		// With QuanFu closed, its lists stay empty, so claim-all, the red points and the rechecks
		// only act on personal entries.
		if (!mIsOpenQuanFu)
		{
			return;
		}
		List<HolidayBossRewardConfig> configs = mDataService.HolidayBossServerRewardConfigs;
		mCurQuanFuCanGetReward.Clear();
		mQuanFuNotGotReward.Clear();
		Transform parent = UIGridQuanFulistParent.transform;
		Transform template = parent.GetChild(0);
		for (int i = 0; i < configs.Count; i++)
		{
			Transform child = i < parent.childCount ? parent.GetChild(i) : Instantiate(template, parent);
			HolidayBossRewardConfig config = configs[i];
			// The claim state comes from the same GetJinDuRewardIsGot lookup as the personal list,
			// keyed by config ID.
			bool isGot = mDataService.GetJinDuRewardIsGot(config.ID);
			bool canGet = mDataService.QuanFuKillCount >= config.Cost;
			HolidayBossServiceRewardItemUIViewModel item = child.GetComponent<HolidayBossServiceRewardItemUIViewModel>();
			item.SetConfig(config);
			item.SetStatus(isGot, canGet);
			item.ShowView(true);
			if (!isGot)
			{
				if (canGet)
				{
					mCurQuanFuCanGetReward.Add(item);
				}
				else
				{
					mQuanFuNotGotReward.Add(item);
				}
			}
		}
		for (int i = configs.Count; i < parent.childCount; i++)
		{
			parent.GetChild(i).GetComponent<HolidayBossServiceRewardItemUIViewModel>().HideView();
		}
		UIGridQuanFulistParent.repositionNow = true;
	}

	private void ClickSelf()
	{
		if (mChooseList == ChooseListType.Self)
		{
			return;
		}
		ShowSelfList();
	}

	private void ShowSelfList()
	{
		mChooseList = ChooseListType.Self;
		// mChooseList is set first so that the same comparisons drive both scroll views and,
		// through ResetButton, the tab buttons.
		GobjSelfScrollView.SetActive(mChooseList == ChooseListType.Self);
		GobjQuanFuScrollView.SetActive(mChooseList == ChooseListType.All);
		RefreshJinDu();
		mUIView.ShowRefreshButton(false);
		mUIView.ShowGobjQuanFuTipsBtn(false);
		ResetButton();
		RefreshGetAllButtonRedPoint();
		// The component is added only on the first show; the result is then checked before the
		// spring is retargeted and enabled.
		if (SeflPanel == null)
		{
			SeflPanel = NGUITools.AddMissingComponent<SpringPanel>(GobjSelfScrollView);
		}
		if (SeflPanel != null)
		{
			SeflPanel.target = new Vector3(0f, 145f, 0f);
			SeflPanel.enabled = true;
		}
	}

	private void ClickAll()
	{
		if (mChooseList == ChooseListType.All)
		{
			return;
		}
		ShowAllList();
	}

	private void ShowAllList()
	{
		// Does nothing when QuanFu is closed, so the tab stays on personal and the guide does not
		// advance here.
		if (!mIsOpenQuanFu)
		{
			return;
		}
		mChooseList = ChooseListType.All;
		GobjSelfScrollView.SetActive(mChooseList == ChooseListType.Self);
		GobjQuanFuScrollView.SetActive(mChooseList == ChooseListType.All);
		RefreshQuanFuJindu(mDataService.QuanFuKillCount);
		mUIView.ShowRefreshButton(mIsOpenQuanFu);
		mUIView.ShowGobjQuanFuTipsBtn(mIsOpenQuanFu);
		ResetButton();
		RefreshGetAllButtonRedPoint();
		if (QuanFuPanel == null)
		{
			QuanFuPanel = NGUITools.AddMissingComponent<SpringPanel>(GobjQuanFuScrollView);
		}
		if (QuanFuPanel != null)
		{
			QuanFuPanel.target = new Vector3(0f, -46f, 0f);
			QuanFuPanel.enabled = true;
		}
		// While the guide runs, opening this tab hides the tab hint and moves the guide to
		// ClickAllSvReward, whatever the current step is.
		if (IsInGuide)
		{
			mUIView.ShowGoAllSvRewardGuide(false);
			CurGuideSet = GuideStepType.ClickAllSvReward;
			ShowGuideWindow();
		}
	}

	/// <summary>
	/// Switches to the QuanFu tab, updating only the scroll views, the progress and the tab
	/// buttons.
	/// </summary>
	private void ClickSuccessCallBack()
	{
		if (mChooseList == ChooseListType.All)
		{
			return;
		}
		mChooseList = ChooseListType.All;
		GobjSelfScrollView.SetActive(mChooseList == ChooseListType.Self);
		GobjQuanFuScrollView.SetActive(mChooseList == ChooseListType.All);
		RefreshQuanFuJindu(mDataService.QuanFuKillCount);
		ResetButton();
	}

	private void ClickGetAllReward()
	{
		// The guide hook runs before the claim and is cleared, so a later claim-all does not move
		// the guide again.
		if (mClickGetAllRewardGuideFunc != null)
		{
			mClickGetAllRewardGuideFunc();
			mClickGetAllRewardGuideFunc = null;
		}
		Dictionary<string, JinxReward> rewards;
		// Claims from the active tab; with QuanFu closed the personal list is used even when
		// mChooseList is All.
		if (mChooseList == ChooseListType.All && mIsOpenQuanFu)
		{
			rewards = GetAllQuanFuReward();
		}
		else
		{
			rewards = GetAllSelfReward();
		}
		// Null means nothing was claimable. Otherwise the merged rewards go to the chest UI, and
		// its close callback runs the pending guide step and refreshes the coin count, the tool
		// list and the red points.
		if (rewards != null)
		{
			mManager.OpenChestPlayingUI(CollectionExpansion.ToList<KeyValuePair<string, JinxReward>, JinxReward>(rewards, x => x.Value, null), () =>
			{
				if (mOnFinishChestUIShowGuide != null)
				{
					mOnFinishChestUIShowGuide();
					mOnFinishChestUIShowGuide = null;
				}
				mManager.RefreshNewYearCoinCountLab(true);
				mManager.RefreshToolList();
				RefreshGetAllButtonRedPoint();
				RefreshYeQianRedPoint();
				RefreshQuanFuButtonRedPoint();
			}, "HolidayBossRewardViewMode", "ClickGetAllReward");
			return;
		}
		// With nothing to claim, the tip is shown and the pending guide step still runs, so the
		// guide is not left waiting for a chest UI that never opens.
		mManager.ShowSimpTips(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PersonReward_Unlock2"));
		if (mOnFinishChestUIShowGuide != null)
		{
			mOnFinishChestUIShowGuide();
			mOnFinishChestUIShowGuide = null;
		}
	}

	/// <summary>
	/// Groups claimable rewards by rewardType, building each group's JinxReward from the first
	/// entry and adding later counts to it. Each entry is marked claimed in the data service and on
	/// screen, and the can-get list is then emptied.
	/// </summary>
	private Dictionary<string, JinxReward> GetAllQuanFuReward()
	{
		if (mCurQuanFuCanGetReward.Count <= 0)
		{
			return null;
		}
		Dictionary<string, JinxReward> rewards = new Dictionary<string, JinxReward>();
		foreach (HolidayBossServiceRewardItemUIViewModel item in mCurQuanFuCanGetReward)
		{
			JinxReward reward;
			if (rewards.TryGetValue(item.Config.Reward.rewardType, out reward))
			{
				reward.rewardCount += item.Config.Reward.rewardCount;
			}
			else
			{
				reward = new JinxReward(item.Config.Reward);
				rewards.Add(item.Config.Reward.rewardType, reward);
			}
			mDataService.SetJinDuRewardIsGot(item.Config.ID, true);
			item.SetStatus(true, true);
		}
		mCurQuanFuCanGetReward.Clear();
		return rewards;
	}

	private Dictionary<string, JinxReward> GetAllSelfReward()
	{
		if (mCurSelfCanGetReward.Count <= 0)
		{
			return null;
		}
		Dictionary<string, JinxReward> rewards = new Dictionary<string, JinxReward>();
		foreach (HolidayBossSelfRewardItemUIViewModel item in mCurSelfCanGetReward)
		{
			JinxReward reward;
			if (rewards.TryGetValue(item.Config.Reward.rewardType, out reward))
			{
				reward.rewardCount += item.Config.Reward.rewardCount;
			}
			else
			{
				reward = new JinxReward(item.Config.Reward);
				rewards.Add(reward.rewardType, reward);
			}
			// Each personal entry whose reward type starts with FD_yanying00 also adds a count of
			// 1 under the type with that prefix replaced by FD_yanying01. The 1 does not depend on
			// the entry's own count.
			if (reward.rewardType.StartsWith("FD_yanying00"))
			{
				string pairedType = reward.rewardType.Replace("FD_yanying00", "FD_yanying01");
				if (rewards.TryGetValue(pairedType, out reward))
				{
					reward.rewardCount += 1;
				}
				else
				{
					reward = new JinxReward
					{
						rewardType = pairedType,
						rewardCount = 1
					};
					rewards.Add(reward.rewardType, reward);
				}
			}
			mDataService.SetJinDuRewardIsGot(item.Config.ID, true);
			item.SetStatus(true, true);
		}
		// Emptied after the loop because the foreach cannot change the list it iterates.
		mCurSelfCanGetReward.Clear();
		return rewards;
	}

	private void ResetButton()
	{
		mUIView.ShowSelfOnChoose(mChooseList == ChooseListType.Self);
		mUIView.ShowSelfNotChoose(mChooseList != ChooseListType.Self);
		mUIView.ShowAllOnChoose(mChooseList == ChooseListType.All);
		mUIView.ShowAllNotChoose(mChooseList != ChooseListType.All);
	}

	public void RefreshCanGetRewardList()
	{
		CheckSelfNotGotReward();
		RefreshGetAllButtonRedPoint();
		RefreshYeQianRedPoint();
	}

	/// <summary>
	/// Scans the not-yet list from start. When an entry is found claimed or now reachable, it is
	/// removed and the scan restarts at the same index, because RemoveAt shifts the next entry into
	/// that slot. Example: with A, B, C where B became reachable, B moves to the can-get list and
	/// the recursive call resumes at index 1 with C.
	/// </summary>
	private void CheckSelfNotGotReward(int start = 0)
	{
		for (int i = start; i < mSelfNotGotReward.Count; i++)
		{
			HolidayBossSelfRewardItemUIViewModel item = mSelfNotGotReward[i];
			if (mDataService.GetJinDuRewardIsGot(item.Config.ID))
			{
				item.AutoRefreshData();
				item.SetStatus(true, true);
				mSelfNotGotReward.RemoveAt(i);
				CheckSelfNotGotReward(i);
				return;
			}
			if (FaLaoHuHang.JieFaLaoZheng(mDataService.NaSha()) >= item.Config.Cost)
			{
				item.AutoRefreshData();
				item.SetStatus(false, true);
				mCurSelfCanGetReward.Add(item);
				mSelfNotGotReward.RemoveAt(i);
				CheckSelfNotGotReward(i);
				return;
			}
		}
	}

	public void RefreshQuanFuCanGetRewardList()
	{
		if (!mIsOpenQuanFu)
		{
			return;
		}
		CheckQuanFuNotGotReward();
		RefreshGetAllButtonRedPoint();
		RefreshYeQianRedPoint();
		RefreshQuanFuButtonRedPoint();
	}

	/// <summary>
	/// The same index-restarting scan as CheckSelfNotGotReward, comparing QuanFuKillCount with each
	/// entry's Cost.
	/// </summary>
	private void CheckQuanFuNotGotReward(int start = 0)
	{
		for (int i = start; i < mQuanFuNotGotReward.Count; i++)
		{
			HolidayBossServiceRewardItemUIViewModel item = mQuanFuNotGotReward[i];
			if (mDataService.GetJinDuRewardIsGot(item.Config.ID))
			{
				item.AutoRefreshData();
				mQuanFuNotGotReward.RemoveAt(i);
				CheckQuanFuNotGotReward(i);
				return;
			}
			if (mDataService.QuanFuKillCount >= item.Config.Cost)
			{
				item.AutoRefreshData();
				mCurQuanFuCanGetReward.Add(item);
				mQuanFuNotGotReward.RemoveAt(i);
				CheckQuanFuNotGotReward(i);
				return;
			}
		}
	}

	public void RefreshJinDu()
	{
		int level = FaLaoHuHang.JieFaLaoZheng(mDataService.NaSha());
		// The ratio of level to the number of boss configs is capped at 1; example: level 3 of 10
		// configs gives 0.3 and the label "Lv.4".
		float progress = (float)level / (float)mDataService.BossConfigs.Count;
		if (progress > 1f)
		{
			progress = 1f;
		}
		mUIView.SetSliderJinDu(progress);
		mUIView.SetLabJinDu(string.Format("Lv.{0}", level + 1));
	}

	public void RefreshQuanFuJindu(int level)
	{
		int maxCount = mDataService.GetQuanFuMaxKillCount;
		// Example: a count of 120 against a max of 100 fills the slider to 1 but still shows "120
		// / 100".
		float progress = (float)level / (float)maxCount;
		if (progress > 1f)
		{
			progress = 1f;
		}
		mUIView.SetSliderJinDu(progress);
		mUIView.SetLabJinDu(string.Format("{0} / {1}", level, maxCount));
	}

	/// <summary>
	/// Fetches the kill count at most once per cooldown. The flag closes before the request; the
	/// callback then updates the progress and the lists, starts the manager's cooldown with
	/// RefreshCDView as its display callback, and reopens the flag when that cooldown ends.
	/// JuhuaShow and JuhuaHide bracket the request.
	/// </summary>
	private void RefreshQuanFuJiSha()
	{
		if (!mCanRefreshQuanFuCount || !mIsOpenQuanFu)
		{
			return;
		}
		mCanRefreshQuanFuCount = false;
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
		mDataService.RefreshQuanFuKillCount(count =>
		{
			RefreshQuanFuJindu(count);
			RefreshQuanFuCanGetRewardList();
			mManager.StartUpdateCD(RefreshCDView, () =>
			{
				mCanRefreshQuanFuCount = true;
			});
			JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
		});
	}

	/// <summary>
	/// Allows refreshing again and clears the cooldown display; nothing happens when refreshing is
	/// already allowed.
	/// </summary>
	public void AllowRefreshQuanFuKillCountNow()
	{
		if (!mCanRefreshQuanFuCount)
		{
			mCanRefreshQuanFuCount = true;
			RefreshCDView("", 0f);
		}
	}

	/// <summary>
	/// Ignored while QuanFu is closed, so the call from OnInit then has no effect.
	/// </summary>
	private void RefreshCDView(string seconds, float value)
	{
		if (!mIsOpenQuanFu)
		{
			return;
		}
		mUIView.SetLabRefreshButtonCD(seconds);
		mUIView.SetSprRefreshButtonCD(value);
	}

	/// <summary>
	/// Follows the active tab, matching the list ClickGetAllReward would claim from.
	/// </summary>
	private void RefreshGetAllButtonRedPoint()
	{
		if (mChooseList == ChooseListType.All && mIsOpenQuanFu)
		{
			mUIView.ShowRedPoint(mCurQuanFuCanGetReward.Count > 0);
			return;
		}
		mUIView.ShowRedPoint(mCurSelfCanGetReward.Count > 0);
	}

	/// <summary>
	/// When QuanFu is open, the tab-level red point covers both lists.
	/// </summary>
	private void RefreshYeQianRedPoint()
	{
		if (mIsOpenQuanFu)
		{
			mManager.ShowRewardYeQianRedPoint(mCurSelfCanGetReward.Count > 0 || mCurQuanFuCanGetReward.Count > 0);
			return;
		}
		mManager.ShowRewardYeQianRedPoint(mCurSelfCanGetReward.Count > 0);
	}

	private void RefreshQuanFuButtonRedPoint()
	{
		mUIView.ShowGobjQuanFuButtonRedPoint(mIsOpenQuanFu && mCurQuanFuCanGetReward.Count > 0);
	}
}
