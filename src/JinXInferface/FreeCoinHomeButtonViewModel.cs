/*
 * View model for the home screen's free-coin button. AutoRefreshData counts the claims left
 * against AdvertisingCollectionServiceImpl.limitTimeSecond and then either shows a finished state
 * or works out the next claim time. Update redraws the countdown every frame while isRunning is
 * set. The next claim time is kept in the static nextDateTick as the string from
 * FaLaoHuHang.JiaFaLao, and UpdateTimeStr reads it back through JieFaLaoChang. The static
 * CangetFreecoin is set to Finish, CanGet or DaoJiShi for other code to read.
 */
using System;
using BrireRel;
using UnityEngine;

namespace JinXInferface
{
	public class FreeCoinHomeButtonViewModel : ViewModeBase<FreeCoinHomeButtonView>
	{
		private AdvertisingCollectionServiceImpl advertisingCollectionService
		{
			get
			{
				return JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService();
			}
		}

		private INewbieGuideService GuideService
		{
			get
			{
				return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
			}
		}

		private void Update()
		{
			if (this.isRunning)
			{
				this.UpdateTimeStr();
			}
		}

		protected override void OnInite()
		{
			base.OnInite();
			// Ties the guide flag to the view so that every later change to
			// needShowGuideView.Value calls SetGuideState.
			this.needShowGuideView.AddEvent(new BindablePropertyValueChangeDelegate<bool>.CallBack(this.mUIView.SetGuideState), -1, true);
			this.advertisingCollectionService.GetFreeCoinIsAfterLastDay();
			this.isRunning = false;
			// Starts from DateTime.MinValue, so UpdateTimeStr sees a negative gap and shows the
			// claimable state until a real time is stored.
			FreeCoinHomeButtonViewModel.nextDateTick = FaLaoHuHang.JiaFaLao(DateTime.MinValue.Ticks);
			base.HideView();
		}

		public override void AutoRefreshData()
		{
			base.AutoRefreshData();
			int numFreecoin = this.advertisingCollectionService.GetNumFreecoin;
			// Claims left for the day: a table of 3 entries with 1 claim used gives 2.
			int num = AdvertisingCollectionServiceImpl.limitTimeSecond.Length - numFreecoin;
			if (num <= 0)
			{
				this.SetTomorrow();
			}
			else
			{
				// Runs only when num is above zero, so numFreecoin is below limitTimeSecond.Length
				// and the index in RefreshNextFreeCoinTime stays in range.
				this.RefreshNextFreeCoinTime();
				this.mUIView.ShowGobjCiShu(true);
				this.UpdateTimeStr();
				// The count background takes one colour during a countdown and another when a
				// claim is ready.
				this.mUIView.SetShengYuTimesBgColor(this.isRunning ? new Color32(17, 17, 17, byte.MaxValue) : new Color32(byte.MaxValue, 18, 92, byte.MaxValue));
				this.mUIView.SetFreeCoinShengYuTimes(num);
			}
			JinxPushNotificationService.SharedJinxPushNotificationService.notifyFreeMarketBox();
			bool isHasGuided = this.GuideService.IsGuideOccured(10200);
			// The guide shows only if guide 10200 has not happened, the event-shop guide is not
			// due, and ElmeTiaDSer asks for the free-coin guide.
			this.needShowGuideView.Value = (!isHasGuided && !ElmeTiaDSer.isNeedShowHuodongShopGuide() && ElmeTiaDSer.NeedShowFreeCoinGuide());
		}

		private void RefreshNextFreeCoinTime()
		{
			// Before guide 10200 has happened, nextDateTick keeps its earlier value, so the button
			// can stay claimable.
			if (this.GuideService.IsGuideOccured(10200))
			{
				DateTime dateTime;
				// A negative stored time means none is set yet, so one is built from server time
				// plus the wait for the current claim count and then saved.
				if (this.advertisingCollectionService.GetNextFreeCoinDateTime < 0L)
				{
					int numFreecoin = this.advertisingCollectionService.GetNumFreecoin;
					// The wait for claim number numFreecoin, in seconds; a value of 300 puts the
					// next claim five minutes after the current server time.
					int num = (int)AdvertisingCollectionServiceImpl.limitTimeSecond[numFreecoin];
					dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
					dateTime = dateTime.AddSeconds((double)num);
					this.advertisingCollectionService.SetNextFreeCoinDateTime(dateTime.Ticks, true);
				}
				else
				{
					long nextFreeCoinDateTime = this.advertisingCollectionService.GetNextFreeCoinDateTime;
					dateTime = new DateTime(nextFreeCoinDateTime);
				}
				FreeCoinHomeButtonViewModel.nextDateTick = FaLaoHuHang.JiaFaLao(dateTime.Ticks);
			}
		}

		private void UpdateTimeStr()
		{
			DateTime dateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
			TimeSpan timeSpan = new DateTime(FaLaoHuHang.JieFaLaoChang(FreeCoinHomeButtonViewModel.nextDateTick)) - dateTime;
			// Cast to whole seconds; 125 seconds gives the label 02:05 through minutes 2 and
			// seconds 5.
			int secondsLeft = (int)timeSpan.TotalSeconds;
			if (secondsLeft <= 0)
			{
				this.isRunning = false;
				this.mUIView.SetFreeCoinButtonLab(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Home_Freecoin_Title"));
				FreeCoinHomeButtonViewModel.CangetFreecoin = FreeCoinStatu.CanGet;
				return;
			}
			int minutes = secondsLeft / 60;
			int seconds = secondsLeft % 60;
			this.mUIView.SetFreeCoinButtonLab(string.Format(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("COINS") + "\n{0}:{1}", minutes.ToString("00"), seconds.ToString("00")));
			this.isRunning = true;
			FreeCoinHomeButtonViewModel.CangetFreecoin = FreeCoinStatu.DaoJiShi;
		}

		private void SetTomorrow()
		{
			FreeCoinHomeButtonViewModel.CangetFreecoin = FreeCoinStatu.Finish;
			this.isRunning = false;
			this.mUIView.ShowGobjCiShu(false);
			this.mUIView.SetFreeCoinButtonLab(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Home_Freecoin_Title"));
		}

		public void SetOnClickBttonDo(Action<bool> onClickButton)
		{
			this.mOnClickButton = onClickButton;
		}

		private void FreeCoinClickBtn2View()
		{
			Action<bool> action = this.mOnClickButton;
			if (action != null)
			{
				// Tells the click handler whether guide 10200 has not happened yet; the guide view
				// is then hidden.
				action(!this.GuideService.IsGuideOccured(10200));
			}
			this.needShowGuideView.Value = false;
		}

		public void RefreshFreeCoinButton()
		{
			this.AutoRefreshData();
		}

		private BindableProperty<bool> needShowGuideView = new BindableProperty<bool>(true, false);

		public static FreeCoinStatu CangetFreecoin = FreeCoinStatu.Finish;

		public static string nextDateTick = "";

		private bool isRunning;

		private Action<bool> mOnClickButton;
	}
}
