/*
 * Fills a gem sale panel from the sale data service, binding each sale entry to the button at the
 * same child index under ItmeList, and hides the panel when there is no sale data. Each button
 * receives the entry's counts, prices, bought state and two callbacks that route back here.
 * SetBannerPatical switches between shop and standalone display.
 */
using System;
using UnityEngine;
using BrireRel;

public class JinxMarketGemSale : ViewBase
{
    public GameObject ItmeList;
    public GameObject PAR;
    public GameObject Tittle;
    public MyTweenScale TanTanTan;
    /// <summary>
    /// Set via SetBuySuccCallBack and cleared after its first invocation, so each registration
    /// fires at most once.
    /// </summary>
    private System.Action BuySuccCallBack;

    /// <summary>
    /// 购买成功后的回调
    /// </summary>
    private System.Action _PaySuccessCallBack;

    public sealed override void Call4Init()
    {
        RefreshSaleGemList();
    }

    public sealed override void Call4Show()
    {
        // Refreshing on every show keeps prices and bought state current after purchases made
        // elsewhere.
        RefreshSaleGemList();
    }


    private void RefreshSaleGemList()
    {
        if (JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllGemsSaleData() != null)
        {
            var saleGemDataList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetAllGemsSaleData();
            // Entry i is drawn on child i of ItmeList, so ItmeList needs at least as many children
            // as entries; extra children stay untouched.
            for (int i = 0; i < saleGemDataList.Count; i++)
            {
                var curSaleGemData = saleGemDataList[i];
                var curGemSaleBth =
                    ItmeList.transform.GetChild(i).GetComponent<JinxMarKetGemSaleBth>();
                SetGemSaleItme(curSaleGemData, curGemSaleBth);
            }
        }
        else
        {
            this.transform.gameObject.SetActive(false);
        }
    }

    private void ClosePage()
    {
        this.transform.gameObject.SetActive(false);
    }


    private void SetGemSaleItme(JinxMarketSaleGemData _curSaleGemData, JinxMarKetGemSaleBth _curGemSaleBth)
    {
        _curGemSaleBth.SetYuanGemCount(_curSaleGemData.RewardCount);
        _curGemSaleBth.SetSongGemCount(_curSaleGemData.SongRewardCount);
        _curGemSaleBth.SetSaleGemData(_curSaleGemData);
        _curGemSaleBth.SetPaySuccessCallBack(PaySuccessCallBack);

        var price = JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(
            _curSaleGemData.realmoneytype,
            _curSaleGemData.price);
        var Yuanjiaprice = JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaPriceString(
            JinxBillingService.SharedJinxBillingService.GetPurchaseStringByRealmoneytype(_curSaleGemData
                .realmoneytype),
            _curSaleGemData.price, _curSaleGemData.Zhekou);
        bool isGot =
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                .GetJinxGemSaleIsBuy(_curSaleGemData.GemID);
        _curGemSaleBth.SetButtoninfo(price, Yuanjiaprice, isGot);
        _curGemSaleBth.SetBuySuccCallBack(BuyGemSuccessCallBack);
    }

    public void SetBannerPatical(bool _isShop)
    {
        // Shop mode puts everything under PAR on layer 29 and hides the title and tween; otherwise
        // layer 8 is used.
        int moveLayer = 8;
        if (_isShop)
        {
            moveLayer = 29;
        }

        Tittle.SetActive(!_isShop);

        TanTanTan.enabled = !_isShop;

        // GetComponentsInChildren includes PAR's own transform, so PAR changes layer too.
        Transform[] Go = PAR.transform.GetComponentsInChildren<Transform>();

        foreach (Transform trs in Go)
        {
            trs.gameObject.layer = moveLayer;
        }
    }

    public void SetBuySuccCallBack(System.Action CallBack)
    {
        BuySuccCallBack = CallBack;
    }

    private void BuyGemSuccessCallBack()
    {
        if (BuySuccCallBack != null)
        {
            BuySuccCallBack();
            BuySuccCallBack = null;
        }
    }

    /// <summary>
    /// 购买成功后，刷新界面
    /// </summary>
    private void PaySuccessCallBack()
    {
        // Unlike the buy-success callback, this one stays set and runs on every successful
        // payment.
        _PaySuccessCallBack?.Invoke();
    }

    /// <summary>
    /// 购买成功后的回调
    /// </summary>
    /// <param name="PaySuccessCallBack"></param>
    public void SetPaySuccessCallBack(System.Action PaySuccessCallBack)
    {
        this._PaySuccessCallBack = PaySuccessCallBack;
    }
}
