/*
 * Drives a popup of coin sale items. InitHuoBiSale binds each serialized item slot to the current
 * activity's coin sale data and stores the reward, post-purchase, coin-refresh and close
 * callbacks. Clicking an item runs the same two-path purchase and grant flow as the main sale
 * page's coin list. ShowWindow toggles the popup's GameObject, and CloseWindow hides it before
 * running the stored close callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GongChangSaleTanChuangManager : MonoBehaviour
{
    [SerializeField]
    private List<GCNormalSaleUIViewModel> huoBiSaleList;

    private Action mcloseCallBack;
    private Action mOnMaiCGHuoBiSale;
    private Action mRefreshHuoBiCount;
    private Action<List<JinxReward>, Action, string, string> mOnFaJiang;

    /// <summary>
    /// Fetched from the service factory on each access and never cached.
    /// </summary>
    private GongChangHDDataService dataService => JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();

    /// <summary>
    /// Slot i gets data entry i, so the data list needs at least as many entries as huoBiSaleList
    /// has slots, or the indexing throws. Extra entries get no slot.
    /// </summary>
    public void InitHuoBiSale(Action<List<JinxReward>, Action, string, string> FaJiang,
        Action MaiCGHuoBiSaleDo, Action ShuaXinHuoBi, Action _callBack) {

        List<GongChangSaleData> huoBiSaleDatas = dataService.GetHuoBiSaleDatas();

        for (int i = 0; i < huoBiSaleList.Count; i++) {
            huoBiSaleList[i].SetData(huoBiSaleDatas[i]);
            huoBiSaleList[i].SetOnClickBuyButton(OnClickNormalSaleItem);
        }

        mOnFaJiang = FaJiang;
        mOnMaiCGHuoBiSale = MaiCGHuoBiSaleDo;
        mRefreshHuoBiCount = ShuaXinHuoBi;
        mcloseCallBack = _callBack;
    }

    public void ShowWindow(bool isNeedShow) {
        gameObject.SetActive(isNeedShow);
    }

    /// <summary>
    /// Hides first and then notifies the caller, so the callback sees the popup already inactive.
    /// </summary>
    private void CloseWindow() {
        ShowWindow(false);

        mcloseCallBack?.Invoke();
    }

    /// <summary>
    /// Accepts a payment only when the first callback's string equals the PurchaseID, or, on the
    /// YouDianDonXiRMB path, when a fee record exists for the PurchaseID with a matching goodsCode.
    /// Anything else goes to ShowYouCHEATme and grants nothing.
    /// </summary>
    private void OnClickNormalSaleItem(GongChangSaleData saleData, GCNormalSaleUIViewModel item) {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(saleData.PurchaseID, (msg) =>
        {
            if (msg != saleData.PurchaseID) {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + saleData.PurchaseID + "===" + msg);
            } else {
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(saleData.PurchaseID, nameof(GongChangSaleTanChuangManager), nameof(OnClickNormalSaleItem));
                _fun();
            }
        }, (msg) =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(saleData.PurchaseID, _msg =>
            {
                LocDBFeeCharging feecharging = LocDBFeeChargingOpt.instance.getFee(saleData.PurchaseID);

                if (feecharging == null || feecharging.goodsCode.Equals(_msg) == false) {
                    GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + saleData.PurchaseID + "===" + _msg);
                } else {
                    FlurryStatisticsGame.GaoChengGGetReward(_msg, nameof(GongChangSaleTanChuangManager), nameof(OnClickNormalSaleItem));
                    _fun();
                }
            }, null);

            FlurryStatisticsGame.PurchaseInfo(saleData.PurchaseID, nameof(GongChangSaleTanChuangManager), nameof(OnClickNormalSaleItem));
        });

        // Reads the stored purchase count and saves it plus one. While the count before this
        // purchase is below MaxSongTimes, it doubles a copy of each reward; with MaxSongTimes 1,
        // only the first purchase, at count 0, is doubled. Both branches refresh coins and run
        // mOnMaiCGHuoBiSale after granting.
        void _fun() {
            int gouMaiCiShu = dataService.GetGouMaiCiShu(saleData.SaleID).JieFaLaoZheng();

            dataService.SetGouMaiCiShu(saleData.SaleID, (gouMaiCiShu + 1).JiaFaLao(), false);

            item.AutoRefreshData();

            FlurryStatisticsGame.GongChang_BuySale(nameof(GongChangSaleTanChuangManager), "OnClickHuoBiSaleItem", saleData.SaleID, saleData.PurchaseID);

            if (gouMaiCiShu < saleData.MaxSongTimes) {
                List<JinxReward> rewardList = new List<JinxReward>();
                for (int i = 0; i < saleData.NormalReward.Count; i++) {
                    JinxReward newReward = new JinxReward(saleData.NormalReward[i]);
                    newReward.rewardCount *= 2;
                    rewardList.Add(newReward);
                }

                mOnFaJiang?.Invoke(rewardList, () => {
                    mRefreshHuoBiCount?.Invoke();
                    mOnMaiCGHuoBiSale?.Invoke();
                }, nameof(GongChangSaleTanChuangManager), "OnClickHuoBiSaleItem");

            } else {
                mOnFaJiang?.Invoke(saleData.NormalReward, () =>
                {
                    mRefreshHuoBiCount?.Invoke();
                    mOnMaiCGHuoBiSale?.Invoke();
                }, nameof(GongChangSaleTanChuangManager), "OnClickHuoBiSaleItem");
            }
        }
    }
}
