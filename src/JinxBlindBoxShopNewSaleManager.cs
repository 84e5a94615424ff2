/*
 * Fills the blind-box shop's sale page. InitPage stores the shop manager and then binds the normal
 * sales, the weekly sales, and the single daily sale to their item view models. The manager must
 * be set first, because every binding passes its methods as callbacks. Purchase and reward
 * callbacks from the items are forwarded to the shop manager.
 */
using UnityEngine;
using BrireRel;

public class JinxBlindBoxShopNewSaleManager : MonoBehaviour
{
    private BlindBoxServiceImpl m_BlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();

    [SerializeField]
    Transform normalSaleListParent;
    [SerializeField]
    Transform weeklySaleListParent;
    [SerializeField]
    JinxBlindBoxShopDailySaleItemUIViewModel dailySaleItemVM;

    private JinxBlindBoxShopManager ShopManager;

    public void InitPage(JinxBlindBoxShopManager CurShopManager)
    {
        ShopManager = CurShopManager;
        InitNormalSaleList();
        InitWeeklySaleList();
        InitDailySale();
    }

    void InitNormalSaleList()
    {
        var normalSaleList = m_BlindBoxService.GetNormalSales();
        // Child i gets list entry i. Children without the view model are skipped, but the index
        // still advances. The list must therefore have an entry for every index that holds an
        // item.
        for (int i = 0; i < normalSaleListParent.childCount; i++)
        {
            var oneItemVM = normalSaleListParent.GetChild(i).GetComponent<JinxBlindBoxShopNormalSaleItemUIViewModel>();
            if (oneItemVM != null)
            {
                oneItemVM.SetSaleData(normalSaleList[i], OnBuyGameCoinSuccess, ShopManager.SetClickAndBackBthCloseShop);
            }
        }
    }
    void InitWeeklySaleList()
    {
        var weeklySaleList = m_BlindBoxService.GetWeeklySales();
        // Uses the same index pairing as the normal list, applied to the weekly sale list.
        for (int i = 0; i < weeklySaleListParent.childCount; i++)
        {
            var oneItemVM = weeklySaleListParent.GetChild(i).GetComponent<JinxBlindBoxShopLimitSaleItemUIViewModel>();
            if (oneItemVM != null)
            {
                oneItemVM.SetSaleData(weeklySaleList[i], OnBuyGameCoinSuccess, ShopManager.SetClickAndBackBthCloseShop);
            }
        }
    }

    private void InitDailySale()
    {
        dailySaleItemVM.SetSaleData(m_BlindBoxService.GetDailySale(), GetDailyRewardSuccCallBack, ShopManager.SetClickAndBackBthCloseShop);
        // The daily item opens the box-list page through the shop manager after each diamond
        // purchase.
        dailySaleItemVM.SetShowBoxListPageFunc(ShopManager.ShowBoxListPageFromSalePage);
    }

    void OnBuyGameCoinSuccess()
    {
        ShopManager.OnBuyGameCoinSuccess();
    }

    void GetDailyRewardSuccCallBack()
    {
        // After a daily reward, only the shop's free-item marks are refreshed, not the
        // coin-purchase handler.
        ShopManager.RefreshMarkFreeTips();
    }
}
