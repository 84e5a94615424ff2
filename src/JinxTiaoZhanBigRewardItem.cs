/*
 * Fills one challenge-mode "big reward" cell from a JinxLevelModeRewardData, its state and a skip
 * flag. The first letter of the reward type string drives every choice. w, e and h rewards show a
 * pooled 3D model under GobjModelParent; other rewards show a goods icon. Weapon rewards (w) also
 * fill attack and multiplier labels, with the weapon id parsed out of the type string. Each of the
 * four states (NOW, FEATURE, COMPLETED, PASS) has its own root object and labels. The refresh sets
 * only the labels belonging to the current state and activates only that state's root.
 */
using System;
using BrireRel;
using UnityEngine;

public class JinxTiaoZhanBigRewardItem : MonoBehaviour
{
	/// <summary>
	/// Layer given to spawned model parts via NGUITools.SetLayer. It is virtual, so a derived class
	/// can render models on another layer.
	/// </summary>
	protected virtual int WeaponClip
	{
		get
		{
			return 29;
		}
	}

	public void RefreshBigRewardItem(JinxLevelModeRewardData _CurJinxLevelModeRewardData, TiaoZhanZhuangTai CurBigRewardZhuangTai, bool CanShowSkip)
	{
		this.SetBigRewardItem(_CurJinxLevelModeRewardData, CurBigRewardZhuangTai, CanShowSkip);
	}

	private void SetBigRewardItem(JinxLevelModeRewardData _CurJinxLevelModeRewardData, TiaoZhanZhuangTai CurZhuangTai, bool CanShowSkip)
	{
		// The letter test is case-insensitive. For example, "W12" and "h3" both take the model
		// path, while any other first letter takes the icon path.
		string rewardType = _CurJinxLevelModeRewardData.levelRewards.rewardType;
		bool isModelReward = false;
		if (rewardType.StartsWith("w") || rewardType.StartsWith("W") || rewardType.StartsWith("e") || rewardType.StartsWith("E") || rewardType.StartsWith("h") || rewardType.StartsWith("H"))
		{
			isModelReward = true;
			this.SetModelReward(_CurJinxLevelModeRewardData, CurZhuangTai);
			if (rewardType.StartsWith("w") || rewardType.StartsWith("W"))
			{
				ZuoLuoData weaponFromRewardName = this.GetWeaponFromRewardName(rewardType);
				this.SetWeaponInfo(weaponFromRewardName, CurZhuangTai);
			}
		}
		else
		{
			this.SetICONReward(rewardType);
		}
		// These steps run for both paths. The final two calls show exactly one of the model parent
		// and the icon root.
		this.SetRewrdPos(CurZhuangTai, rewardType);
		this.SetItmeBth(CurZhuangTai, CanShowSkip, _CurJinxLevelModeRewardData.LevelIndex);
		this.SetBannerInfo(CurZhuangTai, _CurJinxLevelModeRewardData.LevelIndex, rewardType);
		this.SetGameobjectShow(this.GobjModelParent, isModelReward);
		this.SetGameobjectShow(this.GobjRewardICON, !isModelReward);
	}

