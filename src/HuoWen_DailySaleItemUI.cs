/*
 * View for a daily sale item: shows either the buy object or the sold-out object, and starts a
 * countdown when a countdown tool is assigned.
 */
using System;
using BrireRel;
using UnityEngine;

public class HuoWen_DailySaleItemUI : HuoWen_SaleItemUIBase
{
    [SerializeField] GameObject gobjSoldOut;
    [SerializeField] GameObject gobjBuy;
    [SerializeField] private DaoJishiTool daoJishiTool;

    public void SetCanBuyStatus(bool isBuy)
    {
        // isBuy true means already bought, so sold-out shows and buy hides.
        gobjBuy.SetActiveEx(!isBuy);
        gobjSoldOut.SetActiveEx(isBuy);
    }

    public void SetDaoJiShi(DateTime endTime, Action onFinish)
    {
        if (daoJishiTool != null)
        {
            daoJishiTool.enabled = true;
            daoJishiTool.StartRefreshDaoJiShi(endTime, onFinish);
            daoJishiTool.gameObject.SetActive(true);
        }
    }
}
