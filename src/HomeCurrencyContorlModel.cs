/*
 * Binds the home screen's diamond, coin and DianQuan labels to their currency sources when the
 * view initializes, and unbinds the same label setters on destroy, so the registrations in OnInite
 * and the removals in OnDestroy must stay paired. The buy button hides the player model and opens
 * the DianQuan sale window. When that window closes, it posts a home refresh and restores the
 * back-button handling.
 */
using BrireRel;

public class HomeCurrencyContorlModel : ViewModeBase<HomeCurrencyContorl>
{
    // 用于获取钻石货币数量和硬币数量的数据服务对象
    private HuoBiDataService mHuoBiDataService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService(); } }

    protected override void OnInite()
    {
        base.OnInite();

        //get diamond count information
        HuoBiDataService.RegisterUI2DiamondCount(mUIView.SetLabDiamonCount, true);

        //get Coin information
        HuoBiDataService.RegisterUI2CoinCount(mUIView.SetLabCoinCount, true);

        QiaoYeBiManager.RegisterUI2DianJuanCount(mUIView.SetLabDianQuanCount, true);

    }

    void OnDestroy()
    {
        HuoBiDataService.UnregisterUI2DiamondCount(mUIView.SetLabDiamonCount);

        HuoBiDataService.UnregisterUI2CoinCount(mUIView.SetLabCoinCount);

        QiaoYeBiManager.UnregisterUI2DianJuanCount(mUIView.SetLabDianQuanCount);
    }

    public void ClickBuyCurrencyBtn()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);

        JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(null, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            QiXunADManager.SetAndBackBthQuitGame();
        }, false);

    }
}
