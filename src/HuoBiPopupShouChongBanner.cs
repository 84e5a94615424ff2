/*
 * Shows a first-charge banner whose get button is visible only for players who have paid real
 * money. Clicking the gift claims the "Zombie" package at most once. It checks that the package
 * exists, that it is not yet owned and that the player has paid. It then marks the package owned
 * and opens the reward chest. The callbacks stored by InitBanner report chest show, chest close
 * and preview clicks back to the owning page.
 */
using BrireRel;
using System;
using UnityEngine;

public class HuoBiPopupShouChongBanner : MonoBehaviour
{
    [SerializeField] private GameObject gobjShouChongGetBtn;


    private Action mOnClickShouChongYuLan;

    private Action mOnShowChestUiCallback;
    private Action mOnCloseChestUiCallBack;

    public void InitBanner(Action onShowChestUiCallback, Action onCloseChestUiCallBack, Action onClickShouChongYuLan)
    {
        mOnShowChestUiCallback = onShowChestUiCallback;
        mOnCloseChestUiCallBack = onCloseChestUiCallBack;
        mOnClickShouChongYuLan = onClickShouChongYuLan;
    }


    public void RefreshShouChongLiBaoGetBtn()
    {
        gobjShouChongGetBtn.SetActiveEx(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerIsPayRealMoney());
    }


    private void ClickShowShouChongGiftModel()
    {
        mOnClickShouChongYuLan?.Invoke();
    }

    private void OnClickShouChongGift()
    {
        // Each guard below returns silently. A click after the package is claimed, or from a
        // player who has not paid, does nothing.
        var liBaoData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID("Zombie");
        if (liBaoData == null)
        {
            return;
        }
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(liBaoData.SaleID))
        {
            return;
        }

        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerIsPayRealMoney())
        {
            return;
        }

        mOnShowChestUiCallback?.Invoke();

        // Ownership is recorded before the reward page opens, so a second click is already
        // rejected by the ownership check above.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetMarketSaleisOwn(liBaoData.SaleID, true);

        chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(liBaoData.SaleRewardlist);
        // Closing the chest reaches mOnCloseChestUiCallBack. In DianQuanSaleListManager, that
        // callback shows the popup again and re-runs RefreshIsShowingZombie.
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(GetShouChongRewardSuccess);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage(null);

    }

    private void GetShouChongRewardSuccess()
    {
        mOnCloseChestUiCallBack?.Invoke();
    }
}
