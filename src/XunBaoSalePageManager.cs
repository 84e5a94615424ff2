/*
 * Fills and shows the sale page's sub-views from the shared XunBaoDataManager. InitSaleManager
 * binds both coin sale lists to their configs and picks the visible list. It then configures and
 * shows the daily sale, HeZi, TouZi and daily ad view models. The two coin lists take turns in one
 * area, switched through mListShow.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class XunBaoSalePageManager : MonoBehaviour
{
	[SerializeField]
	private XunBaoDailySaleItemUIViewModel dailySaleItemVM;

	[SerializeField]
	private XunBaoDailyAdItemUIViewModel dailyAdItemVM;

	[SerializeField]
	private TouZiUIViewModel touZiVM;

    [SerializeField]
    private WeiLaiHeZiUIViewModel heZiVM;

    [SerializeField]
    private List<XunBaoSaleItemUIViewModel> huoBiSaleList;

    [SerializeField]
    private List<XunBaoSaleItemUIViewModel> duiHuanBiSaleList;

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

    [SerializeField]
    private Animation ListMove;

    /// <summary>
    /// This is fetched from the shared factory on every access and never cached.
    /// </summary>
    private XunBaoDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
		}
	}

	public void InitSaleManager(Action<bool> ShuaXinCuXiaoYeQianHongDian, Action AndroidBackBtnDo)
	{
		this.InitHuoBiSale(AndroidBackBtnDo);
        InitDuiHuanBiSale(AndroidBackBtnDo);

        // Passing true shows the DuiHuan list first, together with the ZhanChang sprite and the x2
        // tips.
        showCoinSaleList(true);
        this.dailySaleItemVM.SetData(this.dataManager.GetDailySaleConfig());
		this.dailySaleItemVM.SetBackBtnToClosePage(AndroidBackBtnDo);
		this.dailySaleItemVM.ShowView(true);

        this.heZiVM.SetCunQianGuanConfig(this.dataManager.GetCunQianGuanConfig());
        this.heZiVM.SetOnCloseHeZiPopup(AndroidBackBtnDo);
        this.heZiVM.SetRefreshDianQuanCount(null);
        this.heZiVM.SetHeZiRewardGetWay(GetType().Name);
        this.heZiVM.ShowView(true);

        this.touZiVM.SetTouZiService(this.dataManager);
		this.touZiVM.SetLaiYuan(this.GetType().Name);
		this.touZiVM.ShowView(true);

		this.dailyAdItemVM.SetShuaXinCuXiaoYeQianHongDian(ShuaXinCuXiaoYeQianHongDian);
		this.dailyAdItemVM.SetData(this.dataManager.GetDailyAdConfig());
		this.dailyAdItemVM.ShowView(true);
		
	}

	public void ShowPage(bool show)
	{
		gameObject.SetActive(show);
	}

	private void InitHuoBiSale(Action AndroidBackBtnDo)
	{
		var bianChangSaleList = this.dataManager.GetZhanChangBiSaleConfigs();
		// The loop is bounded by the serialized views, so the config list must have at least as
		// many entries; with three views, configs 0 to 2 are read.
		for (var i = 0; i < this.huoBiSaleList.Count; i++)
		{
			this.huoBiSaleList[i].SetData(bianChangSaleList[i]);
			this.huoBiSaleList[i].SetBackBtnToClosePage(AndroidBackBtnDo);
		}
	}

    private void InitDuiHuanBiSale(Action AndroidBackBtnDo)
    {
        var duiHuanSaleList = this.dataManager.GetDuiHuanBiSaleConfigs();
        for (var i = 0; i < this.duiHuanBiSaleList.Count; i++)
        {
            this.duiHuanBiSaleList[i].SetData(duiHuanSaleList[i]);
            this.duiHuanBiSaleList[i].SetBackBtnToClosePage(AndroidBackBtnDo);
        }
    }

    /// <summary>
    /// Each list is shown beside the other coin's sprite. With true, the DuiHuan list appears next
    /// to the ZhanChang sprite, false swaps all four, and the tips follow the flag.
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

    private void ChangeSaleList()
    {
        showCoinSaleList(!mListShow);

        // Stopping first makes the move animation restart from its beginning even while it is
        // still playing.
        ListMove.Stop();
        ListMove.Play("HuoDongListMove");
    }

    /// <summary>
    /// Starts true, matching the state that InitSaleManager sets.
    /// </summary>
    bool mListShow = true;
}
