/*
 * Fills one normal challenge reward cell: an icon, a count and a two-digit level number for the
 * current state. One of four state roots is activated, with the same ad-skip rule and one-time
 * claim guide as the big reward item. Items in the FEATURE state can also show how much travel is
 * needed before they unlock. RefreshNomalItem is the entry point. It stores the item's level index
 * first, because the unlock check later compares it with the next level index.
 */
using BrireRel;
using UnityEngine;

public class JinxTiaoZhanNormalItem : MonoBehaviour
{
	public void RefreshNomalItem(JinxLevelModeRewardData _CurJinxLevelModeRewardData, TiaoZhanZhuangTai CurBigRewardZhuangTai, bool CanShowSkip, int NextLevelIndex, int CurrentLevelUnlocalTravel)
	{
		this.SetNormalRewardItem(_CurJinxLevelModeRewardData, CurBigRewardZhuangTai, CanShowSkip, NextLevelIndex, CurrentLevelUnlocalTravel);
	}

	private void SetLevelIndex(int LevelIndex, UILabel m_Lab)
	{
		if (m_Lab != null)
		{
			// Pads single digits. For example, 7 shows as "07" and 12 stays "12".
			if (LevelIndex < 10)
			{
				m_Lab.text = "0" + LevelIndex.ToString();
				return;
			}
			m_Lab.text = LevelIndex.ToString();
		}
	}

	private void SetNormalRewardItem(JinxLevelModeRewardData _CurJinxLevelModeRewardData, TiaoZhanZhuangTai CurZhuangTai, bool CanShowSkip, int NextLevelIndex, int CurrentLevelUnlocalTravel)
	{
		// Stored on the instance because SetFeatureUnlockBth compares it with NextLevelIndex.
		this.TiaoZhanLevelIndex = _CurJinxLevelModeRewardData.LevelIndex;
		string rewardType = _CurJinxLevelModeRewardData.levelRewards.rewardType;
		string text = _CurJinxLevelModeRewardData.levelRewards.rewardCount.ToString();
		switch (CurZhuangTai)
		{
		case TiaoZhanZhuangTai.NOW:
			// Only NOW also has a shadow icon, set from the same reward type.
			this.SetRewardIconFromRewardType(this.SprNowICON, rewardType);
			this.SetRewardIconFromRewardType(this.SprNowShadowICON, rewardType);
			this.SetRewardCountLab(this.LabNowRewardCount, text);
			this.SetLevelIndex(this.TiaoZhanLevelIndex, this.LabNowLevelIndex);
			break;
		case TiaoZhanZhuangTai.FEATURE:
			this.SetRewardIconFromRewardType(this.SprFeatureICON, rewardType);
			this.SetRewardCountLab(this.LabFeatureRewardCount, text);
			this.SetLevelIndex(this.TiaoZhanLevelIndex, this.LabFeatureLevelIndex);
			break;
		case TiaoZhanZhuangTai.COMPLETED:
			this.SetRewardIconFromRewardType(this.SprGetItICON, rewardType);
			this.SetRewardCountLab(this.LabGetItRewardCount, text);
			this.SetLevelIndex(this.TiaoZhanLevelIndex, this.LabGetITLevelIndex);
			break;
		case TiaoZhanZhuangTai.PASS:
			this.SetRewardIconFromRewardType(this.SprPassICON, rewardType);
			this.SetRewardCountLab(this.LabPassRewardCount, text);
			this.SetLevelIndex(this.TiaoZhanLevelIndex, this.LabPassLevelIndex);
			break;
		}
		this.SetItmeBth(CurZhuangTai, NextLevelIndex, CanShowSkip, CurrentLevelUnlocalTravel, this.TiaoZhanLevelIndex);
	}

