/*
 * Opens the market UI when market notifications arrive. Start registers this object for five
 * market notifications. Each show handler first awaits Init, which creates the container prefab
 * once and waits for the market to get ready. The handler then hides the home UI and player model,
 * switches to the shopping music, activates the container and opens a specific page.
 */
using System;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class JinxMarketUiController : MonoBehaviour
{
    private const string MARKET_PREFAB_PATH = "UI/Market/MarketUiContianer";

    /// <summary>
    /// Stays null until the first Init and is reused on later opens.
    /// </summary>
    private MarketUiJump container;

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    private void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_MARKET_UI_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_MARKET_DIANQUAN_PAGE_UI_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_MARKET_BAGSALE_PAGE_UI_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_MARKET_WEAPONSALE_PAGE_UI_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_MARKET_UI_SHOW_GOFREECHEST);
    }

    /// <summary>
    /// The home UI is hidden and the music changed only after Init finishes, so the previous screen
    /// stays visible while the market loads. Because the method is async void, exceptions are not
    /// returned to the caller.
    /// </summary>
    private async void JinxMarketShow()
    {
        await Init();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_HIDE);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        mAudioService.StopUIBGM();
        mAudioService.PlayBGM("BGM_Shopping");
        container.SetActiveEx(true);
        container.GoSalePage();
    }

    private async void JinMarketShowGoFreeChest()
    {
        await Init();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_HIDE);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        mAudioService.StopUIBGM();
        mAudioService.PlayBGM("BGM_Shopping");
        container.SetActiveEx(true);
        container.GoSalePage(goFreeChestPage: true);
    }

    private async void JinxMarketWeaponSalePageShow()
    {
        await Init();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_HIDE);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        mAudioService.StopUIBGM();
        mAudioService.PlayBGM("BGM_Shopping");
        container.SetActiveEx(true);
        container.ShowWeaponSalePageList();
    }

    /// <summary>
    /// The notification is passed to the container, which reads it to open the bag sale page.
    /// </summary>
    private async void JinxMarketBagSalePageShow(Notification data)
    {
        await Init();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_HIDE);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        mAudioService.StopUIBGM();
        mAudioService.PlayBGM("BGM_Shopping");
        container.SetActiveEx(true);
        container.NotifShowXiongMaoSalePage(data);
    }

    private async void JinxMarketDianQuanSalePageShow()
    {
        await Init();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_HIDE);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        mAudioService.StopUIBGM();
        mAudioService.PlayBGM("BGM_Shopping");
        container.SetActiveEx(true);
        container.ShowDianQuanSalePage();
    }

    /// <summary>
    /// The loading indicator is shown before setup and hidden after RealShowMarket completes; if an
    /// awaited call throws, it stays shown. A newly created container is deactivated right away, so
    /// it appears only when a handler activates it.
    /// </summary>
    private async Task Init()
    {
        JinxCommonPopup.JuhuaShow();
        if (container == null)
        {
            container = await ViewBaseEx.AddChildEx<MarketUiJump>(base.transform, MARKET_PREFAB_PATH);
            container.SetActiveEx(false);
        }
        await container.RealShowMarket();
        JinxCommonPopup.JuhuaHide();
    }
}
