/*
 * Drives the floating home button for the base holiday sale. InitSaleBtn scans the base sale list
 * for the first sale not yet bought and writes its index into the static RandomIndex. It then runs
 * the base setup and subscribes OnChangeIndex, which turns that index into curSaleData. RefreshBtn
 * hides the button, then shows it only when the guide step has occurred, the base sale has not
 * ended, and the sale either has a future end time (which starts the countdown) or can start now.
 */
using System;
using UnityEngine;
using BrireRel;

/// <summary>
/// 基础节日促销漂浮按钮
/// </summary>
public class BaseHolidaySaleHomeBtn : HolidaySaleHomeBtn
{
    /// <summary>
    /// Static, so every instance of this button shares one index; it is the position in the base
    /// sale id list.
    /// </summary>
    public static BindableProperty<int> RandomIndex = new BindableProperty<int>(true,0);
    
    private HolidaySaleDataManager _dataManager =>
        JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService();
    
    public override void InitSaleBtn(Action<JinxMarketHolidaySaleData> onClickSale, Action onSaleTimeOut = null)
    {
        var tempSaleList = _dataManager.GetBaseHolidaySale();
        // If every base sale is already bought, no assignment happens and RandomIndex keeps
        // whatever value it held before.
        for (var i = 0; i < tempSaleList.Count; i++)
        {
            if (!_dataManager.GetHolidaySaleIsBuy(tempSaleList[i]))
            {
                RandomIndex.Value = i;
                break;
            }
        }
        
        base.InitSaleBtn(onClickSale, onSaleTimeOut);
        // Subscribed after base.InitSaleBtn, and removed again in OnDestroy so the static property
        // does not keep a destroyed button alive.
        RandomIndex.AddEvent(OnChangeIndex, -1, true);
    }

    public override void RefreshBtn()
    {
        // Hidden first, so every early return below leaves the button hidden.
        gameObject.SetActive(false);
        
        if(!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202))
            return;
        
        if(_dataManager.BaseSaleIsEnd())
            return;
        
        // The converted server time is compared directly against the end time's Ticks below.
        var tempCurSvDateTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());

        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().TryGetHolidaySaleEndTime(curSaleData, out var time))
        {
            if (time.Ticks > tempCurSvDateTime)
            {
                gameObject.SetActive(true);
                if (DaoJishi != null)
                {
                    DaoJishi.enabled = true;
                    DaoJishi.StartRefreshDaoJiShi(time, OnSaleTimeOut);
                    DaoJishi.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // With no stored end time, visibility depends only on whether the sale is allowed to
            // start.
            gameObject.SetActive(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().CheckSaleCanStart(curSaleData));
        }
    }
    
    public void RefreshRandomBtn()
    {
        
    }

    private void OnChangeIndex(int index)
    {
        // Maps the index back through the same base id list, so an index outside that list throws.
        curSaleData = _dataManager.GetSaleDataBySaleID(_dataManager.GetBaseHolidaySale()[index]);
    }

    private void OnDestroy()
    {
        RandomIndex.RemoveEvent(OnChangeIndex);
    }
}
