/*
 * Runs a limited sale for one direct-purchase id, with a countdown that closes the window at event
 * end. ShowWindow must run first, because it stores the chest-UI callback from args and starts the
 * countdown. After a purchase callback passes its check against the fee table, SaleBuySuccessFun
 * grants the missing items of four character sets. For items the player already owns, it pays a
 * pro-rated q004 amount instead.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class ChunJieSaleManager : WindowManagerBase
{
    [UnityEngine.SerializeField] private ChunJieSaleKvWindow KvWindow;
    [UnityEngine.SerializeField] ChunJieRoleModelDisplayController modelDisplay;
    [UnityEngine.SerializeField] BuyButtonUIView ZhiGouBuyBtn;
    [UnityEngine.SerializeField] DaoJishiTool daoJiShi;
    public const string HomePerfeabName = "UI/HomeLimitSale/HomeLimitSale_2025NewYeargroup";
    string mEventBgmName = "BGM_Awei";
    AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    ShanZhiManager _shanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();

    private Action mOnCloseChestUI;

    public override void ShowWindow(Action onCloseWindow, params System.Object[] args)
    {
        base.ShowWindow(onCloseWindow, args);
        // args must hold at least one element; if the first is not an Action, mOnCloseChestUI
        // stays null and the later ?.Invoke does nothing.
        mOnCloseChestUI = args[0] as Action;
        KvWindow.ShowGobjWindow(false);
        modelDisplay.Init();
        modelDisplay.HideView();
        string zhiFuId = "CHUNJIE2025SALE";
        ZhiGouBuyBtn.SetLabPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(zhiFuId, "0"));
        ZhiGouBuyBtn.ShowGobjYuanJia(false);
        HuoDongService huoDongSvr = JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService();
        // The countdown targets one second past the event end time, so CloseWindow fires just
        // after the event has ended rather than exactly on the boundary.
        DateTime serTime = huoDongSvr.EndActiveTime(false).AddSeconds(1);
        daoJiShi.enabled = true;
        daoJiShi.StartRefreshDaoJiShi(serTime, CloseWindow);
        daoJiShi.gameObject.SetActive(true);
    }
    /// <summary>
    /// 点击直购
    /// </summary>
    void ClickBuyButton()
    {
        string zhiFuId = "CHUNJIE2025SALE";
        // The callback gets a product code, and it only counts as a success when a fee row exists
        // for this id and its goodsCode equals that code; otherwise the mismatch is reported and
        // nothing is granted.
        JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(zhiFuId, (msg) =>
        {
            LocDBFeeCharging feeData = LocDBFeeChargingOpt.instance.getFee(zhiFuId);
            if (null == feeData || !feeData.goodsCode.Equals(msg))
            {
                GameGate.sharedInstance.ShowYouCHEATme("YouDianDonXiRMB===" + zhiFuId + "===" + msg);
                return;
            }
            FlurryStatisticsGame.GaoChengGGetReward(msg, "ChunJieSaleManager", "ClickBuyButton");
            SaleBuySuccessFun();
        }, null);
        // Logged once per click, right after the request, whether or not the success callback
        // runs.
        FlurryStatisticsGame.PurchaseInfo(zhiFuId, "ChunJieSaleManager", "ClickBuyButton");

        // Marks the sale bought and hides the window. It then builds one reward list across all
        // sets, where each unowned part, pose and icon is granted once and owned ones count toward
        // the payout.
        void SaleBuySuccessFun()
        {
            FlurryStatisticsGame.ZhiFuSuccess(true, "2025ShengDan");
            JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().SetChunJieSaleIsBuy();
            this.gameObject.SetActive(false);
            List<JinxReward> tempListArray = new List<JinxReward>();
            int partCount = 0;
            int ownCount = 0;
            float leftmoney = 0.0f;
            // Set ids are matched to the icons in RolePIcArray and to the values in the if-chain
            // below; an id added here without a value pays nothing for owned items.
            int[] ShanZhiArray = new int[] { 45, 59, 60,101 };
            Dictionary<int, string> RolePIcArray = new Dictionary<int , string>();
            RolePIcArray.Add(45, "a549");
            RolePIcArray.Add(59, "a568");
            RolePIcArray.Add(60, "a569");
            RolePIcArray.Add(101, "a617");
            for (int i = 0; i < ShanZhiArray.Length; i++)
            {
                partCount = 0;
                ownCount = 0;
                ShanZhiData shanzhi = _shanZhiManager.GetShanZhiData(ShanZhiArray[i]);
                for (int j = 0; j < shanzhi.PartDataList.Count; j++)
                {
                    if (shanzhi.PartDataList[j].IsOwnForSort)
                    {
                        ownCount += 1;
                    }
                    else
                    {
                        tempListArray.Add(new JinxReward()
                        {
                            rewardType = shanzhi.PartDataList[j].UniqueId,
                            rewardCount = 1
                        });
                    }
                    partCount += 1;
                }
                //姿态
                string tempZiTiID = string.Format("Pose_e{0}", ShanZhiArray[i]);
                ShanZhiZiTaiConfig roleZiTai = _shanZhiManager.GetShanZhiZiTaiConfig(tempZiTiID);
                if (roleZiTai != null)
                {
                    string roleUid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                    string radomZitaiID = "";
                    // With no usable user id (null, empty or "-1"), radomZitaiID stays empty and
                    // never equals the pose id, so the pose is granted as unowned.
                    if (!string.IsNullOrEmpty(roleUid) && !"-1".Equals(roleUid))
                    {
                        // Ownership is checked by passing the pose id plus user id through
                        // JiaFaLao and looking that up with IsGotShanZhiPose. The answer then goes
                        // through JieFaLaoZi with the user id removed, and the pose counts as
                        // owned only if what is left equals the pose id.
                        string shanZhiZiTaiUnLock = FaLaoHuHang.JiaFaLao(tempZiTiID + roleUid);
                        radomZitaiID = _shanZhiManager.IsGotShanZhiPose(shanZhiZiTaiUnLock);
                        radomZitaiID = FaLaoHuHang.JieFaLaoZi(radomZitaiID).Replace(roleUid, "");
                    }
                    if (radomZitaiID.Equals(tempZiTiID))
                    {
                        ownCount += 1;
                    }
                    else
                    {
                        tempListArray.Add(new JinxReward()
                        {
                            rewardType = tempZiTiID,
                            rewardCount = 1
                        });
                    }
                    partCount += 1;
                }
                string tempRoleIcon = "";
                if(RolePIcArray.TryGetValue(ShanZhiArray[i], out tempRoleIcon))
                {
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(tempRoleIcon))
                    {
                        ownCount += 1;
                    }
                    else
                    {
                        tempListArray.Add(new JinxReward()
                        {
                            rewardType = tempRoleIcon,
                            rewardCount = 1
                        });
                    }
                    partCount += 1;
                }
                // Only sets with owned items pay out. partCount counts every examined item, owned
                // or not, so here it is at least ownCount and never zero.
                if(ownCount > 0)
                {
                    int RBpirce = 0;
                    if (ShanZhiArray[i] == 45)
                    {
                        RBpirce = 68;
                    }
                    else if (ShanZhiArray[i] == 59)
                    {
                        RBpirce = 18;
                    }
                    else if (ShanZhiArray[i] == 60)
                    {
                        RBpirce = 98;
                    }
                    else if (ShanZhiArray[i] == 101)
                    {
                        RBpirce = 68;
                    }
                    if (RBpirce > 0)
                    {
                        // Each owned item is worth an equal share of the set value. Example: set
                        // 59 has value 18; with 4 parts, a pose and an icon, partCount is 6, so 3
                        // owned items add 18 / 6 * 3 = 9.
                        leftmoney += ((float)RBpirce / partCount) * ownCount;
                    }
                }
            }
            // Convert.ToInt32 on the summed float rounds to the nearest integer, with halves going
            // to even, so 9.6 gives 10 and 10.5 gives 10.
            if (leftmoney > 0)
            {
                tempListArray.Add(new JinxReward()
                {
                    rewardType = "q004",
                    rewardCount = Convert.ToInt32(leftmoney)
                });
            }
            // Closing the reward page runs the chest-UI callback first and then CloseWindow, which
            // destroys this object.
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(tempListArray, () =>
            {
                mOnCloseChestUI?.Invoke();
                CloseWindow(); //如果购买开启宝箱结束界面
            });
        }
    }
    /// <summary>
    /// After the base close the GameObject is destroyed, so a new instance is needed to show the
    /// sale again.
    /// </summary>
    public override void CloseWindow()
    {
        base.CloseWindow();
        UnityEngine.Object.Destroy(gameObject);
    }
    /// <summary>
    /// The KV and preview handlers each open a sub-view by index and hand it SetBackBtn2CloseWindow
    /// as its close callback.
    /// </summary>
    void Click2022KV() 
    {
        KvWindow.ShowKvWindow(0, SetBackBtn2CloseWindow);
    }
    void Click2023KV()
    {
        KvWindow.ShowKvWindow(1, SetBackBtn2CloseWindow);
    }
    void Click2024KV()
    {
        KvWindow.ShowKvWindow(2, SetBackBtn2CloseWindow);
    }
    void Click2022YuLan()
    {
        modelDisplay.ShowDisplay(0);
        modelDisplay.SetOnCloseWindow(SetBackBtn2CloseWindow);
    }
    void Click2023YuLan()
    {
        modelDisplay.ShowDisplay(1);
        modelDisplay.SetOnCloseWindow(SetBackBtn2CloseWindow);
    }
    void Click2024YuLan()
    {
        modelDisplay.ShowDisplay(3);
        modelDisplay.SetOnCloseWindow(SetBackBtn2CloseWindow);
    }
}
