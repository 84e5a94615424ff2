/*
 * Coordinates the Panda (XiongMao) and Bunny bag sale pages, their two tabs and the limit-sale
 * window with its countdown view. InitBagSalePage wires the callbacks once. ShowBagSale then
 * counts the visit, may start the limit sale, and picks which page and tabs to show. A purchase on
 * either page can start the limit sale, and limit-sale purchases close it once every item is
 * bought.
 */
using UnityEngine;
using DG.Tweening;
using System;
using PreviewLabs;
using BrireRel;


public class BagSalePageManager : MonoBehaviour
{
    #region 拖拽
    [SerializeField] XiongMaoSaleManager XiongMaoSalePage; 
    [SerializeField] BunnySaleManager BunnySalePage ;
    [SerializeField] BagLimitSaleManager limitSaleManager;
    [SerializeField] BagSaleLimitUIViewModel limitDaoJiShi;

    [SerializeField] YeQianUIView pandaYeQian;
    [SerializeField] YeQianUIView bunnyYeQian;
    #endregion
    /// <summary>
    /// Set by InitBagSalePage and invoked when the limit-sale window closes; before that it is null
    /// and the ?. call skips it.
    /// </summary>
    private Action mSetBackBtnToCloseMarket;
    private PandaSaleDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetPandaSaleDataManager();
        }
    }
    private GameDataLocal DataLocal
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal();
        }
    }

    public void InitBagSalePage(System.Action refreshDianQuanCount, System.Action setBackBtnToCloseMarket)
    {
        // Both limit-sale objects are activated here, but InitLimitSaleManager runs last and calls
        // ShowGobjWindow(false), so the window starts hidden until StartLimitSale shows it.
        limitSaleManager.SetActiveEx(true);
        limitDaoJiShi.SetActiveEx(true);
        this.mSetBackBtnToCloseMarket = setBackBtnToCloseMarket;
        XiongMaoSalePage.InitXiongMaoSalePage(refreshDianQuanCount, setBackBtnToCloseMarket,OnBuyXiongMaoSuccess);
        BunnySalePage.InitXiongMaoSalePage(refreshDianQuanCount, setBackBtnToCloseMarket, OnBuyBunnySuccess);

        pandaYeQian.SetClickCB(OpenPandaPage);
        bunnyYeQian.SetClickCB(OpenBunnyPage);
        // The Bunny tab's red point follows the stored "new" flag, which OpenBunnyPage clears.
        bunnyYeQian.SetNeedShowRedPoint( DataLocal.GetCanShowBunnyBagSaleNew());

        limitSaleManager.InitLimitSaleManager(OnBuyLimitSaleSuccess);
    }



    public bool CanOpenBagSale()
    {
        return XiongMaoSalePage.CanOpenPandaSale()|| BunnySalePage.CanOpenPandaSale();
    }

    public void ShowBagSale(BagShopType bagShopType)
    {
        // The counter is incremented before the check, so the limit sale is attempted from the
        // second visit on: the first call counts 1 and skips, the second counts 2 and tries to
        // start it.
        dataManager.AddEnterBagSalePageTimes();
        if (dataManager.GetEnterBagSalePageTimes() >= 2)
        {
            StartLimitSale();
        }

        // Tabs appear only when both pages can open, and bagShopType then picks the page.
        // Otherwise at most one page is openable, and it opens directly with the tabs hidden; if
        // neither can open, nothing opens.
        var allOpen= XiongMaoSalePage.CanOpenPandaSale() 
            && BunnySalePage.CanOpenPandaSale();
        //YeQian显示
        pandaYeQian.SetActiveEx(
            allOpen
          );
        bunnyYeQian.SetActiveEx(
           allOpen
          );

        if (allOpen)
        {
            switch (bagShopType)
            {
                case BagShopType.Panda:
                    OpenPandaPage();
                    break;
                case BagShopType.Bunny:
                    OpenBunnyPage();
                    break;
            }
        }
        else
        {
            if (XiongMaoSalePage.CanOpenPandaSale())
            {
                OpenPandaPage();
            }
            if (BunnySalePage.CanOpenPandaSale())
            {
                OpenBunnyPage();
            }
        }
       
    }
    #region  逻辑方法
    //------------packge-------------
    void OnBuyXiongMaoSuccess()
    {

        //是否触发限时
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // An empty or "-1" userId ends the check early, so no limit sale starts.
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return ;
        }
        //有特惠：0次+100%达标
        //1：有特惠：3次+100%达标触发限时特惠
        int lessTimes = IntTool.Parse(MileZaNiuBi.LianHuaQingWenstr(dataManager.GetPandaLimitSaleLessTimes()).Replace(userId, ""));
        if (lessTimes<=0&&dataManager.GetBuyXiongMao100BagSaleTimes()>=3)
        {
            //开始限时特惠
            StartLimitSale();
        }
    }
   
    void OnBuyBunnySuccess()
    {
        //是否触发限时
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return ;
        }
        //有特惠：0次+100%达标
        //1：有特惠：3次+100%达标触发限时特惠
        int lessTimes = IntTool.Parse(MileZaNiuBi.LianHuaQingWenstr(dataManager.GetBunnyLimitSaleLessTimes()).Replace(userId, ""));
        if (lessTimes <= 0 && dataManager.GetBuyBunny100BagSaleTimes() >= 3)
        {
            //开始限时特惠
            StartLimitSale();
        }
       
    }
    

    //总购买逻辑
    private void OnBuyLimitSaleSuccess()
    {
        // When every limit-sale item is bought, the window and countdown view close; the progress
        // on both pages is refreshed either way.
        if (dataManager.AllLimitSaleIsBuy())
        {
            limitSaleManager.CloseWindow();
            limitDaoJiShi.HideView();
        }
        XiongMaoSalePage.RefreshJinDuOnBuyLimitSale();
        BunnySalePage.RefreshJinDuOnBuyLimitSale();
    }

    private void StartLimitSale()
    {
        // StartBagLimitSale decides whether a sale runs; false hides the countdown view instead of
        // showing it.
        if (dataManager.StartBagLimitSale())
        {
            ShowLimitSale();
            limitDaoJiShi.ShowView(true);

        }
        else
        {
            limitDaoJiShi.HideView();
        }
    }

    private void ShowLimitSale()
    {
        limitSaleManager.ShowWindow(() => {
            mSetBackBtnToCloseMarket?.Invoke();
        }
        );
    }
    /// <summary>
    /// Does nothing if the Panda page cannot open, so the tab states only change together with the
    /// visible page.
    /// </summary>
    private void OpenPandaPage()
    {
        if (XiongMaoSalePage.CanOpenPandaSale())
        {
            XiongMaoSalePage.SetActiveEx(true);
            XiongMaoSalePage.ShowZiTai();
            BunnySalePage.SetActiveEx(false);
            pandaYeQian.SetYeQianOnChoose(true);
            bunnyYeQian.SetYeQianOnChoose(false);
        }
       
    }

    private void OpenBunnyPage()
    {
        if (BunnySalePage.CanOpenPandaSale())
        {
            XiongMaoSalePage.SetActiveEx(false);
            BunnySalePage.SetActiveEx(true); 
            BunnySalePage.ShowZiTai();
            pandaYeQian.SetYeQianOnChoose(false);
            bunnyYeQian.SetYeQianOnChoose(true);
        }
       

        // This check sits outside the open guard, so the Bunny "new" flag and red point are
        // cleared even when the Bunny page could not open.
        if (DataLocal.GetCanShowBunnyBagSaleNew())
        {
            bunnyYeQian.SetNeedShowRedPoint(false);
            DataLocal.SetCanShowBunnyBagSaleNew();

        }
    }
    #endregion
}
