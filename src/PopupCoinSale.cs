/*
 * Coin shortage popup that chooses between a special first-time sale and the normal coin list, and
 * grants the bought coins through the reward chest.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupCoinSale : CurrencySalePopupBase
{
    protected override IList<JinxMarketCoinData> NormalSales => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarketCoinData();

    protected override void ShowSale(int NeedCoin)
    {
        // The special sale is shown only when the user info says it still needs init and the sale
        // covers NeedCoin. Otherwise the normal list is shown.
        if (m_JinxUserInfoService.isNeedInitSaleCoin()
            && m_JinxUserInfoService.isSaleCoinIsEnoughBuy(NeedCoin))
        {
            ShowSpecialSale();
        }
        else
        {
            ShowNormalSale();
        }
    }

    protected override void ShowSpecialSale()
    {
        base.ShowSpecialSale();

        TransSaleParent.AddChildEx<JinxMarketCoinSale>("UI/EN_CN/EN/MarketSlaceCoin",
            obj =>
            {
                obj.SetBannerPatical(false);
                obj.IsCoinsSalePop = true;
                obj.Call4Init();
                // Closing the chest reports a successful purchase, and a successful payment hides
                // this popup.
                obj.SetCloseChestUiCallBack(BuyCurrencySuccessCallBack);

                obj.SetPaySuccessCallBack(() =>
                {
                    gameObject.SetActive(false);
                });

                obj.GetComponent<UIDragScrollView>().enabled = false;
            });
    }

    protected override void ShaBiLeBa(string payType = "")
    {
        mAudioService.PlaytAudio("SFX_Buy_Succeed");

        // The reward count comes from JieFaLaoZheng applied to GetCurrencyCount. The popup is
        // hidden right after the chest is asked to show.
        int coinCount = FaLaoHuHang.JieFaLaoZheng(GetCurrencyCount);
        JinxReward reward = new JinxReward();
        reward.rewardType = "q000";
        reward.rewardCount = coinCount;
        FlurryStatisticsGame.Coin_Get_Way_BUYRMBSAL(coinCount);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, BuyCurrencySuccessCallBack);
        FlurryStatisticsGame.ShopClickItmeBuyInfo("q002", 0, true);
        gameObject.SetActive(false);
    }
}
