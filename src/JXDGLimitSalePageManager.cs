/*
 * Page for limited-time sales. ShowLimitSale activates the page, starts the countdown to the end
 * time when one is assigned and routes the back button to CloseWindow. InitSaleItem binds each
 * serialized item to the Limit sale config entry at the same index. After a purchase, rewards go
 * through the chest reward page, and the item's callback and then the buy-success callback run
 * once that page finishes.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

public class JXDGLimitSalePageManager : MonoBehaviour
{
    [SerializeField]
    private DaoJishiTool DaoJiShi;
    [SerializeField]
    private List<JXDGLimitSaleItemUIViewModel> LimitSaleItems;

    JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    public void ShowLimitSale(DateTime endTime)
    {
        gameObject.SetActive(true);
        // The countdown is optional; without it the page still opens.
        if(DaoJiShi != null)
        {
            DaoJiShi.enabled = true;
            DaoJiShi.StartRefreshDaoJiShi(endTime);
            DaoJiShi.gameObject.SetActive(true);
        }
        SetBackBtnCloseWindow();
    }
    void SetBackBtnCloseWindow()
    {
        // 安卓，关闭页面
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    System.Action mOnCloseSaleWindow;
    System.Action mOnBuySaleSuccess;
    public void InitSaleItem(System.Action onBuySaleSuccess, System.Action onCloseSaleWindow)
    {
        mOnBuySaleSuccess = onBuySaleSuccess;
        mOnCloseSaleWindow = onCloseSaleWindow;
        List<JXDGSaleData> datas = curJXDGDataLoginManager.GetSaleConfig(JXDGSaleType.Limit);
        // The Limit config list needs at least as many entries as LimitSaleItems, since entries
        // are read by index.
        for (int i = 0, count = LimitSaleItems.Count; i < count; i++)
        {
            var item = LimitSaleItems[i];
            // Each item gets SetBackBtnCloseWindow, so the back button can be routed to this
            // page's close again.
            item.SetJXDGSaleData(datas[i], SetBackBtnCloseWindow);
            item.SetOnFaJiangCallBack(GetRewardCallBack);
            item.ShowView();
        }
    }

    /// <summary>
    /// Hides the page, then lets the owner react through the close callback.
    /// </summary>
    public void CloseWindow()
    {
        gameObject.SetActive(false);
        mOnCloseSaleWindow?.Invoke();
    }

    /// <summary>
    /// LM and FFM are handed to the reward page as the source before it opens; both callbacks run
    /// only when that page completes.
    /// </summary>
    void GetRewardCallBack(List<JinxReward> rewards, System.Action callBack, string LM, string FFM)
    {
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(LM, FFM);
        chestPlayingUIManager.chestPlayingUIManagerInstance.
            GetRewardListShowRewardPage(rewards, () =>
            {
                callBack?.Invoke();
                mOnBuySaleSuccess?.Invoke();
            }, null, GetRewardWay.Normal);
    }
}
