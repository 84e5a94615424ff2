/*
 * Owns the nurse screen: four tabs (JinxNurseYeQian), five JinxNursePageBase pages, pill and
 * currency labels, red points and the back button. Init awaits each page's InitPage in turn before
 * showing the chest page, so every page holds this manager before any OnShow runs. Switching tabs
 * calls SetOnChooseYeQian and ShowPageByGobj, which highlight one tab and show one page while
 * hiding the rest. The static Action fields let outside code react to tab and open-button clicks.
 * CloseNursePage destroys the whole screen and restores the home UI and music.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using DG.Tweening;
using Newtonsoft.Json;
using BrireRel;

public class JinxNursePageManager : MonoBehaviour
{
    [SerializeField] JinxNurseYeQian ModelPageYeQian;
    [SerializeField] JinxNurseYeQian ChestYeQian;
    [SerializeField] JinxNurseYeQian DuiHuanYeQian;
    [SerializeField] JinxNurseYeQian SaleYeQian;

    [SerializeField] public JinxNurseOpenChestPage MJinxNurseOpenChestPage;
    [SerializeField] JinxNurseDuihuanPage MJinxNurseDuihuanPage;
    [SerializeField] JinxNurseSalePage mJinxNurseSalePage;
    [SerializeField] JinxNurseModelPageManager mJinxNurseModelPageManager;
    [SerializeField] JinxNurseYiChuDuiHuan YiChuDuiHuanPage;

    [SerializeField] UILabel LabLanYaoCount;
    [SerializeField] UILabel LabHongYaoCount;
    [SerializeField] UILabel LabJinYaoCount;
    [SerializeField] UILabel LabLanHongYaoCount;
    [SerializeField] UILabel labDianQuanCount;

    public GameObject quanquan_OpenChestPageButton;
    public GameObject quanquan_OpenOneChest;

    public MyButton button_OpenChestPage;
    public MyButton button_OpenOneChest;

    public static Action onClick_RolePage;
    public static Action onClick_DuiHuanPage;
    public static Action onClick_ChestPage;
    public static Action onClick_SalePage;
    public static Action onClick_OpenChestBtn;

    private NurseShopDataService nurseShopDataService => JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService();
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    public async Task Init()
    {
        // Registers for the notification posted when the chest info window closes.
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.CLOSE_NURSE_PAGE_FANHUI);

        await MJinxNurseOpenChestPage.InitPage(this);
        await MJinxNurseDuihuanPage.InitPage(this);
        await mJinxNurseSalePage.InitPage(this);
        await mJinxNurseModelPageManager.InitPage(this);
        await YiChuDuiHuanPage.InitPage(this);

        ModelPageYeQian.InitYeQian();
        ChestYeQian.InitYeQian();
        DuiHuanYeQian.InitYeQian();
        SaleYeQian.InitYeQian();

        RefreshPillCount();

        // Pairs with the unregistration in OnDestroy so the label callback does not outlive this
        // object.
        QiaoYeBiManager.RegisterUI2DianJuanCount(SetLabDianQuanCount, true);

        // Runs after every page is initialised, since showing the chest page triggers its OnShow.
        ShowOpenChestPage();
        RefreshSaleRedPoint();
        RefreshChestRedPoint();
        RefreshDuiHuanRedPoint();
        // Called last, so that at the end of Init the back action closes the whole nurse screen.
        CloseNursePage_FanhuiButton();


        // When the ElmeTiaXiaoBaiModule.EventMarket check returns false, a JinxNursePage_ElmeTia
        // component is added and initialised with this manager. The two quanquan objects start
        // hidden either way.
        var WanCheng = GuideStepInvoker.ElmeTiaisWan(ElmeTiaXiaoBaiModule.EventMarket);

        quanquan_OpenChestPageButton.SetActive(false);
        quanquan_OpenOneChest.SetActive(false);

        if (!WanCheng)
        {
            this.gameObject.AddComponent<JinxNursePage_ElmeTia>().Init(this);
        }
    }

    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterUI2DianJuanCount(SetLabDianQuanCount);
    }

    public void CloseNursePage_FanhuiButton()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseNursePage);
    }


    public void ShowRoleShowPage()
    {
        SetOnChooseYeQian(ModelPageYeQian);
        ShowPageByGobj(mJinxNurseModelPageManager);
        onClick_RolePage?.Invoke();
    }

    public void ShowDuiHuanPage()
    {
        SetOnChooseYeQian(DuiHuanYeQian);

        // Once the event is complete, the exchange tab shows YiChuDuiHuanPage instead of the
        // normal exchange page.
        if (nurseShopDataService.GetIsCompleteHuShiEvent())
        {
            ShowPageByGobj(YiChuDuiHuanPage);
        }
        else
        {
            ShowPageByGobj(MJinxNurseDuihuanPage);
        }

        onClick_DuiHuanPage?.Invoke();
    }


    /// <summary>
    /// Called after an exchange. It only switches pages and refreshes the sale and chest red points
    /// when the exchange has completed the event.
    /// </summary>
    public void OnDuiHuanCompleteDo()
    {
        if (nurseShopDataService.GetIsCompleteHuShiEvent())
        {
            ShowPageByGobj(YiChuDuiHuanPage);
            RefreshSaleRedPoint();
            RefreshChestRedPoint();
        }
    }

    public void ShowOpenChestPage()
    {
        SetOnChooseYeQian(ChestYeQian);
        ShowPageByGobj(MJinxNurseOpenChestPage);

        onClick_ChestPage?.Invoke();
    }


    public void ShowSalePage()
    {
        // After the event completes, the sale tab shows a popup and does not switch tab or page,
        // although onClick_SalePage is still invoked.
        if (nurseShopDataService.GetIsCompleteHuShiEvent())
        {
            string s = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HuShiShop_Complete_Tips");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(s);
        }
        else
        {
            SetOnChooseYeQian(SaleYeQian);
            ShowPageByGobj(mJinxNurseSalePage);

            if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetCanShowNurseSaleNew())
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetCanShowNurseSaleNew();
            }
            RefreshSaleRedPoint();
        }

        onClick_SalePage?.Invoke();
    }

    /// <summary>
    /// Compares each of the five pages with the requested one, so exactly one ends up shown when it
    /// is among them. ShowPage skips pages whose state does not change.
    /// </summary>
    void ShowPageByGobj(JinxNursePageBase NeedShowPage)
    {
        MJinxNurseOpenChestPage.ShowPage(NeedShowPage.Equals(MJinxNurseOpenChestPage));
        MJinxNurseDuihuanPage.ShowPage(NeedShowPage.Equals(MJinxNurseDuihuanPage));
        mJinxNurseSalePage.ShowPage(NeedShowPage.Equals(mJinxNurseSalePage));
        mJinxNurseModelPageManager.ShowPage(NeedShowPage.Equals(mJinxNurseModelPageManager));
        YiChuDuiHuanPage.ShowPage(NeedShowPage.Equals(YiChuDuiHuanPage));
    }

    void SetOnChooseYeQian(JinxNurseYeQian onChoose)
    {
        ModelPageYeQian.SetYeQianOnChoose(onChoose.Equals(ModelPageYeQian));
        ChestYeQian.SetYeQianOnChoose(onChoose.Equals(ChestYeQian));
        DuiHuanYeQian.SetYeQianOnChoose(onChoose.Equals(DuiHuanYeQian));
        SaleYeQian.SetYeQianOnChoose(onChoose.Equals(SaleYeQian));
    }

    /// <summary>
    /// Unity's Destroy takes effect later in the frame, so the notifications and audio calls after
    /// it still run.
    /// </summary>
    void CloseNursePage()
    {
        Destroy(this.gameObject);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_SHOW);
        mAudioService.StopAudio("BGM_NURSE");
        mAudioService.PlayUIBGM();
    }

    /// <summary>
    /// The four pill labels take the strings returned by FaLaoHuHang.JieFaLaoZi for each stored
    /// count.
    /// </summary>
    public void RefreshPillCount()
    {
        LabLanYaoCount.text = FaLaoHuHang.JieFaLaoZi(nurseShopDataService.GetNurseLanYaoCount());
        LabHongYaoCount.text = FaLaoHuHang.JieFaLaoZi(nurseShopDataService.GetNurseHongYaoCount());
        LabJinYaoCount.text = FaLaoHuHang.JieFaLaoZi(nurseShopDataService.GetNurseJinYaoCount());
        LabLanHongYaoCount.text = FaLaoHuHang.JieFaLaoZi(nurseShopDataService.GetNurseLanHongCount());
    }

    public void RefreshSaleRedPoint()
    {
        SaleYeQian.ShowRedPoint(nurseShopDataService.NeedShowSaleNewTips());
    }

    public void RefreshChestRedPoint()
    {
        ChestYeQian.ShowRedPoint(nurseShopDataService.NeedShowChestNewTips());
    }

    public void RefreshDuiHuanRedPoint()
    {
        DuiHuanYeQian.ShowRedPoint(nurseShopDataService.NeedShowNurseDuiHuanNewTips());
    }

    void SetLabDianQuanCount(int own)
    {
        labDianQuanCount.SetTextEx(own);
    }


    public void ClickDianQuan()
    {
        // Hands CloseNursePage_FanhuiButton to the window so the back action can be pointed back
        // at this screen.
        JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow((null), CloseNursePage_FanhuiButton, false);
    }
}
