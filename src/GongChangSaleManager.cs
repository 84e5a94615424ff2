/*
 * Runs the factory activity's sale page. InitSalePage binds the coin and exchange sale lists, the
 * daily offer, and the box, investment and ad panels to data from the current activity service,
 * and stores the caller's reward, back-button and refresh callbacks. ShowSalePage then refreshes
 * the panels and shows the view. A sale click starts a purchase through the billing service, and
 * either accepted payment path runs a local _fun that bumps the stored purchase count, refreshes
 * the clicked item and hands rewards to the stored reward callback. The point-balance label is
 * updated through a handler registered in InitSalePage and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class GongChangSaleManager : ViewBase
{
    [SerializeField]
    private GongChangNormalSaleList NormalSaleList;
    [SerializeField]
    private GongChangDuiHuanSaleList DuiHuanSaleList;
    [SerializeField]
    private GCDailySaleUIViewModel MeiRiSaleItem;
    [SerializeField]
    private TouZiUIViewModel TouZiVM;
    [SerializeField]
    private WeiLaiHeZiUIViewModel HeZiVM;
    [SerializeField]
    private GongChangDailyAdUIViewModel AdVM;

    [SerializeField]
    private UILabel labDianQuanCount;

    /// <summary>
    /// Reward-granting callback supplied by InitSalePage. It receives the rewards, a completion
    /// action and two strings: this class name and a caller label. Every purchase and ad reward
    /// goes through it, and nothing is granted while it is null.
    /// </summary>
    private Action<List<JinxReward>, Action, string, string> mOnFaJiang;
    private Action mSetAndroidBackBtnToCloseWindow;
    private Action mOnMaiCGHuoBiSale;
    private Action mRefreshHuoBiCount;

    [SerializeField]
    private GameObject DuiHuanCoinList;
    [SerializeField]
    private GameObject ZhanChangCoinList;
    [SerializeField]
    private GameObject DuiHuanCoinSprite;
    [SerializeField]
    private GameObject ZhanChangCoinSprite;
    [SerializeField]
    private GameObject x2LableTips;

    /// <summary>
    /// Records which of the two coin list states showCoinSaleList last applied, so ChangeSaleList
    /// can flip it.
    /// </summary>
    private bool mListShow = true;

    [SerializeField]
    private Animation ListMove;

    /// <summary>
    /// Looked up from the service factory on every access rather than cached, so each read uses
    /// whichever activity the factory returns at that moment.
    /// </summary>
    private GongChangHDDataService dataService => JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();

    /// <summary>
    /// Starts hidden; the page becomes visible only through ShowSalePage.
    /// </summary>
    protected override void DoInitialize()
    {
        DoHide();
    }

    /// <summary>
    /// Removes the handler registered in InitSalePage, so the count source no longer calls
    /// SetDianQuanCount once this object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(SetDianQuanCount);
    }

    /// <summary>
    /// Must run before ShowSalePage, because the panels and lists that ShowSalePage refreshes or
    /// that clicks use are bound here. ShuaXinCuXiaoYeQianHongDian and showSimplePopupWindow are
    /// not stored; they go straight to the ad panel.
    /// </summary>
    public void InitSalePage(Action<List<JinxReward>, Action, string, string> FaJiang, Action AndroidBackBtnDo,
        Action MaiCGHuoBiSaleDo, Action<bool> ShuaXinCuXiaoYeQianHongDian, Action ShuaXinHuoBi,Action<string> showSimplePopupWindow) {
        QiaoYeBiManager.RegisterUI2DianJuanCount(SetDianQuanCount, true);

        mOnFaJiang = FaJiang;
        mSetAndroidBackBtnToCloseWindow = AndroidBackBtnDo;
        mOnMaiCGHuoBiSale = MaiCGHuoBiSaleDo;
        mRefreshHuoBiCount = ShuaXinHuoBi;

        // Resets the coin lists to the state where the exchange list and the x2 tip are visible.
        showCoinSaleList(true);

        NormalSaleList.InitSaleList(dataService.GetHuoBiSaleDatas(), OnClickNormalSaleItem);
        DuiHuanSaleList.InitSaleList(dataService.GetJiaSuSaleDatas(), OnClickDuiHuanSaleItem);

        MeiRiSaleItem.SetData(dataService.GetMeiRiSaleData());
        MeiRiSaleItem.SetOnClickBuyButton(OnClickMeiRiSaleItem);
        MeiRiSaleItem.ShowView(true);

        HeZiVM.SetCunQianGuanConfig(dataService.GetCunQianGuanConfig());
        // Closing the box popup hands the Android back button back to the caller-supplied action.
        HeZiVM.SetOnCloseHeZiPopup(() => {
            mSetAndroidBackBtnToCloseWindow?.Invoke();
        });
        HeZiVM.SetOnGetRewardSuccess(() => {
            mRefreshHuoBiCount?.Invoke();
        });
        HeZiVM.SetRefreshDianQuanCount(null);
        HeZiVM.SetHeZiRewardGetWay(nameof(GongChangSaleManager));
        HeZiVM.ShowView(true);

        TouZiVM.SetTouZiService(dataService);
        TouZiVM.SetLaiYuan(nameof(GongChangSaleManager));
        TouZiVM.SetOnGetRewardSuccess(() => {
            mRefreshHuoBiCount?.Invoke();
        });
        TouZiVM.ShowView(true);

        // Once the battle has ended, the ad panel is hidden and none of its callbacks are bound in
        // this call.
        if (dataService.IsEndBattle()) {
            AdVM.HideView();
        } else {
            AdVM.SetFaJiangCallBack(KanGuangGaoCG);
            AdVM.SetShuaXinCuXiaoYeQianHongDian(ShuaXinCuXiaoYeQianHongDian);
            AdVM.SetShowSimplePopupWindow(showSimplePopupWindow);
            AdVM.ShowView(true);
        }
    }

    /// <summary>
    /// The panels refresh their data before DoShow so the page appears with current values. The ad
    /// panel is refreshed even when InitSalePage hid it.
    /// </summary>
    public void ShowSalePage()
    {
        AdVM.AutoRefreshData();
        TouZiVM.AutoRefreshData();
        HeZiVM.AutoRefreshData();

        DoShow();
    }

    /// <summary>
    /// Purchase handler for the coin sale list. The first callback of YouDianDonxi accepts the
    /// result only when the returned string equals the item's PurchaseID. The second callback
    /// starts YouDianDonXiRMB, whose result is accepted only when a fee record exists for the
    /// PurchaseID and its goodsCode equals the returned string. A mismatch on either path goes to
    /// ShowYouCHEATme and grants nothing.
    /// </summary>
    private void OnClickNormalSaleItem(GongChangSaleData saleData, GCNormalSaleUIViewModel item)
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleData.PurchaseID, (msg) =>
        {
            if (msg != saleData.PurchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + saleData.PurchaseID + "===" + msg);
            }
            else
            {
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleData.PurchaseID, nameof(GongChangSaleManager), nameof(OnClickNormalSaleItem));
                _fun();
            }
        }, (msg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleData.PurchaseID, _msg =>
            {
                LocDBFeeCharging feecharging = LocDBFeeChargingOpt.instance.getFee(saleData.PurchaseID);

                if (feecharging == null || feecharging.goodsCode.Equals(_msg) == false)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleData.PurchaseID + "===" + _msg);
                } else
                {
                    FlurryStatisticsGame.GaoChengGGetReward(_msg, nameof(GongChangSaleManager), nameof(OnClickNormalSaleItem));
                    _fun();
                }
            }, null);

            // Logged right after YouDianDonXiRMB is called, whether or not its callback later
            // accepts the result.
            FlurryStatisticsGame.PurchaseInfo(saleData.PurchaseID, nameof(GongChangSaleManager), nameof(OnClickNormalSaleItem));
        });

        // Grant step shared by both payment paths. gouMaiCiShu holds the stored purchase count
        // before this purchase, and the stored count becomes one higher.
        void _fun()
        {
            int gouMaiCiShu = dataService.GetGouMaiCiShu(saleData.SaleID).JieFaLaoZheng();

            dataService.SetGouMaiCiShu(saleData.SaleID, (gouMaiCiShu + 1).JiaFaLao(), false);

            item.AutoRefreshData();

            FlurryStatisticsGame.GongChang_BuySale(nameof(GongChangSaleManager),"OnClickHuoBiSaleItem",saleData.SaleID ,saleData.PurchaseID);

            // The first MaxSongTimes purchases give double rewards. With MaxSongTimes 2, stored
            // counts 0 and 1 pass and are doubled, and count 2 gets the plain list. With
            // MaxSongTimes 0, nothing is ever doubled.
            if (gouMaiCiShu < saleData.MaxSongTimes) {
                List<JinxReward> rewardList = new List<JinxReward>();
                for (int i = 0; i < saleData.NormalReward.Count; i++) {
                    // Each reward is copied before doubling, so saleData.NormalReward keeps its
                    // original counts for later purchases.
                    JinxReward newReward = new JinxReward(saleData.NormalReward[i]);
                    newReward.rewardCount *= 2;
                    rewardList.Add(newReward);
                }

                mOnFaJiang?.Invoke(rewardList, () =>
                {
                    mRefreshHuoBiCount?.Invoke();
                    mOnMaiCGHuoBiSale?.Invoke();
                }, nameof(GongChangSaleManager), "OnClickHuoBiSaleItem");

            } else {
                mOnFaJiang?.Invoke(saleData.NormalReward, () => {
                    mRefreshHuoBiCount?.Invoke();
                    mOnMaiCGHuoBiSale?.Invoke();
                }, nameof(GongChangSaleManager), "OnClickHuoBiSaleItem");
            }
        }
    }

    /// <summary>
    /// Purchase handler for the exchange sale list. It uses the same two payment paths and the same
    /// checks as OnClickNormalSaleItem.
    /// </summary>
    private void OnClickDuiHuanSaleItem(GongChangSaleData saleData, GCDuiHuanSaleUIViewModel item)
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleData.PurchaseID, (msg) =>
        {
            if (msg != saleData.PurchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + saleData.PurchaseID + "===" + msg);
            }
            else
            {
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleData.PurchaseID, nameof(GongChangSaleManager), nameof(OnClickDuiHuanSaleItem));
                _fun();
            }
        }, (msg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleData.PurchaseID, _msg =>
            {
                LocDBFeeCharging feecharging = LocDBFeeChargingOpt.instance.getFee(saleData.PurchaseID);

                if (feecharging == null || feecharging.goodsCode.Equals(_msg) == false)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleData.PurchaseID + "===" + _msg);
                } else
                {
                    FlurryStatisticsGame.GaoChengGGetReward(_msg, nameof(GongChangSaleManager), nameof(OnClickDuiHuanSaleItem));
                    _fun();
                }
            }, null);

            FlurryStatisticsGame.PurchaseInfo(saleData.PurchaseID, nameof(GongChangSaleManager), nameof(OnClickDuiHuanSaleItem));
        });

        void _fun()
        {
            int gouMaiCiShu = dataService.GetGouMaiCiShu(saleData.SaleID).JieFaLaoZheng();

            dataService.SetGouMaiCiShu(saleData.SaleID, (gouMaiCiShu + 1).JiaFaLao(), false);

            item.AutoRefreshData();

            FlurryStatisticsGame.GongChang_BuySale(nameof(GongChangSaleManager),"OnClickJiaSuSaleItem", saleData.SaleID, saleData.PurchaseID);

            // Same doubling rule as the coin list, but only the doubled branch runs
            // mOnMaiCGHuoBiSale after granting.
            if (gouMaiCiShu < saleData.MaxSongTimes) {
                List<JinxReward> rewardList = new List<JinxReward>();
                for(int i = 0; i < saleData.NormalReward.Count; i++) {
                    JinxReward newReward = new JinxReward(saleData.NormalReward[i]);
                    newReward.rewardCount *= 2;
                    rewardList.Add(newReward);
                }

                mOnFaJiang?.Invoke(rewardList, () => {
                    mRefreshHuoBiCount?.Invoke();
                    mOnMaiCGHuoBiSale?.Invoke();
                }, nameof(GongChangSaleManager), "OnClickHuoBiSaleItem");

            } else {
                mOnFaJiang?.Invoke(saleData.NormalReward, () => {
                    mRefreshHuoBiCount?.Invoke();
                }, nameof(GongChangSaleManager), "OnClickJiaSuSaleItem");
            }
        }
    }

    /// <summary>
    /// Daily offer handler. It returns without starting a purchase unless JieFaLaoZheng of the
    /// GetJinRiCanGouMai value for this SaleID equals 8888.
    /// </summary>
    private void OnClickMeiRiSaleItem(GongChangSaleData saleData, GCDailySaleUIViewModel item)
    {
        if (dataService.GetJinRiCanGouMai(saleData.SaleID).JieFaLaoZheng() != 8888) {
            return;
        }

        JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleData.PurchaseID, (msg) =>
        {
            if (msg != saleData.PurchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + saleData.PurchaseID + "===" + msg);
            }
            else
            {
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleData.PurchaseID, nameof(GongChangSaleManager), nameof(OnClickMeiRiSaleItem));
                _fun();
            }
        }, (msg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleData.PurchaseID, _msg =>
            {
                LocDBFeeCharging feecharging = LocDBFeeChargingOpt.instance.getFee(saleData.PurchaseID);

                if (feecharging == null || feecharging.goodsCode.Equals(_msg) == false)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleData.PurchaseID + "===" + _msg);
                }
                else
                {
                    FlurryStatisticsGame.GaoChengGGetReward(_msg, nameof(GongChangSaleManager), nameof(OnClickMeiRiSaleItem));
                    _fun();
                }
            }, null);

            FlurryStatisticsGame.PurchaseInfo(saleData.PurchaseID, nameof(GongChangSaleManager), nameof(OnClickMeiRiSaleItem));
        });

        void _fun()
        {
            int gouMaiCiShu = dataService.GetGouMaiCiShu(saleData.SaleID).JieFaLaoZheng();

            dataService.SetGouMaiCiShu(saleData.SaleID, (gouMaiCiShu + 1).JiaFaLao(), false);
            // Clears the today value that the check at the top of this method reads; this happens
            // after the new count is stored.
            dataService.SetJinRiCanGouMai(saleData.SaleID, false);

            item.AutoRefreshData();

            FlurryStatisticsGame.GongChang_BuySale(nameof(GongChangSaleManager),nameof(OnClickMeiRiSaleItem),saleData.SaleID ,saleData.PurchaseID);

            // Daily rewards are never doubled, whatever the purchase count.
            mOnFaJiang?.Invoke(saleData.NormalReward, () => {
                mRefreshHuoBiCount?.Invoke();
            }, nameof(GongChangSaleManager), nameof(OnClickMeiRiSaleItem));
        }
    }

    /// <summary>
    /// Reward callback given to the ad panel. It grants through mOnFaJiang, and after granting it
    /// runs the ad panel's own completion before refreshing coins.
    /// </summary>
    private void KanGuangGaoCG(List<JinxReward> rewards, Action callBack, string LM, string FFM) {
        mOnFaJiang?.Invoke(rewards, () => {
            callBack?.Invoke();
            mRefreshHuoBiCount?.Invoke();
        },LM, FFM);
    }

    private void SetDianQuanCount(int ownCount)
    {
        UIViewEx.SetTextEx(labDianQuanCount, ownCount);
    }

    /// <summary>
    /// Switches between two exclusive states. True shows DuiHuanCoinList, ZhanChangCoinSprite and
    /// the x2 tip and hides ZhanChangCoinList and DuiHuanCoinSprite; false does the opposite.
    /// </summary>
    private void showCoinSaleList(bool listShow)
    {
        mListShow = listShow;
        DuiHuanCoinList.SetActive(listShow);
        ZhanChangCoinList.SetActive(!listShow);
        DuiHuanCoinSprite.SetActive(!listShow);
        ZhanChangCoinSprite.SetActive(listShow);
        x2LableTips.SetActive(listShow);
    }

    private void ChangeSaleList() {
        showCoinSaleList(!mListShow);

        // Stopping first makes the clip restart from its beginning even if it is still playing.
        ListMove.Stop();
        ListMove.Play("HuoDongListMove");
    }
}