	private void SetItmeBth(TiaoZhanZhuangTai CurZhuangTai, int NextLevelIndex, bool CanShowSkip, int _unlockTravel, int curLevelIndex)
	{
		// The skip button appears only for NOW items when the caller allows it. The unlock hint is
		// worked out before the state roots toggle.
		this.SetWatchADUnlockTravelCanShow(CanShowSkip && CurZhuangTai == TiaoZhanZhuangTai.NOW);
		if (CurZhuangTai == TiaoZhanZhuangTai.FEATURE)
		{
			this.SetFeatureUnlockBth(NextLevelIndex, _unlockTravel);
		}
		this.GobjNow.SetActive(CurZhuangTai == TiaoZhanZhuangTai.NOW);
		this.GobjGetIt.SetActive(CurZhuangTai == TiaoZhanZhuangTai.COMPLETED);
		this.GobjFeature.SetActive(CurZhuangTai == TiaoZhanZhuangTai.FEATURE);
		this.GobjPass.SetActive(CurZhuangTai == TiaoZhanZhuangTai.PASS);
		// Shares the static ElmeTiaDSer.isGetRewardGuide flag with the big reward item. Whichever
		// item first shows the guide sets the flag, and later items hide it.
		if (CurZhuangTai == TiaoZhanZhuangTai.COMPLETED && curLevelIndex <= 3 && !ElmeTiaDSer.isGetRewardGuide)
		{
			if (this.GobjGetitGuide != null)
			{
				this.GobjGetitGuide.SetActive(true);
				ElmeTiaDSer.isGetRewardGuide = true;
				return;
			}
		}
		else if (this.GobjGetitGuide != null)
		{
			this.GobjGetitGuide.SetActive(false);
		}
	}

	private void SetFeatureUnlockBth(int NextLevelIndex, int _unlockTravel)
	{
		// Hidden by default, so a reused cell never keeps an old hint.
		this.GobjFeatureUnlock.SetActive(false);
		int num = _unlockTravel;
		// The hint appears only when the recorded max "NORMALTRAVEL" is below the required travel
		// and this item is the next level. For example, with max 4, required 6 and matching
		// indices, it shows "06".
		if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL") < num && this.TiaoZhanLevelIndex == NextLevelIndex)
		{
			if (num < 10)
			{
				this.LabFeatureUnlockLevel.text = "0" + num.ToString();
			}
			else
			{
				this.LabFeatureUnlockLevel.text = num.ToString();
			}
			this.GobjFeatureUnlock.SetActive(true);
		}
	}

	private void SetRewardIconFromRewardType(UISprite NeedSetUiSpr, string rewardType)
	{
		// Goods config is keyed by the reward type string. Its spriteName is set as-is, without
		// changing the atlas.
		GoodsInfo goodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(rewardType);
		this.SetRewardSpr(NeedSetUiSpr, goodsInfo.spriteName);
	}

	private void SetRewardSpr(UISprite NeedSetUiSpr, string sprname)
	{
		if (NeedSetUiSpr != null)
		{
			NeedSetUiSpr.spriteName = sprname;
		}
	}

	private void SetRewardCountLab(UILabel NeedSetLab, string RewardCount)
	{
		if (NeedSetLab != null)
		{
			NeedSetLab.text = RewardCount;
		}
	}

	private void SetSkipNoAD(bool CanShow)
	{
		if (CanShow)
		{
			this.GobjWatchADSkip.transform.GetChild(2).gameObject.SetActive(true);
			this.GobjWatchADSkip.transform.GetChild(0).localPosition = new Vector3(0f, -0.5f, 0f);
			return;
		}
		this.GobjWatchADSkip.transform.GetChild(2).gameObject.SetActive(false);
		this.GobjWatchADSkip.transform.GetChild(0).localPosition = new Vector3(-4f, -0.5f, 0f);
	}

	public void SetWatchADUnlockTravelCanShow(bool CanShow)
	{
		this.GobjWatchADSkip.SetActive(CanShow);
	}

	public virtual void GetReward()
	{
	}

	public virtual void ShowUnlockLevel()
	{
	}

	public virtual void StartLevelModeChange()
	{
	}

	public virtual void ClickWatchADUnlockLevel()
	{
	}

	public UISprite SprNowICON;

	public UISprite SprNowShadowICON;

	public UISprite SprGetItICON;

	public UISprite SprFeatureICON;

	public UISprite SprPassICON;

	public UILabel LabNowRewardCount;

	public UILabel LabGetItRewardCount;

	public UILabel LabFeatureRewardCount;

	public UILabel LabPassRewardCount;

	public UILabel LabPassLevelIndex;

	public UILabel LabNowLevelIndex;

	public UILabel LabGetITLevelIndex;

	public UILabel LabFeatureLevelIndex;

	public UILabel LabFeatureUnlockLevel;

	/// <summary>
	/// -1 until the first refresh, so no real level index matches before then.
	/// </summary>
	private int TiaoZhanLevelIndex = -1;

	public GameObject GobjNow;

	public GameObject GobjGetIt;

	public GameObject GobjFeature;

	public GameObject GobjPass;

	public GameObject GobjFeatureUnlock;

	public GameObject GobjWatchADSkip;

	public GameObject GobjGetitGuide;
}
