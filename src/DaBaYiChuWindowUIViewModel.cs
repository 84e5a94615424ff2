/*
 * Backs DaBaYiChuWindowUIView by reading from one of two ILimitHuoBiBattleRuKouService instances,
 * chosen by a flag, and pushing the values into the view. OnInite hooks the view setters to
 * CurAdPlus and IsWatchedAd, and AutoRefreshData fills those properties and a progress slider. The
 * ad flow stores the encoded marker in the service, sets IsWatchedAd and closes the window through
 * the callback given to SetCloseWindow.
 */
using System;
using System.Collections;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(DaBaYiChuWindowUIView))]
public class DaBaYiChuWindowUIViewModel : ViewModeBase<DaBaYiChuWindowUIView>
{
        System.Action OnClickJiXu;
        BindableProperty<bool> IsWatchedAd = new BindableProperty<bool>(true);
        BindableProperty<int>  CurAdPlus   = new BindableProperty<int>();

        bool                 mIsLastEvent;

        /// <summary>
        /// The service is resolved on every access, so SetIsLastEvent must be called before
        /// AutoRefreshData or any click for the choice to take effect.
        /// </summary>
        ILimitHuoBiBattleRuKouService dataManager
        {
                get
                {
                        if (mIsLastEvent)
                        {
                                return JinxServiceFactory.SharedJinxServiceFactory().GetLastLimitHuoBiBattleRuKou();
                        }

                        return JinxServiceFactory.SharedJinxServiceFactory().GetCurLimitHuoBiBattleRuKou();
                }
        }
        System.Action closeWindow;

        protected override void OnInite()
        {
                CurAdPlus.AddEvent(mUIView.SetCurAdPlus);
                IsWatchedAd.AddEvent(mUIView.SetCurAdState);
        }

        public override void AutoRefreshData()
        {
                base.AutoRefreshData();
                CurAdPlus.Value = FaLaoHuHang.JieFaLaoZheng(dataManager.GetMeiRiMaxExtraBattleCount());
                IsWatchedAd.Value = FaLaoHuHang.JieFaLaoChang(dataManager.GetToDayEtraBCState()) == 1111;
                mUIView.SetJiaCangTuPian(dataManager.GetHuoBiGoodsInfo());

                int curCount = FaLaoHuHang.JieFaLaoZheng(dataManager.GetGongChangBattleBiMeiTianJiLuNoExtra());
                int maxCount = FaLaoHuHang.JieFaLaoZheng(dataManager.GetMeiRiZuiDaHuoBiCount());
                // Example: 3 of 10 gives 0.3 and the text "3 / 10". The cast makes this a float
                // division, so a maxCount of 0 yields infinity or NaN instead of throwing. The red
                // point shows once curCount reaches maxCount.
                mUIView.SetSlider((float)curCount/maxCount);
                mUIView.SetSliderLab(string.Format("{0} / {1}",curCount,maxCount));
                mUIView.ShowMaxRedPoint(curCount >= maxCount);
                
                
        }

        public void SetIsLastEvent(bool isLastEvent)
        {
                mIsLastEvent = isLastEvent;
        }
        
        public void SetOnClickJiXu(System.Action callBack)
        {
                OnClickJiXu = callBack;
        }
        public void SetCloseWindow(System.Action callBack)
        {
                closeWindow = callBack;
        }
        
        public void ShowLianXiBtn(bool show)
        {
                mUIView.ShowLianXiBtn(show);
        }

        void ClickJiXu()
        {
                OnClickJiXu?.Invoke();
        }

       void ClickAdButton()
        {
                // Acts only while the stored state does not decode to the marker. The first popup
                // callback starts the ad coroutine; the second stores the marker directly and logs
                // both steps.
                if (FaLaoHuHang.JieFaLaoChang(dataManager.GetToDayEtraBCState()) != 1111)
                {
                       JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(
                       () =>
                       {
                               string m = "WatchAD";
                               // Stopping by the same name first keeps at most one WatchAD running
                               // if this callback fires twice.
                               StopCoroutine(m);
                               StartCoroutine(m);
                       },()=>
                       {
                               FlurryWatchAd(0, true);
                               FlurryWatchAd(1, true);
                               dataManager.SetToDayEtraBCState(FaLaoHuHang.JiaFaLao(1111));
                               IsWatchedAd.Value = true;
                               closeWindow?.Invoke();
                       });
                }
        }

        void ClickUpgrade()
        {
                // The window closes before the notifications go out, and the last-event flag picks
                // which show notification follows.
                closeWindow?.Invoke();
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CHOOSEGAME_CLOSE_VIEW);
                if (mIsLastEvent)
                {
                        NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.RealShowLastHuoDong);
                }
                else
                {
                        NotificationCenter.DefaultCenter.PostNotification(this,JinXNotificationConstant.RealShowCurHuoDong);
                }
        }

        IEnumerator WatchAD()
       {
              
              // Buttons stay frozen and the loading indicator shows for ADwaitTime before the ad
              // is requested.
              MyButton.isFreeze = true;
              JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
              yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
              JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
              MyButton.isFreeze = false;
              // OnStartPlayAd logs step 0 when playback starts. The success callback logs step 1,
              // stores the marker and closes the window.
              SDKADTotalManager.sharedInstance.ShowAd(()=>
              {
                     FlurryWatchAd(1,false);
                     dataManager.SetToDayEtraBCState(FaLaoHuHang.JiaFaLao(1111));
                     IsWatchedAd.Value = true;
                     closeWindow?.Invoke();
              },null,ADWeiZhi.AddHuoDongBiLimit,0,OnStartPlayAd);
       }
       private void FlurryWatchAd(int step,bool ifAdCoin)
       {
             FlurryStatisticsGame.FlurryWatchAd(step, "活动战场看广告增加额外货币上限", ifAdCoin, false);
       }
       private void OnStartPlayAd()
       {
              FlurryWatchAd(0,false);
       }

}