	private void SetItmeBth(TiaoZhanZhuangTai CurZhuangTai, bool CanShowSkip, int levelindex)
	{
		// The watch-ad skip is shown only in the NOW state when the caller allows it.
		this.SetWatchADUnlockTravelCanShow(CanShowSkip && CurZhuangTai == TiaoZhanZhuangTai.NOW);
		this.GobjNow.SetActive(CurZhuangTai == TiaoZhanZhuangTai.NOW);
		this.GobjGetIt.SetActive(CurZhuangTai == TiaoZhanZhuangTai.COMPLETED);
		this.GobjFeature.SetActive(CurZhuangTai == TiaoZhanZhuangTai.FEATURE);
		this.GobjPass.SetActive(CurZhuangTai == TiaoZhanZhuangTai.PASS);
		// ElmeTiaDSer.isGetRewardGuide is a static flag, also used by the normal item. The first
		// COMPLETED item within the first three levels shows the guide and sets the flag, so later
		// items hide it. If GobjGetitGuide is null, the flag stays unset.
		if (CurZhuangTai == TiaoZhanZhuangTai.COMPLETED && levelindex <= 3 && !ElmeTiaDSer.isGetRewardGuide)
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

	private void SetBannerInfo(TiaoZhanZhuangTai CurZhuangTai, int LevelIndex, string RewardType)
	{
		switch (CurZhuangTai)
		{
		case TiaoZhanZhuangTai.NOW:
			this.SetBigRewardName(RewardType, this.LabNowItemName);
			this.SetLevelIndex(LevelIndex, this.LabNowLevelIndex);
			break;
		case TiaoZhanZhuangTai.FEATURE:
			this.SetBigRewardName(RewardType, this.LabFeatureItemName);
			this.SetLevelIndex(LevelIndex, this.LabFeatureLevelIndex);
			break;
		case TiaoZhanZhuangTai.COMPLETED:
			this.SetBigRewardName(RewardType, this.LabGetItItemName);
			this.SetLevelIndex(LevelIndex, this.LabGetItLevelIndex);
			break;
		case TiaoZhanZhuangTai.PASS:
			this.SetBigRewardName(RewardType, this.LabPassItemName);
			this.SetLevelIndex(LevelIndex, this.LabPassLevelIndex);
			break;
		}
	}

	private void SetModelReward(JinxLevelModeRewardData _CurJinxLevelModeRewardData, TiaoZhanZhuangTai CurZhuangTai)
	{
		if (this.GobjModelParent != null)
		{
			// Pooled models from a previous refresh go back to the pool before a new one is
			// requested.
			if (this.GobjModelParent.transform.childCount > 0)
			{
				for (int i = 0; i < this.GobjModelParent.transform.childCount; i++)
				{
					ObjectPool.DefaultObjectPool.returnObjectToPool(this.GobjModelParent.transform.GetChild(i).gameObject);
				}
			}
			string rewardType = _CurJinxLevelModeRewardData.levelRewards.rewardType;
			string modelObjectLujin = this.GetModelObjectLujin(rewardType);
			if (_CurJinxLevelModeRewardData != null)
			{
				this.IniteMode(modelObjectLujin, _CurJinxLevelModeRewardData.LocalPos, _CurJinxLevelModeRewardData.localScale, _CurJinxLevelModeRewardData.localRot);
			}
		}
	}

	private string GetModelObjectLujin(string RewardName)
	{
		IZBBaseData izbbaseData = null;
		if (RewardName.StartsWith("w") || RewardName.StartsWith("W"))
		{
			izbbaseData = this.GetWeaponFromRewardName(RewardName);
		}
		else if (RewardName.StartsWith("e") || RewardName.StartsWith("E") || RewardName.StartsWith("h") || RewardName.StartsWith("H"))
		{
			// Every 't' or 'T' is removed, not just the second letter. For example, "et42" becomes
			// "e42" and "ht7" becomes "h7". The result is looked up as a part id.
			string partId = RewardName.Replace("t", "").Replace("T", "");
			izbbaseData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(partId);
		}
		if (izbbaseData != null)
		{
			return izbbaseData.PartPrefabPath;
		}
		// An empty path tells IniteMode to spawn nothing.
		return "";
	}

	private void IniteMode(string ObjectLujin, Vector3 localPos, Vector3 localScal, Vector3 localRot)
	{
		if (ObjectLujin != "")
		{
			ObjectPool defaultObjectPool = ObjectPool.DefaultObjectPool;
			string name = ObjectLujin;
			// Runs when the pool delivers the object, possibly after this method returns. The
			// position, scale and rotation values are captured by the closure. The model parent is
			// activated only once a part exists.
			Action<GameObject> onAfterCreate = delegate(GameObject ModelPart)
			{
				NGUITools.SetLayer(ModelPart, this.WeaponClip);
				ModelPart.transform.parent = this.GobjModelParent.transform;
				ModelPart.transform.localPosition = localPos;
				ModelPart.transform.localScale = localScal;
				ModelPart.transform.localEulerAngles = localRot;
				this.GobjModelParent.SetActive(true);
			};
			defaultObjectPool.GetObjectFromPool(name, onAfterCreate, null, null, true, false);
		}
	}

	private void SetRewrdPos(TiaoZhanZhuangTai CurZhuangTai, string RewardType)
	{
		switch (CurZhuangTai)
		{
		case TiaoZhanZhuangTai.NOW:
			// Only non-weapon rewards move the model parent's parent, to x -48 in NOW and x -80 in
			// the other states. Weapons keep the position they already have.
			if (!RewardType.StartsWith("w") && !RewardType.StartsWith("W") && this.GobjModelParent != null)
			{
				this.GobjModelParent.transform.parent.localPosition = new Vector3(-48f, 41f, 0f);
			}
			break;
		case TiaoZhanZhuangTai.COMPLETED:
		case TiaoZhanZhuangTai.PASS:
		case TiaoZhanZhuangTai.FEATURE:
			if (!RewardType.StartsWith("w") && !RewardType.StartsWith("W") && this.GobjModelParent != null)
			{
				this.GobjModelParent.transform.parent.localPosition = new Vector3(-80f, 41f, 0f);
			}
			break;
		}
	}

	private void SetWeaponInfo(ZuoLuoData m_Weapon, TiaoZhanZhuangTai CurZhuangTai)
	{
		// The NGUI colour prefix renders the text in opaque white. For example, 120 and 300 give
		// "[FFFFFFFF]120/300". The multiplier is formatted with "P0" and prefixed with "+".
		string atkText = string.Format("[FFFFFFFF]{0}/{1}", m_Weapon.UIChuShiMeiLi, m_Weapon.UITopMeiLi);
		string multipleText = "+" + floatTool.ToStringEX(m_Weapon.UITopFenShuJiaCheng, "P0");
		switch (CurZhuangTai)
		{
		case TiaoZhanZhuangTai.NOW:
			if (this.LabNowWeapnATK != null)
			{
				this.LabNowWeapnATK.text = atkText;
			}
			if (this.LabNowWeapnMutiPle != null)
			{
				this.LabNowWeapnMutiPle.text = multipleText;
			}
			XinZBExpansion.SetPinJieLabel(this.LabNowATKIcon, m_Weapon.PinJie);
			break;
		case TiaoZhanZhuangTai.COMPLETED:
			if (this.LabGetItWeapnATK != null)
			{
				this.LabGetItWeapnATK.text = atkText;
			}
			if (this.LabGetItWeapnMutiPle != null)
			{
				this.LabGetItWeapnMutiPle.text = multipleText;
			}
			XinZBExpansion.SetPinJieLabel(this.LabGetItATKIcon, m_Weapon.PinJie);
			break;
		case TiaoZhanZhuangTai.PASS:
			if (this.LabPassWeapnATK != null)
			{
				this.LabPassWeapnATK.text = atkText;
			}
			if (this.LabPassWeapnMutiPle != null)
			{
				this.LabPassWeapnMutiPle.text = multipleText;
			}
			XinZBExpansion.SetPinJieLabel(this.LabPassATKIcon, m_Weapon.PinJie);
			break;
		case TiaoZhanZhuangTai.FEATURE:
			if (this.LabFeatureWeapnATK != null)
			{
				this.LabFeatureWeapnATK.text = atkText;
			}
			if (this.LabFeatureWeapnMutiPle != null)
			{
				this.LabFeatureWeapnMutiPle.text = multipleText;
			}
			XinZBExpansion.SetPinJieLabel(this.LabFeatureATKIcon, m_Weapon.PinJie);
			break;
		}
	}

	private void SetICONReward(string RewardType)
	{
		// Goods config is keyed by the raw reward type string.
		GoodsInfo goodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(RewardType);
		this.SprRewardIcon.spriteName_UIAtlas(goodsInfo);
	}

	private void SetGameobjectShow(GameObject _CurGameObject, bool isShow)
	{
		if (_CurGameObject != null)
		{
			_CurGameObject.SetActive(isShow);
		}
	}

	private void SetLevelIndex(int LevelIndex, UILabel m_Lab)
	{
		if (m_Lab != null)
		{
			if (LevelIndex < 10)
			{
				m_Lab.text = "0" + LevelIndex.ToString();
				return;
			}
			m_Lab.text = LevelIndex.ToString();
		}
	}

	private void SetBigRewardName(string RewardType, UILabel m_Lab)
	{
		if (m_Lab != null)
		{
			string text = "";
			// Weapon names come from the weapon's PartName, other rewards from the goods
			// localizedName. Both are translated through the language service.
			if (RewardType.StartsWith("w") || RewardType.StartsWith("W"))
			{
				ZuoLuoData weaponFromRewardName = this.GetWeaponFromRewardName(RewardType);
				text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(weaponFromRewardName.PartName);
			}
			else
			{
				GoodsInfo goodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(RewardType);
				text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(goodsInfo.localizedName);
			}
			m_Lab.text = text;
		}
	}

	private ZuoLuoData GetWeaponFromRewardName(string RewardName)
	{
		int id;
		// The id starts after an optional 't' or 'T' in the second position. For example, "wt15"
		// and "w15" both give 15. A non-numeric remainder makes int.Parse throw, and a
		// one-character name makes Substring throw.
		if (RewardName.Substring(1, 1).Equals("t") || RewardName.Substring(1, 1).Equals("T"))
		{
			id = int.Parse(RewardName.Substring(2));
		}
		else
		{
			id = int.Parse(RewardName.Substring(1));
		}
		return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id);
	}

