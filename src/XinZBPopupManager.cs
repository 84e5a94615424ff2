/*
 * Opens the home screen's sale, gift and sign-in popups by one of three routes. Some methods pack
 * their arguments into a Hashtable and post a NotificationCenter notification, so whatever
 * observes that key builds the window. Others load a banner prefab under the parent from
 * RealSalePaPa and set it up once it exists. The rest hand their callbacks straight to popup
 * singletons such as JinxCommonPopup. The class keeps no state, and each method returns without
 * waiting for the window, so the caller hears about purchases and closing only through the
 * callbacks it passes in.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class XinZBPopupManager : MonoBehaviour
{
    /// <summary>
    /// Parent for banner prefabs: the home UI controller's SaleWinPaPa when a home controller
    /// instance exists, otherwise this component's own transform, so banners always get a parent.
    /// </summary>
    private Transform RealSalePaPa
    {
        get
        {
            if (JinXHomeUiController.ShareInstance == null)
            {
                return this.transform;
            }

            return JinXHomeUiController.ShareInstance.SaleWinPaPa;
        }
    }

    /// <summary>
    /// The receiver reads the keys "LiBaoID", "OnCloseChestUI" and "OnCloseWindow" by name.
    /// Renaming a key or changing a value's type breaks it at run time, not at compile time.
    /// </summary>
    public void PopupHomeLimitSaleWindow(int LiBaoID, Action onCloseChestUI, Action onCloseWindow)
    {
        var args = new Hashtable();
        args["LiBaoID"] = LiBaoID;
        args["OnCloseChestUI"] = onCloseChestUI;
        args["OnCloseWindow"] = onCloseWindow;

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.PopupLiBaoBanner, args);
    }

    public void ShowWeaponSaleBannerFromID(int BiaoQian, Action CGCB, Action onCloseWindow)
    {
        var weaponSale = JinxServiceFactory.SharedJinxServiceFactory().GetMarketWeaponPageLiBaoService();
        var NeedShow = weaponSale.FindMarketWeaponsaleByWeaponID(BiaoQian);

        // The prefab path is the fixed "UI/EN_CN/EN/" folder plus the sale's HomePerfeabName, so a
        // name "Banner1" gives "UI/EN_CN/EN/Banner1". The item is set up and shown only inside the
        // callback, after AddChildEx has created it.
        RealSalePaPa.AddChildEx<JinxMarketWeaponSaleItem>($"UI/EN_CN/EN/{NeedShow.HomePerfeabName}", (item) =>
        {
            item.IniteWeaponItem(NeedShow, true, CGCB, null, true);
            item.SetCloseWindows(onCloseWindow);
            item.ShowWindows(true);
        });
    }


    public void ShowHuGanSaleBanner(Action CGCB, Action onCloseWindow)
    {
        // The popup reports a bool when it closes; the lambda drops it so that the caller's plain
        // Action fits.
        HuGanSaleUIViewModel_Home.ShowHuGanSalePopup(RealSalePaPa, null, (isOwn) => { onCloseWindow?.Invoke(); }, CGCB);
    }

    public void ShowAlphaSaleBanner(Action OnCloseChestUI, Action OnCloseWindow)
    {
        AlphaSaleUIViewModel.ShowAlphaSalePopup(RealSalePaPa, null, (isOwn) => { OnCloseWindow?.Invoke(); },
            OnCloseChestUI);
    }


    public void ShowClothSaleBanner(string BiaoQian, Action CGCB, Action onCloseWindow, Action ZBToShop)
    {
        var _curMarketSale = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService()
            .FindLiBaoDataByID(BiaoQian);

        // When the gift is no longer in the LiBao service, only a log is written and no banner
        // opens and no callback fires.
        if (_curMarketSale == null)
        {
            Debug.Log("促销不存在了");
            return;
        }

        RealSalePaPa.AddChildEx<JinxMarketSaleItem>($"UI/EN_CN/EN/{_curMarketSale.HomePerfeabName}",
            (item) =>
            {
                item.IniteSaleItem(_curMarketSale, true, CGCB, null, true, false);
                item.SetPatLayer(false, true);
                // Only gifts whose costType is "free" send the item's second button to ZBToShop;
                // other gifts keep the item's own behaviour.
                if (_curMarketSale.costType == "free")
                {
                    item.SetClickBth2FuncTion(ZBToShop);
                }

                item.SetCloseWindowCallBack(onCloseWindow);
                item.ShowWindows();
            });
    }

    public void PopuHolidaySaleWindow(string SaleId, Action OnShowSaleWindow, Action OnCloseChestUI,
        Action<bool> OnCloseWindow)
    {
        var args = new Hashtable();
        args["SaleId"] = SaleId;
        args["OnCloseChestUI"] = OnCloseChestUI;
        args["OnShowSaleWindow"] = OnShowSaleWindow;
        // Unlike the other close callbacks, this one is an Action<bool>, so the receiver must cast
        // the "OnCloseWindow" entry to that type.
        args["OnCloseWindow"] = OnCloseWindow;

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ShowHolidaySaleWindowNotif,
            args);
    }

    public void ShowChunJieSaleWindow(string SaleId, Action OnShowSaleWindow, Action OnCloseChestUI,
        Action OnCloseWindow)
    {
        var args = new Hashtable();
        args["SaleId"] = SaleId;
        args["OnCloseChestUI"] = OnCloseChestUI;
        args["OnShowSaleWindow"] = OnShowSaleWindow;
        args["OnCloseWindow"] = OnCloseWindow;

        // Uses the same argument keys as the holiday sale but posts a different notification, and
        // its close callback is a plain Action.
        NotificationCenter.DefaultCenter.PostNotification(this,
            JinXNotificationConstant.NotifShowChunJieSalePage,
            args);
    }

    public void PopuHolidayLeiChongWindow(string SaleId, Action OnCloseChestUI, Action OnCloseWindow)
    {
        var args = new Hashtable();
        args["SaleId"] = SaleId;
        args["OnCloseChestUI"] = OnCloseChestUI;
        args["OnCloseWindow"] = OnCloseWindow;

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.ShowHolidayLeiChongWindowNotif,
            args);
    }


    public void ShowDailyCoffee(int BiaoQian, Action CGCB, Action OnCloseWindow)
    {
        // JinxCommonPopup takes the close callback first and the success callback second, the
        // reverse of this method's parameter order.
        JinxCommonPopup.jinxCommonPopupInstance.ShowDailyCoffee(OnCloseWindow, CGCB, null, BiaoQian);
    }

    public void ShowSignInWindows(Action CGCB, Action OnCloseWindow)
    {
        ShouYeTanChuang.GetInstance().ShowNewQianDao(null, OnCloseWindow, CGCB);
        // The Flurry timing is recorded as soon as the sign-in window is asked to open, not when
        // it closes.
        FlurryStatisticsGame.SumTime(GMKeys.KN_CBTNSIGN);
    }

    public void ShowFirstPayGiftWindow(string BiaoQian, Action callBack, Action ZBToShopBuyDianQuan, Action OnCloseWindow)
    {
        // ShowShouChongWindow takes its arguments in a different order: the shop action first,
        // then callBack, then null, with the close callback last.
        JinxCommonPopup.jinxCommonPopupInstance.ShowShouChongWindow(ZBToShopBuyDianQuan, callBack, null, OnCloseWindow);
    }

    public void ShowEasyTravelGiftWindow(Action callBack, Action OnCloseWindow)
    {
        // The reward config is read once here and captured by both the model setup and the Get
        // button handler.
        EasyTravelCompleteRewardConfig RewardConfig = JinxServiceFactory.SharedJinxServiceFactory()
            .GetQuaviRiaDataService()
            .GetEasyTravelCompleteConfig();

        JinxCommonPopup.jinxCommonPopupInstance.GetRoleModelDisplayController(async mRoleModelDisplayController =>
        {
            var mModelInfo = new BuildRoleModelInfo()
            {
                hair = RewardConfig.HairID,
                equipment_0 = RewardConfig.Equip_Top,
                equipment_1 = RewardConfig.Equip_Hands,
                equipment_2 = RewardConfig.Equip_Bottons,
                equipment_3 = RewardConfig.Equip_Shose,
                weapon = RewardConfig.WeaponId,
                skin = "k000"
            };

            mRoleModelDisplayController.SetClickGetButtonCallBack(() =>
            {
                // Completion is checked again when the button is clicked, not only when the window
                // opens. A completed run shows the reward page with callBack and closes the
                // display; otherwise the config's Des key is shown as a simple popup.
                if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                    .GetIsCompleteEasyTravel())
                {
                    chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(
                        RewardConfig.Rewards, callBack, null, GetRewardWay.Normal);
                    mRoleModelDisplayController.CloseWindow();
                }
                else
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(RewardConfig.Des);
                }
            });

            // Model info, suit name, icon and intro are applied only after InitModelDisplay
            // finishes. Whether the Get button shows depends on completion at this moment.
            await mRoleModelDisplayController.InitModelDisplay();
            mRoleModelDisplayController.SetRoleModelInfo(mModelInfo, false);
            mRoleModelDisplayController.SetSuitName(RewardConfig.EquipmentName);
            mRoleModelDisplayController.SetIcon(RewardConfig.IconId1);
            mRoleModelDisplayController.SetIntro(RewardConfig.Des);
            mRoleModelDisplayController.ShowGetButton(JinxServiceFactory.SharedJinxServiceFactory()
                .GetGameStatisticsService().GetIsCompleteEasyTravel());
            mRoleModelDisplayController.SetOnCloseWindow(OnCloseWindow);
            mRoleModelDisplayController.ShowModelDisplay();
        });
    }

    public void ShowCoinSale(int NeedCoin, Action CallBack, Action OnCloseWindow)
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowJinBiSaleWindow(() =>
        {
            // The purchase handler closes the currency sale window before it runs CallBack, so the
            // callback runs with that window already dismissed.
            JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
            CallBack?.Invoke();
        }, OnCloseWindow);
    }

    public void ShowDiamondSale(int NeedCoin, Action CallBack, Action OnCloseWindow)
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow(() =>
        {
            // Closes through the same CloseHuoBiSaleWindow as the coin sale.
            JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
            CallBack?.Invoke();
        }, OnCloseWindow);
    }

    public void ShowDouYinFuLiWindow(Action CallBack, Action onShowWindow, Action onCloseWindow)
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowDouYinFuLiZhuoMianWindow(CallBack, onShowWindow, onCloseWindow);
    }
}
