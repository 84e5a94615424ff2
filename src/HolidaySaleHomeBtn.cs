/*
 * Shows a home-screen button for one holiday sale chosen by the serialized saleId. InitSaleBtn
 * stores the callbacks and looks up the sale data but does not refresh, so RefreshBtn must be
 * called after it. RefreshBtn and AutoPopup check the guide step and purchase state, then decide
 * visibility from the sale's end time. The countdown's timeout goes through OnSaleTimeOut, which
 * hides the button and notifies the caller.
 */
using UnityEngine;
using System;

public class HolidaySaleHomeBtn : MonoBehaviour
{
    [SerializeField]
    private string saleId;
    [SerializeField]
    protected DaoJishiTool DaoJishi;

    protected JinxMarketHolidaySaleData curSaleData;
    public string SaleId
    {
        get { return saleId; }
    }
    Action<JinxMarketHolidaySaleData> mOnClickSale;
    Action mOnSaleTimeOut;

    public virtual void InitSaleBtn(Action<JinxMarketHolidaySaleData> onClickSale, Action onSaleTimeOut = null)
    {
        mOnClickSale = onClickSale;
        mOnSaleTimeOut = onSaleTimeOut;

        curSaleData = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetSaleDataBySaleID(saleId);
    }

    public virtual void RefreshBtn()
    {
        // Hidden first so that every early return below leaves it hidden.
        gameObject.SetActive(false);
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202)) return;
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetHolidaySaleIsBuy(curSaleData)) return;
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsSpecialOldSale(curSaleData)) return;
        var curTime = FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        // When an end time is found, the button shows only while that end is later than the
        // current server time; otherwise CheckSaleCanStart alone decides.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().TryGetHolidaySaleEndTime(curSaleData,out var endTime))
        {
            if (endTime.Ticks > curTime)
            {
                gameObject.SetActive(true);
                if (DaoJishi != null)
                {
                    DaoJishi.enabled = true;
                    DaoJishi.StartRefreshDaoJiShi(endTime, OnSaleTimeOut);
                    DaoJishi.gameObject.SetActive(true);
                }
            }
         
        }
        else
        {
            gameObject.SetActive(JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().CheckSaleCanStart(curSaleData));
        }
    }

    protected void OnSaleTimeOut()
    {
        gameObject.SetActive(false);
        mOnSaleTimeOut?.Invoke();
    }

    void OnClickBtn()
    {
        mOnClickSale?.Invoke(curSaleData);

        // Refreshing after the callback makes the button reflect any state the callback changed.
        RefreshBtn();
       
    }

    public virtual bool AutoPopup(Action<JinxMarketHolidaySaleData> autoPopup)
    {
        // Returns false without calling autoPopup when the guide step has not occurred or the sale
        // is already bought.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202)) return false;
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetHolidaySaleIsBuy(curSaleData)) return false;
        var curTime= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
        bool canDisplay = true;

        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().TryGetHolidaySaleEndTime(curSaleData, out DateTime endTime))
        {
            canDisplay = endTime.Ticks > curTime;
        }
        else
        {
            // Without an end time from the service, the nullable active window is used and a
            // missing bound does not block display; e.g. only EndActiveTime set and already passed
            // gives false.
            if ((curSaleData.StartActiveTime.HasValue && curSaleData.StartActiveTime.Value.Ticks > curTime) || 
                (curSaleData.EndActiveTime.HasValue && curSaleData.EndActiveTime.Value.Ticks <= curTime)) canDisplay = false;
        }

        if (canDisplay)
        {
            autoPopup?.Invoke(curSaleData);
            RefreshBtn();
        }
        return canDisplay;
    }
}
