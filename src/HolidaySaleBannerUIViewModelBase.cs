/*
 * Base view model for holiday sale banners. ShowSaleBanner stores the sale and callbacks and
 * chooses between the normal and the ChunJie buy button. AutoRefreshData then uses server time
 * against the sale's end times to show the original price, show the discount with a countdown, or
 * hide the view. ClickBuyButton tries a DianQuan purchase first and falls back to RMB. On success
 * it marks the sale bought, builds the reward list and shows the reward page. The price choice is
 * made both in RefreshBanner and in GetSaleTypeForBuy, and the two must agree.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public abstract class HolidaySaleBannerUIViewModelBase<T> : ViewModeBase<T>, HolidaySaleBannerUIViewModel
	where T : HolidaySaleBannerUIViewBase
{
	[System.Serializable]
	protected class RoleInfoData
	{
		public int shanZhiId;
		/// <summary>
		/// -1 is the default when no weapon id is set.
		/// </summary>
		public int weaponId = -1;
		public string skinId;
		public string yanId;
		public string yan2Id;
		public string zuiId;
		public string yanYingId;
		public string ziTaiId;
	}

	protected AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
	protected HolidaySaleDataManager mDataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService();

	[SerializeField]
	private Animation openAnimation;
	[SerializeField]
	private GameObject m_NormalButton;
	[SerializeField]
	private ChunJieLimitSaleButton m_ChunJieButton;

	/// <summary>
	/// Null until ShowSaleBanner runs; AutoRefreshData does nothing while it is null.
	/// </summary>
	protected JinxMarketHolidaySaleData mSaleData;
	/// <summary>
	/// Receives whether the sale is bought at the moment CloseWindow runs.
	/// </summary>
	protected Action<bool> CloseWindowCallBack;
	/// <summary>
	/// Invoked after the reward page closes, before any CloseWindow.
	/// </summary>
	protected Action CloseChestUICallBack;
	protected Action OnShowSaleWindow;
	protected HolidaySaleOpenType OpenType;
	protected Vector3 posOffset = Vector3.zero;

	public override void AutoRefreshData()
	{
		base.AutoRefreshData();
		// A refresh that arrives before ShowSaleBanner has set data is ignored.
		if (this.mSaleData == null)
		{
			return;
		}
		this.RefreshBanner();
	}

	protected override void OnReadyShowView()
	{
		base.OnReadyShowView();
		JinxCommonPopup.JuhuaHide();

		OnShowSaleWindow?.Invoke();
	}

	protected override void OnAfterShowView()
	{
		GuidePanleSFX.StopALLNoise = true;
		this.SetAndroidBackBtn();
		if (this.mSaleData != null)
		{
			// An AudioName of "0" leaves the music unchanged. CloseWindow uses the same test to
			// decide whether to restore the UI music.
			if (this.mSaleData.AudioName != "0")
			{
				this.mAudioService.StopUIBGM();
				this.mAudioService.PlayBGM(this.mSaleData.AudioName, 1f, true, true, 1f);
			}
		}
		if (this.openAnimation != null)
		{
			this.openAnimation.Play("CuXiaoShow");
		}
	}

	protected override void OnReadyHideView()
	{
		base.OnReadyHideView();
		if (this.openAnimation != null)
		{
			this.openAnimation.Stop();
		}
	}

	public void SetAndroidBackBtn()
	{
		// Registers CloseWindow as QiXunADManager's back handler for this banner.
		QiXunADManager.SetonClickAndBackBth(new Action(this.CloseWindow));
	}

	public virtual void CloseWindow()
	{
		// Unity delays the actual destruction until the end of the frame, so the music reset below
		// still runs.
		CloseWindowCallBack?.Invoke(mDataManager.GetHolidaySaleIsBuy(mSaleData));
		UnityEngine.Object.Destroy(base.gameObject);

		GuidePanleSFX.StopALLNoise = false;

		if (mSaleData != null)
		{
			if (mSaleData.AudioName != "0")
			{
				mAudioService.StopBGM(mSaleData.AudioName);
				mAudioService.PlayUIBGM();
			}
		}
	}

	public virtual void ShowSaleBanner(JinxMarketHolidaySaleData data, Action onShowSaleWindow, Action closeChestUICallBack, Action<bool> closeWindowCallBack)
	{
		this.mUIView.DoHide();
		this.mSaleData = data;
		this.CloseChestUICallBack = closeChestUICallBack;
		this.CloseWindowCallBack = closeWindowCallBack;
		this.OnShowSaleWindow = onShowSaleWindow;
		// Keeps the parent's x and y local offset with z set to 0.
		posOffset = new Vector3(this.transform.parent.localPosition.x, this.transform.parent.localPosition.y, 0);
		// The ChunJie button is used only during the ChunJie sale and only when this SaleID has a
		// ChunJieLimitPurchaseIDs entry. Otherwise it falls through to the normal button.
		if (this.mDataManager.IsChunJieLimitSale())
		{
			if (SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs.TryGetValue(this.mSaleData.SaleID, out string dingDanId))
			{
				UIViewEx.SetActiveEx(m_NormalButton, false);
				UIViewEx.SetActiveEx(m_ChunJieButton, true);

				m_ChunJieButton?.SetLabZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(dingDanId, "0"));
				m_ChunJieButton?.SetLabDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(dingDanId, "0"));
				m_ChunJieButton?.SetBuyStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(dingDanId));
				m_ChunJieButton?.ShowGobjZhiGouYuanJia(false);
				m_ChunJieButton?.ShowGobjDianQuanYuanJia(false);

				// When the ChunJie countdown ends, the banner closes itself.
				m_ChunJieButton?.SetDaoJiShi(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().ChunJieLimitSaleEndTime(), CloseWindow);

				m_ChunJieButton?.SetOnBuyButtonClickedCallback(ClickBuyButton);

				return;
			}
		}

		UIViewEx.SetActiveEx(m_NormalButton, true);
		UIViewEx.SetActiveEx(m_ChunJieButton, false);
	}

	public void SetHolidaySaleOpenType(HolidaySaleOpenType openType)
	{
		OpenType = openType;
	}

	protected virtual void RefreshBanner()
	{
		// Both lambdas capture this variable itself, so ShowYouHui sees the YouHui end time
		// assigned further down, and its countdown targets that time plus one second.
		DateTime endTime = default(DateTime);
		Action ShowYuanJia = () =>
		{
			this.mUIView.SetLabZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(this.mSaleData.YuanJiaPurchaseID, "0"));
			this.mUIView.SetLabDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(this.mSaleData.YuanJiaPurchaseID, "0"));
			this.mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(this.mSaleData.YuanJiaPurchaseID, "0"));
			this.mUIView.SetBuyStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(this.mSaleData.YuanJiaPurchaseID), JinxBillingService.IsPayForDouZuan);
			this.mUIView.ShowGobjZhiGouYuanJia(false);
			this.mUIView.ShowGobjDianQuanYuanJia(false);
			this.mUIView.ShowGobjDouZuanYuanJia(false);
		};
		Action ShowYouHui = () =>
		{
			this.mUIView.SetLabZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(this.mSaleData.PurchaseID, "0"));
			this.mUIView.SetLabDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(this.mSaleData.PurchaseID, "0"));
			this.mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(this.mSaleData.PurchaseID, "0"));
			this.mUIView.SetBuyStatus(JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(this.mSaleData.PurchaseID), JinxBillingService.IsPayForDouZuan);
			this.mUIView.ShowGobjZhiGouYuanJia(true);
			this.mUIView.SetLabYuanJiaZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(this.mSaleData.YuanJiaPurchaseID, "0"));
			this.mUIView.ShowGobjDianQuanYuanJia(true);
			this.mUIView.SetLabYuanJiaDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(this.mSaleData.YuanJiaPurchaseID, "0"));
			this.mUIView.ShowGobjDouZuanYuanJia(true);
			this.mUIView.SetLabYuanJiaDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(this.mSaleData.YuanJiaPurchaseID, "0"));
			this.mUIView.SetDaoJiShi(endTime.AddSeconds(1), CloseWindow);
		};

		// Decision order: with no end time, show the original price. If the sale end has passed,
		// Equip shows the original price and other types hide. If the YouHui end has passed, show
		// the original price. Otherwise show the discount.
		bool hasEndTime;
		if (this.OpenType == HolidaySaleOpenType.Equip)
		{
			hasEndTime = this.mDataManager.TryGetHolidaySaleEndTimeOnEquipPage(this.mSaleData, out endTime);
		}
		else
		{
			hasEndTime = this.mDataManager.TryGetHolidaySaleEndTime(this.mSaleData, out endTime);
		}

		if (hasEndTime == false)
		{
			ShowYuanJia();
			return;
		}

		// The value is compared with DateTime.Ticks, so it must be on the same tick scale.
		long sumAddTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang();
		if (endTime.Ticks <= sumAddTime)
		{
			if(OpenType == HolidaySaleOpenType.Equip)
			{
				ShowYuanJia();
				return;
			}
			HideView();
			return;
		}

		if(this.OpenType == HolidaySaleOpenType.Equip)
		{
			endTime = mDataManager.GetHolidaySaleYouHuiEndTimeOnEquipPage(this.mSaleData);;
		}
		else
		{
			endTime = mDataManager.GetHolidaySaleYouHuiEndTime(this.mSaleData);
		}

		if (endTime.Ticks <= sumAddTime)
		{
			ShowYuanJia();
			return;
		}

		ShowYouHui();
	}

	protected virtual void ClickBuyButton()
	{
		if (this.mSaleData == null)
		{
			return;
		}
		// Resolved once, and the same id is used for both the DianQuan attempt and the RMB
		// fallback.
		var saleType = GetSaleTypeForBuy();

		JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleType, msg =>
		{
			// Success counts only when the returned id equals the requested one. A mismatch is
			// passed to ShowYouCHEATme with both values.
			if (msg != saleType)
			{
				GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="+ saleType + "==="+ msg);
			}
			else
			{
				FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleType, "HolidaySaleBannerUIViewModel", "ClickBuyButton");
				DoScene(false);
			}
		}, (failMsg) =>
		{
			JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleType, (msg) =>
			{
				LocDBFeeCharging df = LocDBFeeChargingOpt.instance.getFee(saleType);
				// RMB success requires a fee record for saleType whose goodsCode matches the
				// returned message.
				if(df!=null && df.goodsCode.Equals(msg))
				{
					FlurryStatisticsGame.GaoChengGGetReward(msg, "HolidaySaleBannerUIViewModel", "ClickBuyButton");
					DoScene(true);
				}
				else
				{
					GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleType + "===" + msg);
				}
			});
			// Logged as soon as the RMB request starts, not inside its callback.
			FlurryStatisticsGame.PurchaseInfo(saleType, "HolidaySaleBannerUIViewModel", "ClickBuyButton");
		});

		void DoScene(bool isRMB)
		{
			FlurryStatisticsGame.ZhiFuSuccess(isRMB, mSaleData.SaleID);
			// 购买成功
			JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().SetHolidaySaleIsBuy(this.mSaleData, true);
			this.mUIView.DoHide();

			List<JinxReward> rewardList = new List<JinxReward>();
			JinxReward tempReward;
			int repeatCount = 0;
			int tempRepeatCount = 0;
			// Part rewards (prefix e or h) and pose rewards (prefix Pose_e) add to repeatCount.
			// Those already owned add to tempRepeatCount and are left out of the list. All other
			// rewards pass through unchanged.
			for (int i = 0; i < mSaleData.NormalReward.Count; i++)
			{
				tempReward = mSaleData.NormalReward[i];
				if (tempReward.rewardType.StartsWith("e") || tempReward.rewardType.StartsWith("h"))
				{
					if (JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(tempReward.rewardType).IsOwnForSort)
					{
						tempRepeatCount++;
					}
					else
					{
						rewardList.Add(tempReward);
					}
					repeatCount++;
				}
				else if (tempReward.rewardType.StartsWith("Pose_e"))
				{
					string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
					string gotZiTaiId = "";
					// With no user id, or with "-1", gotZiTaiId stays empty, so the pose counts as
					// not owned.
					if (!string.IsNullOrEmpty(userId) && !"-1".Equals(userId))
					{
						string md5 = (tempReward.rewardType + userId).JiaFaLao();
						gotZiTaiId = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().IsGotShanZhiPose(md5);
						gotZiTaiId = gotZiTaiId.JieFaLaoZi().Replace(userId, "");
					}
					if (gotZiTaiId.Equals(tempReward.rewardType))
					{
						tempRepeatCount++;
					}
					else
					{
						rewardList.Add(tempReward);
					}
					repeatCount++;
				}
				else
				{
					rewardList.Add(tempReward);
				}
			}
			// tempRepeatCount > 0 implies repeatCount > 0, so the division is safe.
			if (tempRepeatCount > 0)
			{
				string priceStr = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetDianJuanJiaGe(this.mSaleData.PurchaseID);
				if (!string.IsNullOrEmpty(priceStr))
				{
					string md5 = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
					if (!string.IsNullOrEmpty(md5) && !"-1".Equals(md5))
					{
						string miyao = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetCurDianJuanJiaGeMiYAO();
						priceStr = priceStr.LianHuaQingWenstr();
						int price = IntTool.Parse(priceStr.Replace(miyao, ""));
						tempReward = new JinxReward();
						tempReward.rewardType = "q004";
						// Gives the owned share of the price. Example: price 60, 4 counted
						// rewards, 1 owned, gives 60/4*1 = 15. Convert.ToInt32 rounds halves to
						// even.
						tempReward.rewardCount = System.Convert.ToInt32((float)price / (float)repeatCount * tempRepeatCount);
						rewardList.Add(tempReward);
					}
				}
			}
			// Under OldSale the banner stays open and the owner's callback decides; other open
			// types close here.
			chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, () =>
			{
				this.CloseChestUICallBack?.Invoke();
				if (OpenType != HolidaySaleOpenType.OldSale)
				{
					CloseWindow();
				}
			});
		}

		// ChunJie ids take priority. Otherwise this checks only the YouHui end time against server
		// time and does not check the sale end itself, unlike RefreshBanner.
		string GetSaleTypeForBuy()
		{
			if (this.mDataManager.IsChunJieLimitSale())
			{
				if (SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs.TryGetValue(this.mSaleData.SaleID, out string dingDanId))
				{
					return dingDanId;
				}
			}

			string saleType;
			bool hasEndTime;
			DateTime endTime;
			if (this.OpenType == HolidaySaleOpenType.Equip)
			{
				hasEndTime = this.mDataManager.TryGetHolidaySaleEndTimeOnEquipPage(this.mSaleData, out endTime);
			}
			else
			{
				hasEndTime = this.mDataManager.TryGetHolidaySaleEndTime(this.mSaleData, out endTime);
			}
			if (hasEndTime == false)
			{
				saleType = this.mSaleData.YuanJiaPurchaseID;
			}
			else
			{
				long sumAddTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime().JieFaLaoChang();

				if (this.OpenType == HolidaySaleOpenType.Equip)
				{
					endTime = mDataManager.GetHolidaySaleYouHuiEndTimeOnEquipPage(this.mSaleData);
				}
				else
				{
					endTime = mDataManager.GetHolidaySaleYouHuiEndTime(this.mSaleData);
				}
				if (endTime.Ticks <= sumAddTime)
				{
					saleType = this.mSaleData.YuanJiaPurchaseID;
				}
				else
				{
					saleType = mSaleData.PurchaseID;
				}
			}
			return saleType;
		}
	}
}