	public void SetWatchADUnlockTravelCanShow(bool CanShow)
	{
		// GobjWatchADSkip must be assigned, since it is activated or hidden on every refresh.
		this.GobjWatchADSkip.SetActive(CanShow);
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

	public GameObject GobjNow;

	public GameObject GobjGetIt;

	public GameObject GobjFeature;

	public GameObject GobjPass;

	public GameObject GobjModelParent;

	public GameObject GobjRewardICON;

	public GameObject GobjWatchADSkip;

	public GameObject GobjGetitGuide;

	public UISprite SprRewardIcon;

	public UISprite SprFeatureATKIcon;

	public UISprite SprGetItATKIcon;

	public UISprite SprNowATKIcon;

	public UISprite SprPassATKIcon;

	public UILabel LabGetItLevelIndex;

	public UILabel LabNowLevelIndex;

	public UILabel LabFeatureLevelIndex;

	public UILabel LabPassLevelIndex;

	public UILabel LabGetItItemName;

	public UILabel LabNowItemName;

	public UILabel LabFeatureItemName;

	public UILabel LabPassItemName;

	public UILabel LabFeatureWeapnATK;

	public UILabel LabGetItWeapnATK;

	public UILabel LabNowWeapnATK;

	public UILabel LabPassWeapnATK;

	public UILabel LabFeatureWeapnMutiPle;

	public UILabel LabGetItWeapnMutiPle;

	public UILabel LabNowWeapnMutiPle;

	public UILabel LabPassWeapnMutiPle;

	public UILabel LabFeatureATKIcon;

	public UILabel LabGetItATKIcon;

	public UILabel LabNowATKIcon;

	public UILabel LabPassATKIcon;

	protected int LevelNum;
}
