/*
 * Shows a page holding several limited-sale items under one shared countdown. It wires each item
 * to its config, a purchase-success callback and the back button. Closing the page hides it and
 * calls the close callback given to InitSaleItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XunBaoLimitSalePageManager : MonoBehaviour
{
    [SerializeField]
    private DaoJishiTool DaoJiShi;
    [SerializeField]
    private List<XunBaoLimitSaleItemUIViewModel> LimitSaleItems;

    private Action mOnCloseSaleWindow;

    private XunBaoDataManager dataManager
    {
        get
        {
            // Looked up through the service factory on each access.
            return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
        }
    }

    public void ShowLimitSale(DateTime endTime)
    {
        gameObject.SetActive(true);

        if (DaoJiShi != null)
        {
            this.DaoJiShi.enabled = true;
            // Unlike the single-item view, no close action is passed along with the end time.
            this.DaoJiShi.StartRefreshDaoJiShi(endTime);
            this.DaoJiShi.gameObject.SetActive(true);
        }

        this.SetBackBtnCloseWindow();
    }

    private void SetBackBtnCloseWindow()
    {
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    public void InitSaleItem(Action onBuySaleSuccess, Action onCloseSaleWindow)
    {
        this.mOnCloseSaleWindow = onCloseSaleWindow;
        var saleList = this.dataManager.GetLimitSaleConfigs();

        // Item i shows config i, so the config list must have at least as many entries as
        // LimitSaleItems.
        for (int i =0, count = LimitSaleItems.Count;i < count; i++)
        {
            var vm = LimitSaleItems[i];
            vm.SetData(saleList[i]);
            vm.SetOnBuySuccessCallback(onBuySaleSuccess);
            // Each item gets this manager's registration method, so it can point the back button
            // at CloseWindow again.
            vm.SetBackBtnToClosePage(SetBackBtnCloseWindow);
            vm.ShowView(true);
        }
    }

    public void CloseWindow()
    {
        this.gameObject.SetActive(false);
        this.mOnCloseSaleWindow?.Invoke();
    }
}
