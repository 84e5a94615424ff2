/*
 * Shows the weekly limited item: a box-reward count label, a buy button that swaps with a "got"
 * marker, and a countdown. Its view model sets each part.
 */
using System;
using UnityEngine;

public class JinxBlindBoxShopLimitSaleItemUIView : JinxBlindBoxShopNewSaleItemUIView
{
    [SerializeField]
    private UILabel labBoxRewardCount;
    [SerializeField]
    private GameObject gobjBuyButton;

    [SerializeField]
    private GameObject gobjGot;

    [SerializeField]
    DaoJishiTool daoJiShiTool;

    public void SetBuyButtonStatus(bool canBuy)
    {
        // canBuy has the opposite meaning of the daily view's isGot flag. Here, true shows the buy
        // button.
        BrireRel.UIViewEx.SetActiveEx(gobjBuyButton, canBuy);
        BrireRel.UIViewEx.SetActiveEx(gobjGot, !canBuy);
    }

    public void SetDaoJiShi(DateTime endTime, Action onFinishDaoJiShi)
    {
        daoJiShiTool.enabled = true;
        // Uses the same localized refresh label as the daily item. onFinishDaoJiShi runs when
        // endTime is reached.
        daoJiShiTool.StartRefreshDaoJiShi(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BlindBox_SaleRefreshTime"), endTime, onFinishDaoJiShi);
        daoJiShiTool.gameObject.SetActive(true);
    }

    public void SetLabBoxRewardCount(int count)
    {
        // Renders the count as, for example, "x3".
        BrireRel.UIViewEx.SetTextEx(labBoxRewardCount, $"x{count}");
    }
}
