/*
 * Make-up shop window. ShowWindow clones originItem once per shop config under saleItemPa, fills
 * each clone, registers OnBuyButtonClicked as its click handler, and then repositions the grid.
 * Purchases run here rather than in the items. A matching result hides the window while the reward
 * page is shown and refreshes the bought item when that page closes. The other callback swaps the
 * window for the DianQuan sale window and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MakeUpShopManager : WindowManagerBase
{
    public const string PrefabPath = "UI/MakeUpSale/MakeUpShop";

    [SerializeField] private Transform saleItemPa;
    [SerializeField] private GameObject originItem;

    public override void ShowWindow(Action onCloseWindow, params object[] args)
    {
        base.ShowWindow(onCloseWindow, args);

        InitSaleList();
    }

    private void InitSaleList()
    {
        List<MakeUpShopItemConfig> saleConfigs = JinxServiceFactory.SharedJinxServiceFactory().GetMakeUpSaleDataManager().GetMakeUpShopSaleConfigs();
        for (int i = 0; i < saleConfigs.Count; i++)
        {
            GameObject obj = Instantiate(originItem, saleItemPa);
            // Each clone starts at the parent's origin with no rotation and unit scale, and UIGrid
            // then lays them out.
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            MakeUpShopSaleItemUIViewModel item = obj.GetComponent<MakeUpShopSaleItemUIViewModel>();
            item.SetData(saleConfigs[i]);
            item.SetBuyFailCallBack(OnBuyButtonClicked);
        }
        saleItemPa.GetComponent<UIGrid>().repositionNow = true;
    }

    private void OnBuyButtonClicked(MakeUpShopSaleItemUIViewModel item)
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(item.PurchaseID, 
            (msg) =>
            {
                // A result for a different purchase id is reported through ShowYouCHEATme and
                // grants nothing.
                if (msg != item.PurchaseID) 
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao==="+item.PurchaseID+"==="+msg);
                    return;
                }
                gameObject.SetActive(false);
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(item.PurchaseID, nameof(MakeUpShopSaleItemUIViewModel),"ClickBuyButton");
                chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(nameof(MakeUpShopSaleItemUIViewModel), "ClickBuyButton");
                chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(
                    item.NormalReward, () =>
                    {
                        gameObject.SetActive(true);
                        item.RefreshItem();
                    }, null, GetRewardWay.Normal);
            }, (msg) =>
            {
                ShowGobjWindow(false);
                JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(null, () =>
                {
                    ShowGobjWindow(true);
                    // After the popup closes, the back button is pointed at this window again.
                    SetBackBtn2CloseWindow();
                }, true);
            }
        );
    }

    public override void CloseWindow()
    {
        // Base cleanup runs before the GameObject is destroyed.
        base.CloseWindow();
        Destroy(gameObject);
    }
}
