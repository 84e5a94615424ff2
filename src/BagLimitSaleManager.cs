/*
 * Fills the limit-sale item views from PandaSaleDataManager data and keeps the window hidden until
 * ShowWindow opens it and starts a countdown.
 */
using PreviewLabs;
using System.Collections.Generic;
using UnityEngine;

public class BagLimitSaleManager : WindowManagerBase
{
    [SerializeField] List<BagLimitSaleItemUIViewModel> saleList;
    [SerializeField] DaoJishiTool daoJiShiTool;
    private PandaSaleDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetPandaSaleDataManager();
        }
    }
    public void InitLimitSaleManager(System.Action onBuySuccess)
    {
        // Data entry i fills saleList[i], so the serialized list order must match the order of the
        // sale data.
        var list= dataManager.GetBagLimitSaleDatas();
        for (int i = 0; i < list.Count; i++)
        {
            saleList[i].SetData(list[i], onBuySuccess);
        }


        ShowGobjWindow(false);
    }

    public override void ShowWindow(System.Action onCloseWindow, params object[] args)
    {
        base.ShowWindow(onCloseWindow, args);
        if (daoJiShiTool != null)
        {
            daoJiShiTool.enabled = true;
            // The countdown target is the sale end time from PandaSaleDataManager, and CloseWindow
            // is passed as its callback.
            daoJiShiTool.StartRefreshDaoJiShi(dataManager.GetLimitSaleEndTime(), CloseWindow);
            daoJiShiTool.gameObject.SetActive(true);
        }
    }

  
}
