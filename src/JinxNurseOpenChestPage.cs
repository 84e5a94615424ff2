/*
 * Runs the nurse chest tab: a chest count label, a free-chest badge, a single-open button, a
 * switchable open-ten or open-all button, and a progress slider with tip text. Opening a chest
 * spends chests from nurseShopDataService in a fixed priority. It builds a list of chest type ids,
 * "NC002" for each sale chest and "NC001" otherwise, and passes it to chestPlayingUIManager. It
 * also registers CloseRewardCallBack, which refreshes the pill labels, the chest red point and the
 * slider when that UI closes. InitPage must run before the first OnShow, because the count refresh
 * calls mylablefix, which InitPage looks up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using BrireRel;

public class JinxNurseOpenChestPage : JinxNursePageBase
{
    [SerializeField] UILabel LabNurseChestCount;
    [SerializeField] UILabel LabX;
    [SerializeField] GameObject FREE;
    [SerializeField] GameObject NurseChestShuoMingWindow;
    [SerializeField] GameObject GobjOpenTenBtn;
    [SerializeField] GameObject GobjOpenAllBtn;
    [SerializeField] GameObject GobjQuickIcon;
    [SerializeField] UISlider sliBaoDi;
    [SerializeField] UILabel labBaoDi;

    /// <summary>
    /// Colors captured on each OnShow; RefreshCountLabTweenColor restores them when the count drops
    /// to zero and the color tweens are switched off.
    /// </summary>
    Color32 InitCountLabColor;
    Color32 InitLabXColor;

    /// <summary>
    /// Persists across shows, so the page reopens with whichever multi-open button the player last
    /// chose.
    /// </summary>
    bool IsOpenAll;

    private NurseShopDataService nurseShopDataService => JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService();
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    public override async System.Threading.Tasks.Task InitPage(JinxNursePageManager pageManager)
    {
        await base.InitPage(pageManager);
        // Looked up once, since InitPage can only assign it while it is still null.
        if (mylablefix == null) mylablefix = transform.Find<Mylablefix_SYMEVIO>("chest");
    }
    Mylablefix_SYMEVIO mylablefix;
    /// <summary>
    /// Unity runs Start on the first activation, and InitPage has deactivated the page, so this
    /// runs when the page is first shown.
    /// </summary>
    void Start()
    {
        NurseChestShuoMingWindow.SetActiveEx(false); 
    }

    protected override void OnShow()
    {
        base.OnShow();

        InitCountLabColor = LabNurseChestCount.color;
        InitLabXColor = LabX.color;

        CheckNeedShowFreeTips();
        RefreshNurseChestCount();
        CloseNurseChestShuoMingWindow();
        // Passes the stored mode so the button layout matches the last toggle.
        RefreshOpenChestBtn(IsOpenAll);

        CheckBaoDi();
    }

    /// <summary>
    /// Any free, normal or sale chest is enough for a single open. onClick_OpenChestBtn is invoked
    /// even when the popup is shown instead.
    /// </summary>
    void ClickOpenNurseChest()
    {
        if ((FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseChestCount()) > 0) ||
             (FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetFreeNurseChestCount()) > 0) ||
             (FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseSaleChestCount()) > 0))
        {
            RealClickOpenNurseChest();
        }
        else
        {
            PopupNeedMoreChestTips();
        }

        JinxNursePageManager.onClick_OpenChestBtn?.Invoke();
    }

    void PopupNeedMoreChestTips()
    {
        string NEEDKEY = "JinxCommonPopup_SimplePopup_NurseChestNotEnough_NeiGou";

        string NEEDTIPS = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(NEEDKEY);

        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(NEEDTIPS);
    }

    /// <summary>
    /// The free chest count is not included here: for example, 4 normal, 5 sale and 3 free chests
    /// total 9 &lt; 10, so the popup appears.
    /// </summary>
    void ClickOpen10NurseChest()
    {
        var needCount = 10;
        if ((FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseChestCount()) + FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseSaleChestCount())) >= needCount)
        {
            RealOpenMultipleChest(needCount, false);
        }
        else
        {
            PopupNeedMoreChestTips();
        }
    }

    void ClickOpenAllNurseChest()
    {
        // Free chests are excluded, and opening all uses quick mode (true) rather than the normal
        // mode that the open-ten button uses.
        var normalCount = (FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseChestCount()) + FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseSaleChestCount()));
        var allOpenCount = normalCount;

        if (allOpenCount > 0)
        {
            RealOpenMultipleChest(allOpenCount, true);
        }
        else
        {
            PopupNeedMoreChestTips();
        }
    }

    /// <summary>
    /// Sale chests are spent first. For example, with 3 sale chests and OpenCount 10, the sale
    /// count drops by 3 and the normal count by 7, giving a list of 3 "NC002" followed by 7
    /// "NC001". Callers check that normal + sale &gt;= OpenCount, so the normal deduction never
    /// exceeds what the caller counted.
    /// </summary>
    void RealOpenMultipleChest(int OpenCount, bool IsQuickModel)
    {
        List<string> OpenChestTypeList = new List<string>();

        var nurseSaleCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseSaleChestCount());

        if (nurseSaleCount >= OpenCount)
        {
            nurseShopDataService.AddNurseSaleChestCount(FaLaoHuHang.JiaFaLao(-OpenCount));
            for (int i = 0; i < OpenCount; i++)
            {
                OpenChestTypeList.Add("NC002");
            }
        }
        else
        {
            nurseShopDataService.AddNurseSaleChestCount(FaLaoHuHang.JiaFaLao(-nurseSaleCount));
            for (int i = 0; i < nurseSaleCount; i++)
            {
                OpenChestTypeList.Add("NC002");
            }
            var normalCount = OpenCount - nurseSaleCount;
            nurseShopDataService.AddNurseChestCount(FaLaoHuHang.JiaFaLao(-normalCount));
            for (int i = 0; i < normalCount; i++)
            {
                OpenChestTypeList.Add("NC001");
            }
        }

        // The chest UI is opened before the close callback is set, and the label refresh happens
        // after the counts have already been reduced.
        chestPlayingUIManager.chestPlayingUIManagerInstance.NEWJinxUITreasureChestPageShow(OpenChestTypeList, null, IsQuickModel);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(CloseRewardCallBack);

        FlurryStatisticsGame.HuShiChest_Use_Way_OpenChest(OpenCount);

        RefreshNurseChestCount();
    }

    /// <summary>
    /// Spending priority is one free chest, then one sale chest ("NC002"), then one normal chest.
    /// The free path opens the default "NC001" type.
    /// </summary>
    void RealClickOpenNurseChest()
    {
        string OpenChestType = "NC001";

        var NurseFreeChestCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetFreeNurseChestCount());

        if (NurseFreeChestCount > 0)
        {
            //使用了免费的护士宝箱
            nurseShopDataService.SetFreeNurseChestCount(FaLaoHuHang.JiaFaLao(NurseFreeChestCount - 1));

            // Reports the normal + sale total, which the free path does not change.
            FlurryStatisticsGame.HuShiEvent_OpenFreeHuShiChest(FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseChestCount()) + FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseSaleChestCount()));//免费开启护士宝箱界面

            CheckNeedShowFreeTips();
        }
        else
        {
            //先开打折的宝箱
            var saleChestCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseSaleChestCount());

            if (saleChestCount > 0)
            {
                OpenChestType = "NC002";

                // The total is read before the decrement, so it includes the chest being opened.
                FlurryStatisticsGame.HuShiEvent_OpenHuShiChest(FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseChestCount()) + saleChestCount);//消耗宝箱开启护士宝箱界面

                nurseShopDataService.AddNurseSaleChestCount(FaLaoHuHang.JiaFaLao(-1));
                RefreshNurseChestCount();
            }
            else
            {
                FlurryStatisticsGame.HuShiEvent_OpenHuShiChest(FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseChestCount()) + saleChestCount);//消耗宝箱开启护士宝箱界面

                nurseShopDataService.AddNurseChestCount(FaLaoHuHang.JiaFaLao(-1));
                RefreshNurseChestCount();
            }

            // Only the sale and normal paths reach this usage report. The free path refreshes the
            // badge instead, because it leaves the displayed count unchanged.
            FlurryStatisticsGame.HuShiChest_Use_Way_OpenChest(1);
        }

        List<string> OpenChestTypeList = new List<string>();
        OpenChestTypeList.Add(OpenChestType);
        chestPlayingUIManager.chestPlayingUIManagerInstance.NEWJinxUITreasureChestPageShow(OpenChestTypeList, null, false);

        chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(CloseRewardCallBack);

    }

    /// <summary>
    /// The label shows normal + sale chests only. Totals of 10 or more also animate with DONumber
    /// from 0 to the total over 0.5, while smaller totals just show the number.
    /// </summary>
    void RefreshNurseChestCount()
    {
        if (LabNurseChestCount != null)
        {
            var countNow = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseChestCount()) + FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseSaleChestCount());
            LabNurseChestCount.text = countNow.ToString();
            mylablefix.FixPosition(false);
            if (countNow >= 10)
            {
                LabNurseChestCount.DONumber(0, countNow, 0.5f);
            }
            RefreshCountLabTweenColor((countNow > 0));
        }
    }
    /// <summary>
    /// Public variant that always animates, whatever the total.
    /// </summary>
    public void DoPlayChestCount()
    {
        var countNow = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseChestCount()) + FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseSaleChestCount());
        LabNurseChestCount.text = countNow.ToString();
        mylablefix.FixPosition(false);
        LabNurseChestCount.DONumber(0, countNow, 0.5f);
        RefreshCountLabTweenColor((countNow > 0));
    }

    /// <summary>
    /// The badge is visible only while at least one free chest remains.
    /// </summary>
    void CheckNeedShowFreeTips()
    {
        FREE.SetActive((FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetFreeNurseChestCount()) > 0));
    }

    void ShowNurseChestShuoMingWindow()
    {
        NurseChestShuoMingWindow.SetActive(true);

        // Routes the shared back action to closing this window instead of the whole nurse page.
        AlneNorADManager.SetonClickAndBackBth(CloseNurseChestShuoMingWindow);
    }
    void CloseNurseChestShuoMingWindow()
    {
        NurseChestShuoMingWindow.SetActive(false);

        // Posts the notification that JinxNursePageManager registered for in Init.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.CLOSE_NURSE_PAGE_FANHUI);
    }

    void CloseRewardCallBack()
    {
        mJinxNursePageManager.RefreshPillCount();
        mJinxNursePageManager.RefreshChestRedPoint();
        CheckBaoDi();
    }

    /// <summary>
    /// The color tweens run only while chests are available. Turning them off leaves the last
    /// tweened color, so the captured colors are written back.
    /// </summary>
    void RefreshCountLabTweenColor(bool HaveNurseChest)
    {
        LabNurseChestCount.GetComponent<TweenColor>().enabled = HaveNurseChest;
        LabX.GetComponent<TweenColor>().enabled = HaveNurseChest;
        if (!HaveNurseChest)
        {
            LabNurseChestCount.color = InitCountLabColor;
            LabX.color = InitLabXColor;
        }
    }

    /// <summary>
    /// The parameter shadows the field. Open-ten is shown in one mode, and open-all with its quick
    /// icon in the other.
    /// </summary>
    void RefreshOpenChestBtn(bool IsOpenAll)
    {
        GobjOpenTenBtn.SetActive(!IsOpenAll);
        GobjOpenAllBtn.SetActive(IsOpenAll);
        GobjQuickIcon.SetActive(IsOpenAll);
    }

    void ClickChangeOpenChestBtn()
    {
        IsOpenAll = !IsOpenAll;
        RefreshOpenChestBtn(IsOpenAll);
    }

    /// <summary>
    /// Fills the slider with NowNum / MaxNum, capped at 1, and formats the remaining count into the
    /// "BaoDiTips" text. For example, NowNum 3 and MaxNum 10 give a slider value of 0.3 and a
    /// remaining value L of 7.
    /// </summary>
    void CheckBaoDi()
    {
        var NowNum = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetOpenHuShiNotGoldCount());
        var MaxNum = FaLaoHuHang.JieFaLaoZheng(SingleTon<JinxNurseConfigService>.ShareSingleTon.MaxOpenHuShiNotGoldCount);
        float f = (float)NowNum / (float)MaxNum;
        if (f > 1)
        {
            f = 1f;
        }

        sliBaoDi.value = f;

        var s1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BaoDiTips");
        var L = MaxNum - NowNum;
        var NURSE_CHEST = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("NURSE_CHEST");
        var GLODEN_PILL = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GLODEN_PILL");
        // The localized "BaoDiTips" string receives L as {0} and the two localized names as {1}
        // and {2}.
        labBaoDi.text = string.Format(s1, L, NURSE_CHEST, GLODEN_PILL);
    }
}
