/*
 * Runs the home-screen gift pack button and its banner popup. SetLiBaoData shows the button view
 * chosen by the pack's HomeBtnIndex and starts a countdown whose end time is stored per sale on
 * first display. ShowLiBaoPopup asks the home UI controller for a banner, which arrives later
 * through a callback and is kept in mBanner until it is closed or replaced. Buying goes through
 * the billing service, trying one payment path first and falling back to a second. When the
 * countdown ends or a purchase succeeds, the save service moves to the next pushable pack and that
 * pack is fed back through SetLiBaoData.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class LiBaoHomeBthViewModel : MonoBehaviour
{
    /// <summary>
    /// One view per button slot; only the entry whose index equals the pack's HomeBtnIndex is
    /// shown.
    /// </summary>
    [SerializeField] private List<LiBaoHomeBthView> BtnViews;
    [SerializeField] private JinXHomeUiController jinXHomeUiController;
    private LiBaoHomeBthView mBtnView;
    private JinxHomeShowLiBaoData mLiBaoData;
    /// <summary>
    /// End of the current countdown, also used to restart the countdown after a payment fails or is
    /// rejected.
    /// </summary>
    private DateTime endDate;
    private bool mIsInit;
    /// <summary>
    /// Banner popup currently open; it stays null from the time a popup is requested until the
    /// controller's callback delivers it.
    /// </summary>
    private ILiBaoBannerUIViewModel mBanner;
    private Action GouMaiCG;
    private Action mOnCloseWindow;

    /// <summary>
    /// Stores the callback that runs after a purchase's rewards have been shown and the button
    /// refreshed.
    /// </summary>
    public void Init(Action gouMaiCG)
    {
        if (mIsInit)
        {
            return;
        }

        GouMaiCG = gouMaiCG;
    }

    public void SetLiBaoData(JinxHomeShowLiBaoData data)
    {
        mLiBaoData = data;
        // A null pack deactivates this whole GameObject before the early return, so the button
        // disappears.
        ShowButton(data != null);
        if (data == null)
        {
            return;
        }
        
        // If no index matches HomeBtnIndex, every view is hidden and mBtnView keeps its previous
        // value.
        for (int i = 0; i < BtnViews.Count; i++)
        {
            if (i == data.HomeBtnIndex)
            {
                BtnViews[i].DoShow();
                mBtnView = BtnViews[i];
            }
            else
            {
                BtnViews[i].DoHide();
            }
        }
        
        // Stops any running countdown before a new one is started below.
        mBtnView.CloseDaoJiShi();
        
        // On first display the end time is computed and saved; on later displays the saved ticks
        // are reused, so reopening does not restart the timer.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetSaleXianshiIsShow(data.MarketSaleID))
        {
            //只有第一次显示时会设置该商品是否显示,防止重新显示时关闭界面将标记后面标记强制后退
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().SetSaleXianshiIsShow(data.MarketSaleID, true);
            int limitTime = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
                .GetLimitTime(data);
            // The converted server time is used as ticks. For a limitTime of 3600, endDate falls
            // one hour after that server time.
            DateTime startTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            endDate = startTime.AddSeconds(limitTime);
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().SetSaleEndTime(data.MarketSaleID, endDate.Ticks);
        }
        else
        {
            long limit = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
                .GetSaleEndTime(data.MarketSaleID);
            endDate = new DateTime(limit);
        }

        // When this countdown runs out, GoNextLimitLiBao moves on to the next pack.
        mBtnView.IniteDaojiShi(endDate, GoNextLimitLiBao);
        var dataBase = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetSaleData(data);
        // The discount label is built from the sale record's normal and sale price types and its
        // Zhekou value.
        mBtnView.SetLabZeKou(JinxBillingService.SharedJinxBillingService.GetZheKouString(dataBase.NormalMoneyType, dataBase.SaleMoneytype, dataBase.Zhekou));
    }
    
    /// <summary>
    /// Advances the save service to the next pushable pack and shows it, or hides the button if it
    /// returns null. An open banner is then rebuilt for the new pack.
    /// </summary>
    private void GoNextLimitLiBao()
    {
        var data = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().SetToNextCanPushLiBao();
        SetLiBaoData(data);
        ReopenBanner();
    }

    /// <summary>
    /// Does nothing unless a banner is open; otherwise it closes it and requests a fresh non-auto
    /// popup, which reads the current mLiBaoData and endDate.
    /// </summary>
    public void ReopenBanner()
    {
        if (mBanner != null)
        {
            mBanner.CloseWindow();
            mBanner = null;
            ShowLiBaoPopup(false, null);
        }
    }

    /// <summary>
    /// Passed to the banner as its buy handler. The countdown is paused while payment is pending,
    /// and every failure path restarts it with the same endDate.
    /// </summary>
    private void OnClickBuyButton(JinxHomeShowLiBaoData data)
    {
        mBtnView.CloseDaoJiShi();
        JinxMarketSaleDataBase dataBase = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetSaleData(data);
        string ItemPurchaseID = dataBase.SaleMoneytype;
        // During the holiday limited sale, a SaleID with a mapped ID buys that ID instead of
        // SaleMoneytype.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().IsChunJieLimitSale() &&
            SingleTon<HolidaySaleConfigService>.ShareSingleTon.ChunJieLimitPurchaseIDs
                .TryGetValue(dataBase.SaleID, out string chunJieLimitPurchaseID))
        {
            ItemPurchaseID = chunJieLimitPurchaseID;
        }

        // The first callback accepts success only if the returned string equals ItemPurchaseID;
        // otherwise it shows the message and restarts the countdown. The second callback falls
        // back to the RMB purchase.
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(ItemPurchaseID, msg =>
        {
            if (msg != ItemPurchaseID)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + ItemPurchaseID + "===" + msg);
                mBtnView.IniteDaojiShi(endDate, GoNextLimitLiBao);
                return;
            }

            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(ItemPurchaseID, nameof(LiBaoHomeBthViewModel),
                nameof(OnClickBuyButton));

            OnPurchaseSuccess();
        }, dianQuanMsg =>
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(ItemPurchaseID, msg =>
                {
                    LocDBFeeCharging feeCharging = LocDBFeeChargingOpt.instance.getFee(ItemPurchaseID);
                    // An RMB success counts only when a fee record exists for the ID and its
                    // goodsCode equals the returned string.
                    if (feeCharging == null || !feeCharging.goodsCode.Equals(msg))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme(
                            "ChengGongHuiDiao===" + ItemPurchaseID + "===" + msg);
                        mBtnView.IniteDaojiShi(endDate, GoNextLimitLiBao);
                        return;
                    }

                    FlurryStatisticsGame.GaoChengGGetReward(msg, nameof(LiBaoHomeBthViewModel),
                        nameof(OnClickBuyButton));

                    OnPurchaseSuccess();
                },
                _ =>
                {
                    mBtnView.IniteDaojiShi(endDate, GoNextLimitLiBao);
                });

            // Logged as soon as the RMB purchase is started, not when it completes.
            FlurryStatisticsGame.PurchaseInfo(ItemPurchaseID, nameof(LiBaoHomeBthViewModel),
                nameof(OnClickBuyButton));
        });
        
        // Hides the banner, marks a market pack as owned, and advances the save service. After the
        // reward page closes, it reloads the current pushed pack; if one exists the popup is
        // reopened, and if not the close callback runs.
        void OnPurchaseSuccess()
        {
            //礼包领取成功时,隐藏弹框
            mBanner.HideView();
            
            //检测是否为倍市礼包，若是购买礼包要将市场礼包的是否购买变为true(修复买了市场礼包但仍然能继续弹出礼包的问题)
            if (mLiBaoData.MarketSaleType==MarketSaleType.MarketLiBao)
            {
                //设置商品已经购买
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SetMarketSaleisOwn(mLiBaoData.MarketSaleID,true);
            }
            
            //这里刷新下一个推送礼包(因为切换了商品,所以要单独处理,不走领取完奖励的刷新    ，城门的显示或消失走下面刷新流程)
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().SetToNextCanPushLiBao();
            
            // Shows the sale's reward list; the callback runs after the reward page is finished.
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(dataBase.SaleRewardlist,() =>
            {
                //领取完奖励之后刷新界面显示
                JinxHomeShowLiBaoData cur = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetCurPushLiBaoID();
                SetLiBaoData(cur);
                GouMaiCG?.Invoke();
                if (cur != null)
                {
                    ShowLiBaoPopup(false, null);
                }
                else
                {
                    CloseWindowCallBack();
                }
            });
        }
    }

    private void ShowButton(bool show)
    {
        gameObject.SetActive(show);
    }

    /// <summary>
    /// isAuto increments the automatic popup counter for this LiBaoID. Any existing banner is
    /// destroyed before a new one is requested.
    /// </summary>
    public void ShowLiBaoPopup(bool isAuto, Action onShowWindow)
    {
        if (mLiBaoData == null)
        {
            return;
        }

        if (isAuto)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().AddHomeLiBaoAutoPopupTimes(mLiBaoData.LiBaoID);
        }

        if (mBanner != null)
        {
            mBanner.Destroy();
            mBanner = null;
        }

        JinxCommonPopup.JuhuaShow();
        // The banner is delivered asynchronously, so mBanner is only assigned inside this callback
        // before ShowLiBao runs.
        jinXHomeUiController.GetLiBaoBanner(mLiBaoData, (obj, data) =>
        {
            mBanner = obj;
            mBanner.ShowLiBao(data, endDate,OnClickBuyButton, onShowWindow, CloseWindowCallBack);
        });
    }

    public void SetOnCloseWindow(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
    }

    /// <summary>
    /// Runs when the banner closes: it drops the banner reference and then notifies the owner set
    /// through SetOnCloseWindow.
    /// </summary>
    private void CloseWindowCallBack()
    {
        mBanner = null;
        mOnCloseWindow?.Invoke();
    }
}
