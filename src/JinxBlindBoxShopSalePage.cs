/*
 * Fills the shop's sale slots from the blind-box sale data, giving child i of SaleListParent the
 * entry at index i. Daily entries use the ad path and show the box count, while the others show a
 * price, the normal count and first-pay text. After a reward is collected, each slot calls back
 * into ShopManager.RefreshMarkFreeTips, and a successful ad decrements the remaining ad count and
 * opens the box list page.
 */
using UnityEngine;

public class JinxBlindBoxShopSalePage : MonoBehaviour
{

    [SerializeField] private Transform SaleListParent;

    private JinxBlindBoxShopManager ShopManager;

    public static readonly int WatchADGetGameCoinMin = 12;
    public static readonly int WatchADGetGameCoinMax = 20;

    private BlindBoxServiceImpl m_BlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();

    private AdvertisingCollectionServiceImpl advertisingCollectionService => JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService();

    public void InitPage(JinxBlindBoxShopManager CurShopManager)
    {
        ShopManager = CurShopManager;
        var SaleList = m_BlindBoxService.GetJinxMarketBlindBoxSaleData();
        // SaleListParent needs at least as many children as there are sale entries.
        for(int i = 0; i < SaleList.Count; i++)
        {
            SetSaleItem(SaleList[i], SaleListParent.GetChild(i).gameObject);
        }
    }

    private void SetSaleItem(JinxMarketBlindBoxSaleData data, GameObject TargetObj)
    {
        var BoxCount    = data.BoxRewardCount.JieFaLaoZheng();
        var NormalCount = data.NormalRewardCount.JieFaLaoZheng();
        var comp        = TargetObj.GetComponent<JinxBlindBoxShopSaleItem>();
        comp.SetItemData(data);
        comp.SetGetRewardSuccFunc(GetRewardSuccCallBack);
        if(data.BuyType == BlindBoxSaleType.Daily)
        {
            // The button stays usable while any ad-box watches remain.
            comp.SetWatchADBtn(advertisingCollectionService.GetWatchADGetBlindBoxCount > 0);
            comp.SetRewardCount(BoxCount.ToString());
            comp.SetWatchADSuccessCallBack(WatchADGetBoxSuccessCallBack);
        }
        else
        {
            comp.SetBuyBtnPrice(data.Price);
            comp.SetRewardCount(NormalCount.ToString());
            comp.ShowFirstPayGift(m_BlindBoxService.GetUserBuyGameCoinSaleTimes(data.ID) < 1);
            var firstPayDec = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(data.FirstPayDec);
            
            // Arabic text puts the count first: a box count of 3 with text T gives "x3 T", and
            // otherwise "T x3".
            comp.SetFirstPayDec(GameLanguageIP.isAR
                                    ? $"x{BoxCount} {firstPayDec}"
                                    : $"{firstPayDec} x{BoxCount}");
        }
    }

    private void GetRewardSuccCallBack()
    {
        ShopManager.RefreshMarkFreeTips();
    }

    private void WatchADGetBoxSuccessCallBack(JinxMarketBlindBoxSaleData data, System.Action GetRewardSuccFunc)
    {
        // One watch is used up before the page opens, and BoxRewardCount is passed in its stored
        // form rather than decoded here.
        advertisingCollectionService.SetWatchADGetBlindBoxCount(advertisingCollectionService.GetWatchADGetBlindBoxCount - 1);
        ShopManager.ShowBoxListPageFromSalePage(data.BoxReward, data.BoxRewardCount, false, GetRewardSuccFunc);
    }

}
