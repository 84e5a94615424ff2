/*
 * Market panel that lists coin packs. On init and on every show, it fetches all sale-coin data and
 * binds entry i to the JinxMarKetCoinSaleBth on child i of ItmeList, so ItmeList needs at least as
 * many children as there are entries. If the service returns null, the panel hides itself. Buttons
 * receive this panel's own forwarding methods, so callbacks set on the panel later still reach
 * buttons that are already bound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using BrireRel;

public class JinxMarketCoinSale : ViewBase
{
    [SerializeField]
    GameObject ItmeList;
    [SerializeField]
    GameObject PAR;
    [SerializeField]
    GameObject Tittle;
    [SerializeField]
    MyTweenScale TanTanTan;
    System.Action CloseChestUiCallBack;
    Action _PaySuccessCallBack;
    [HideInInspector]
    public bool IsCoinsSalePop=false;

    public sealed override void Call4Init()
    {
        RefreshSaleCoinList();
    }
    public sealed override void Call4Show()
    {
        RefreshSaleCoinList();
    }
    void RefreshSaleCoinList()
    {
        // The service is called twice, once for the null check and once for the list, so both
        // calls must return the same data.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarketSaleCoinData() != null)
        {
            IList<JinxMarketSaleCoin> CoinDataList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarketSaleCoinData();
            for (int i = 0; i < CoinDataList.Count; i++)
            {
                JinxMarKetCoinSaleBth CurItmeObj = ItmeList.transform.GetChild(i).GetComponent<JinxMarKetCoinSaleBth>();
                SetCoinSaleItme(CoinDataList[i], CurItmeObj);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }

    }
    void SetCoinSaleItme(JinxMarketSaleCoin _curSaleCoinData,JinxMarKetCoinSaleBth _curCoinSaleBth)
    {
        // Passes a method, not the current field value, so SetCloseChestUiCallBack can run before
        // or after binding.
        _curCoinSaleBth.SetCloseChestUiCallBack(GetRewardSuccessCallBack);
        _curCoinSaleBth.SetSongCoinCount(_curSaleCoinData.SongRewardCount);
        _curCoinSaleBth.SetYuanCoinCount(_curSaleCoinData.RewardCount);
        _curCoinSaleBth.SetSaleCoinData(_curSaleCoinData);
        _curCoinSaleBth.SetPaySuccessCallBack(PaySuccessCallBack);
        string price = JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(_curSaleCoinData.realmoneytype, _curSaleCoinData.price);
        string Yuanjiaprice = JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaPriceString(JinxBillingService.SharedJinxBillingService.GetPurchaseStringByRealmoneytype(_curSaleCoinData.realmoneytype), _curSaleCoinData.price, _curSaleCoinData.Zhekou);
        // The stored bought flag is passed as the button's got state; true shows the got marker.
        bool IsNotBuy = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxCoinSaleIsBuy(_curSaleCoinData.CoinID);
        _curCoinSaleBth.SetButtoninfo(price, Yuanjiaprice, IsNotBuy);
    }
    public void  SetBannerPatical(bool _isShop)
    {
		// The shop uses layer 29 and every other context uses layer 8; the title and the scale
		// tween run only outside the shop.
		int layerid = 29;

		if(!_isShop)
            layerid = 8;
		Tittle.SetActive(!_isShop);
        TanTanTan.enabled = !_isShop;
		// GetComponentsInChildren includes PAR itself but skips inactive children, so inactive
		// children keep their old layer.
		foreach (Transform child in PAR.transform.GetComponentsInChildren<Transform>())
        {
			child.gameObject.layer=layerid;
        }
    }

    public void SetCloseChestUiCallBack(System.Action CloseChestUiCallBack)
    {
        this.CloseChestUiCallBack = CloseChestUiCallBack;
    }
    /// <summary>
    /// Does nothing if no close callback has been set.
    /// </summary>
    void GetRewardSuccessCallBack()
    {
        if (CloseChestUiCallBack != null)
        {
            CloseChestUiCallBack();
        }
    }
    void PaySuccessCallBack()
    {
		if (_PaySuccessCallBack != null) {
			_PaySuccessCallBack ();
		}
    }
    public void SetPaySuccessCallBack(Action PaySuccessCallBack)
    {
        this._PaySuccessCallBack = PaySuccessCallBack;
    }
}
