/*
 * Shows the daily diamond-box item: a buy button that swaps with a "got" marker, a countdown, and
 * a progress bar that shows a coin payout. The view model sets each part.
 */
using BrireRel;
using System;
using UnityEngine;

public class JinxBlindBoxShopDailySaleItemUIView: JinxBlindBoxShopNewSaleItemUIView
{
    [SerializeField]
    private GameObject gobjBuyButton;

    [SerializeField]
    private GameObject gobjGot;

    [SerializeField]
    DaoJishiTool daoJiShiTool;

    [SerializeField]
    UIJinDuTiaoView jinDuTiao;
    [SerializeField]
    UILabel coinLingQuCount;

    public void SetBuyButtonStatus(bool isGot)
    {
        // When isGot is true, the buy button hides and the got marker shows. The two are never
        // visible together.
        UIViewEx.SetActiveEx(gobjBuyButton, !isGot);
        UIViewEx.SetActiveEx(gobjGot, isGot);
    }

    public void SetDaoJiShi(DateTime endTime, Action onFinishDaoJiShi)
    {
        daoJiShiTool.enabled = true;
        // The countdown uses the localized BlindBox_SaleRefreshTime label. onFinishDaoJiShi runs
        // when endTime is reached.
        daoJiShiTool.StartRefreshDaoJiShi(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BlindBox_SaleRefreshTime"), endTime, onFinishDaoJiShi);
        daoJiShiTool.gameObject.SetActive(true);
    }

    //设置进度条
    public void SetJinDuTiao(int cur,int max)
    {
        // The cast to float keeps the fill fractional, so cur=2 and max=3 gives about 0.667
        // instead of 0.
        jinDuTiao.SetSlider(cur / (float)max);
        jinDuTiao.SetSliderLab($"{cur} / {max}");
        jinDuTiao.ShowMaxRedPoint(cur >= max);

        // This is integer division with a floor of one. For cur=2 and max=3, 2/3 is 0, raised to
        // 1, so the label shows "x 20". For cur=6 it is 2, so the label shows "x 40".
        int ff = Mathf.Max(cur / max,1);

        coinLingQuCount.SetTextEx($"x {ff * 20}");
    }
}
