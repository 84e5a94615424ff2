/*
 * Diamond shortage popup choosing among three offers: a special first-time sale, a daily diamond
 * bar with limited uses per day, or the normal diamond list. On payment, it shows the diamond
 * reward through the chest UI and hides itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupDiamondsSale : CurrencySalePopupBase
{
    TimeService gmTime => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService() as TimeService;
    /// <summary>
    /// The daily bar always uses the first entry of the daily diamond data.
    /// </summary>
    jinxmarketDaimondDaily DaimondDaily => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetMarketDiamondDailyData()[0];


    protected override IList<JinxMarketCoinData> NormalSales => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarkeSaletDiamondData();

    protected override void ShowSale(int cost)
    {
        // The special sale takes priority and returns before the daily checks run.
        if (m_JinxUserInfoService.isNeedInitSaleGem())
        {
            ShowSpecialSale();
            return;
        }
        // On a new day, as judged by IsAfterLastTime with the daily key, the remaining daily uses
        // reset to eventGetDailyDiamondMaxTimes before the check below.
        if (gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.BUY_DIAMONDDAILY_DAY_KEY))
        {
            m_JinxUserInfoService.SetCanGetDailyDiamondTimes(JinxUserInfoServiceImpl.eventGetDailyDiamondMaxTimes);
        }
        // The check tests NeedCurrency, not the cost parameter. With one or more uses left, a need
        // of 400 shows the daily bar and a need of 401 falls back to the normal list.
        if ((m_JinxUserInfoService.GetCanGetDailyDiamondTimes() > 0)
            && (NeedCurrency <= 400))
        {
            ShowDailyDiamonds();
        }
        else
        {
            ShowNormalSale();
        }
    }

    protected override void ShowSpecialSale()
    {
        base.ShowSpecialSale();

        TransSaleParent.AddChildEx<JinxMarketGemSale>("UI/EN_CN/EN/MarketSlaceGem",
              obj =>
              {
                  obj.SetBannerPatical(false);
                  obj.SetBuySuccCallBack(BuyCurrencySuccessCallBack);

                  obj.SetPaySuccessCallBack(() =>
                  {
                      gameObject.SetActive(false);
                  });
                  obj.GetComponent<UIDragScrollView>().enabled = false;
              });
    }

    void ShowDailyDiamonds()
    {
        // Any existing sale banner is removed before the daily bar is added in its place.
        DestroSaleBanner();

        TransSaleParent.AddChildEx<JinxMarketDailyDiamondItemBar>("UI/EN_CN/EN/MarketDiamondDaliyNeiGou",
              obj =>
              {
                  obj.SetDiamondDailyItem(DaimondDaily, BuyCurrencySuccessCallBack);
              });
    }

    protected override void ShaBiLeBa(string payType = "")
    {
        mAudioService.PlaytAudio("SFX_Buy_Succeed");

        // The diamond count comes from JieFaLaoZheng applied to GetCurrencyCount. The same count
        // is reported to analytics before the popup hides.
        int diamondCount = FaLaoHuHang.JieFaLaoZheng(GetCurrencyCount);
        JinxReward reward = new JinxReward();
        reward.rewardType = "q001";
        reward.rewardCount = diamondCount;


        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, BuyCurrencySuccessCallBack);
        FlurryStatisticsGame.Diamond_Get_Way_RMB(diamondCount, true);

        FlurryStatisticsGame.ShopClickItmeBuyInfo("q002", 0, true);
        gameObject.SetActive(false);
    }
}
