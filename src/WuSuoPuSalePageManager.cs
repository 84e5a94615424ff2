/*
 * Builds the sale page. InitSaleManager fills the two coin sale lists from the data manager's
 * configs and shows the DuiHuan list first. It then configures and shows the daily sale, heZiVM,
 * touZiVM and daily ad view models. showCoinSaleList keeps mListShow, the two lists, the two
 * sprites and the tip object in step. ChangeSaleList flips that state and replays the list
 * animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WuSuoPuSalePageManager : MonoBehaviour
{
    [SerializeField]
    WuSuoPuDailySaleItemUIViewModel dailySaleItemVM;

    [SerializeField]
    WuSuoPuDailyAdItemUIViewModel dailyAdItemVM;

    [SerializeField]
    TouZiUIViewModel touZiVM;

    [SerializeField]
    WeiLaiHeZiUIViewModel heZiVM;

    [SerializeField]
    List<WuSuoPuSaleItemUIViewModel> huoBiSaleList;

    [SerializeField]
    List<WuSuoPuSaleItemUIViewModel> duiHuanBiSaleList;

    [SerializeField]
    GameObject DuiHuanCoinList;
    [SerializeField]
    GameObject ZhanChangCoinList;
    [SerializeField]
    GameObject DuiHuanCoinSprite;
    [SerializeField]
    GameObject ZhanChangCoinSprite;
    [SerializeField]
    GameObject x2LableTips;
    [SerializeField]
    Animation ListMove;
   
    /// <summary>
    /// True while DuiHuanCoinList is the visible list; only showCoinSaleList writes it.
    /// </summary>
    bool mListShow = true;
    private WuSuoPuDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
        }
    }

    public void InitSaleManager(Action<bool> ShuaXinCuXiaoYeQianHongDian, Action AndroidBackBtnDo)
    {
        InitHuoBiSale();
        InitDuiHuanBiSale();
        // The page opens with DuiHuanCoinList shown and ZhanChangCoinList hidden.
        showCoinSaleList(true);

        dailySaleItemVM.SetData(dataManager.GetDailySaleConfig());
        dailySaleItemVM.ShowView(true);

        heZiVM.SetCunQianGuanConfig(dataManager.GetCunQianGuanConfig());
        heZiVM.SetOnCloseHeZiPopup(AndroidBackBtnDo);
        heZiVM.SetRefreshDianQuanCount(null);
        heZiVM.SetHeZiRewardGetWay("WuSuoPuSalePageManager");
        heZiVM.ShowView(true);

        touZiVM.SetTouZiService(dataManager);
        touZiVM.SetLaiYuan("WuSuoPuSalePageManager");
        touZiVM.ShowView(true);

        // The callback is passed before SetData, so it is already set when the ad config is
        // applied.
        dailyAdItemVM.SetShuaXinCuXiaoYeQianHongDian(ShuaXinCuXiaoYeQianHongDian);
        dailyAdItemVM.SetData(dataManager.GetDailyAdConfig());
        dailyAdItemVM.ShowView(true);
    }

    /// <summary>
    /// Toggles only the page GameObject; the view models keep the data from InitSaleManager.
    /// </summary>
    public void ShowPage(bool show)
    {
        gameObject.SetActive(show);
    }

    private void InitHuoBiSale()
    {
        List<WuSuoPuCuXiaoConfig> datas = dataManager.GetZhanChangBiSaleConfigs();
        // The loop runs over the serialized list, not the configs. datas must hold at least
        // huoBiSaleList.Count entries, or datas[i] throws ArgumentOutOfRangeException; any extra
        // configs are ignored.
        for (int i = 0; i < huoBiSaleList.Count; i++)
        {
            huoBiSaleList[i].SetData(datas[i]);
        }
    }

    /// <summary>
    /// true shows DuiHuanCoinList, ZhanChangCoinSprite and x2LableTips and hides ZhanChangCoinList
    /// and DuiHuanCoinSprite; false reverses each of these.
    /// </summary>
    void showCoinSaleList(bool listShow)
    {
        mListShow = listShow;
        
        DuiHuanCoinList.SetActive(listShow);
        ZhanChangCoinList.SetActive(!listShow);
        DuiHuanCoinSprite.SetActive(!listShow);
        ZhanChangCoinSprite.SetActive(listShow);
        x2LableTips.SetActive(listShow);
    }

    /// <summary>
    /// Swaps the visible list: if mListShow is true, it becomes false and ZhanChangCoinList
    /// appears.
    /// </summary>
    void ChangeSaleList()
    {
        showCoinSaleList(!mListShow);
        // Stopping first rewinds any running clip, so HuoDongListMove plays again from the start.
        ListMove.Stop();
        ListMove.Play("HuoDongListMove");
    }

    private void InitDuiHuanBiSale()
    {
        List<WuSuoPuCuXiaoConfig> datas = dataManager.GetDuiHuanBiSaleConfigs();
        // Same precondition as InitHuoBiSale: the configs must number at least
        // duiHuanBiSaleList.Count.
        for (int i = 0; i < duiHuanBiSaleList.Count; i++)
        {
            duiHuanBiSaleList[i].SetData(datas[i]);
        }
    }
}
