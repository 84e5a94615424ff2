/*
 * Builds the sale page. InitSaleManager fills the currency and DuiHuanBi sale lists by index from
 * their config types, binds the first Daily sale entry, then sets up the box, the investment and
 * the daily ad item. Every purchase reward goes through the chest reward page, and when it
 * finishes the item's callback runs first, then the currency refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class JXDGSalePageManager : MonoBehaviour
{
    [SerializeField]
    JXDGSaleDailyGouMaiUIViewModel dailySaleItemVM;
    [SerializeField]
    JXDGSaleDailyGuangGaoUIViewModel dailyAdItemVM;
    [SerializeField]
    TouZiUIViewModel touZiVM;
    [SerializeField]
    WeiLaiHeZiUIViewModel heZiVM;
    [SerializeField]
    private List<JXDGSaleItemViewModel> huoBiSaleList;
    [SerializeField]
    private List<JXDGSaleItemViewModel> duiHuanBiSaleList;

    JXDGDataLoginManager dataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    System.Action mRefreshHuoBiCount;
    public void InitSaleManager(System.Action refreshHuoBiCount,
        System.Action<bool> ShuaXinCuXiaoYeQianHongDian,
        System.Action AndroidBackBtnDo)
    {
        // Kept for GetRewardCallBack, which calls it after every reward page.
        mRefreshHuoBiCount = refreshHuoBiCount;
        // 数值币
        InitHuoBiSale(AndroidBackBtnDo);
        // 兑换币
        InitDuiHuanBiSale(AndroidBackBtnDo);
        // 每日必买
        dailySaleItemVM.SetJXDGSaleData(dataService.GetSaleConfig(JXDGSaleType.Daily)[0], AndroidBackBtnDo);
        dailySaleItemVM.SetOnFaJiangCallBack(GetRewardCallBack);
        dailySaleItemVM.ShowView();
        // 未来盒子
        heZiVM.SetCunQianGuanConfig(dataService.GetCunQianGuanConfig());
        heZiVM.SetOnCloseHeZiPopup(AndroidBackBtnDo);
        heZiVM.SetOnGetRewardSuccess(refreshHuoBiCount);
        // The box gets no voucher-count refresh, only the currency refresh on a successful reward.
        heZiVM.SetRefreshDianQuanCount(null);
        heZiVM.SetHeZiRewardGetWay("JXDGSalePageManager");
        heZiVM.ShowView();
        // 理财投资
        touZiVM.SetTouZiService(dataService);
        touZiVM.SetLaiYuan("JXDGSalePageManager");
        touZiVM.SetOnGetRewardSuccess(refreshHuoBiCount);
        touZiVM.ShowView();
        // The ad item is also handed the owner's tab red-point callback.
        dailyAdItemVM.SetFaJiangCallBack(GetRewardCallBack);
        dailyAdItemVM.SetShuaXinCuXiaoYeQianHongDian(ShuaXinCuXiaoYeQianHongDian);
        dailyAdItemVM.ShowView();
    }


    void InitHuoBiSale(System.Action AndroidBackBtnDo)
    {
        List<JXDGSaleData> datas = dataService.GetSaleConfig(JXDGSaleType.ShuXingBi);
        // Each list needs at least as many config entries as serialized items, since entries are
        // read by index.
        for (int i = 0; i < huoBiSaleList.Count; i++)
        {
            huoBiSaleList[i].SetJXDGSaleData(datas[i], AndroidBackBtnDo);
            huoBiSaleList[i].SetOnFaJiangCallBack(GetRewardCallBack);
        }
    }
    void InitDuiHuanBiSale(System.Action AndroidBackBtnDo)
    {
        List<JXDGSaleData> datas = dataService.GetSaleConfig(JXDGSaleType.DuiHuan);
        for (int i = 0; i < duiHuanBiSaleList.Count; i++)
        {
            duiHuanBiSaleList[i].SetJXDGSaleData(datas[i], AndroidBackBtnDo);
            duiHuanBiSaleList[i].SetOnFaJiangCallBack(GetRewardCallBack);
        }
    }

    /// <summary>
    /// Same flow as the limited sale page, except that completion refreshes the currency count
    /// instead of signalling a purchase.
    /// </summary>
    void GetRewardCallBack(List<JinxReward> rewards, System.Action callBack, string LM, string FFM)
    {
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(LM, FFM);
        chestPlayingUIManager.chestPlayingUIManagerInstance.
            GetRewardListShowRewardPage(rewards, () =>
            {
                callBack?.Invoke();
                mRefreshHuoBiCount?.Invoke();
            }, null, GetRewardWay.Normal);
    }

}
