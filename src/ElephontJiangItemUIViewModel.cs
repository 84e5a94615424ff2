/*
 * Controls one Jiang cell. A click asks the data manager to open the cell. On success it marks the
 * cell, stores any reward with the chest manager, sets the static IsOnPlayingAnimation to itself
 * and plays the open animation. When the animation ends, CheckNeedFaJiang settles the stored
 * reward and clears the static. A successful settle also updates the bingo count and the buy-equip
 * data. The buy-equip button and the event close path both check the static as a global lock.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(ElephontJiangItemUIView))]
public class ElephontJiangItemUIViewModel : ViewModeBase<ElephontJiangItemUIView>
{
	//全局变量，记录是否正在返奖
	public static ElephontJiangItemUIViewModel IsOnPlayingAnimation;
	[SerializeField] BrireRel.AnimationEventControl openDongHua;
	int tempIndex;
	bool mIsOpenReward;

	AudioService audioService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
		}
	}
	ElephontDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
		}
	}

	#region 外部调用
	/// <summary>
	/// tempIndex is the zero-based index used for data lookups, while the label shows index + 1.
	/// Opened cells lose their collider so they cannot be clicked again.
	/// </summary>
	public void SetElephontJiangItem(int index, bool isOpen)
	{
		tempIndex = index;
		mUIView.SetIndex(index + 1);
		mUIView.SetOpenState(isOpen);
		mUIView.SetBtnOpenState(!isOpen);

		var reward = dataManager.GetIndexReward(index);
		mUIView.SetHaveRewardState(reward != null);
		if (reward != null)
		{
			mUIView.SetRewardState(reward.rewardType);
		}

		// Binds OnFinishDongHua to the GuaJiang animation event each time the cell is set up.
		openDongHua.IniteAnimaitonEvent(OnFinishDongHua, "GuaJiang");
	}

	public void OpenFromBuyEquip()
	{
		mUIView.SetOpenState(true);
		mUIView.SetBtnOpenState(false);
		mUIView.SetHaveRewardState(true);
	}
	#endregion

	void OnClickItem()
	{
		if (IsOnPlayingAnimation != null)
		{
			return;
		}

		// A false result leaves the cell clickable and shows a localized popup. A true result with
		// a null reward still locks the static and plays the animation.
		if (dataManager.KaiJiang(tempIndex, out var reward))
		{
			mUIView.SetBtnOpenState(false);

			if (reward != null)
			{
				mUIView.SetHaveRewardState(true);
				mUIView.SetRewardState(reward.rewardType);
				chestPlayingUIManager.chestPlayingUIManagerInstance.SetAndSaveJinxduplicateReward(reward);
			}

			IsOnPlayingAnimation = this;
			openDongHua.Play("GuaJiang");
		}
		else
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("ChuiZiShuLiangBuZu");
			return;
		}
	}

	/// <summary>
	/// Plays the sound, then settles the reward with no follow-up action.
	/// </summary>
	void OnFinishDongHua()
	{
		if (mIsOpenReward)
		{
			audioService.PlaytAudio("SFX_BINGO",1, false);
		}
		audioService.PlaytAudio("SFX_AttackDunqiQ", 1, false);
		CheckNeedFaJiang(null);
	}

	#region 外部调用
	/// <summary>
	/// The static is cleared whatever the result. Only success increments the bingo count and
	/// refreshes the buy-equip data. The given action runs last in both cases.
	/// </summary>
	public void CheckNeedFaJiang(System.Action onFinishFaJiang)
	{
		chestPlayingUIManager.chestPlayingUIManagerInstance.CheckNeedFaJiang(success =>
		{
			IsOnPlayingAnimation = null;
			if (success)
			{
				dataManager.AddBingoCount();
				dataManager.RefreshCurBuyEquipBindData();
			}
			onFinishFaJiang?.Invoke();
		});
	}
	#endregion
}
