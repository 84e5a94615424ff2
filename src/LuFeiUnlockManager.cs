/*
 * Panel showing how a locked item can be obtained. Each Show method except ShowQuickBuyGet first
 * hides every get-way widget, then fills and shows its own and activates the panel's game object.
 * Login-day and ad progress clamp the current value to the maximum before showing it.
 * ShowQuickBuyGet hides nothing and leaves the panel's active state as it is, so it adds a buy
 * option on top of whatever way is already showing.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class LuFeiUnlockManager : ViewBase
{
    [SerializeField] private UISprLabView HolidayGet;
    [SerializeField] private UISprLabView BeforeHolidayGet;
    [SerializeField] private GameObject   UnKnowGet;
    [SerializeField] private UIJinDuTiaoView LoginDayGet;
    [SerializeField] private GameObject LoginDayGetButton;
    [SerializeField] private UILabelView DarkWay;
    [SerializeField] private UIJinDuTiaoViewModel WatchAdGet;
    [SerializeField] private UISprLabView BuyGet;
    [SerializeField] private GameObject   gobjWantQuickGetButton;
    [SerializeField] private UISprLabView QuickBuyGet;
    [SerializeField] private ZBHuiZhangGetWayButtonUIViewModel LeiLiGetWayButton;

    public void ShowUnLockUI(bool show)
    {
        this.gameObject.SetActive(show);
    }

    /// <summary>
    /// Hides every get-way widget except LoginDayGetButton and gobjWantQuickGetButton, which are
    /// set only through their own methods.
    /// </summary>
    private void HideAllGetWay()
    {
        HolidayGet.DoHide();
        BeforeHolidayGet.DoHide();
        UnKnowGet.SetActiveEx(false);
        LoginDayGet.DoHide();
        DarkWay.DoHide();
        WatchAdGet.HideView();
        BuyGet.DoHide();
        QuickBuyGet.DoHide();
        LeiLiGetWayButton.HideView();
    }

    public void ShowDarkWay(string text)
    {
        HideAllGetWay();
        DarkWay.SetText(text);
        DarkWay.DoShow();
        ShowUnLockUI(true);
    }

    public void ShowHuiZhangGetWay(int leiLiNumber)
    {
        HideAllGetWay();
        var config = JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager().GetLeiLiConfig(leiLiNumber);
        LeiLiGetWayButton.RefreshHuiZhangUi(config);
        LeiLiGetWayButton.ShowView(true);
        ShowUnLockUI(true);
    }

    public void ShowHolidayGet(string spriteName, AtlasTypes atlasTypes,string HolidayName)
    {
        HideAllGetWay();
        HolidayGet.SetSprite(spriteName,atlasTypes);
        HolidayGet.SetUILabel(HolidayName);
        HolidayGet.DoShow();
        ShowUnLockUI(true);
    }
    /// <summary>
    /// Uses the same widget as ShowBeforeHolidayGet, but with a caller-given label.
    /// </summary>
    public void ShowOtherGet(string spriteName, AtlasTypes atlasTypes,string HolidayName)
    {
        HideAllGetWay();
        BeforeHolidayGet.SetSprite(spriteName,atlasTypes);
        BeforeHolidayGet.SetUILabel(HolidayName);
        BeforeHolidayGet.DoShow();
        ShowUnLockUI(true);
    }

    public void ShowBuyGet(string spriteName, AtlasTypes atlasTypes, string cost)
    {
        HideAllGetWay();
        BuyGet.SetSprite(spriteName,atlasTypes);
        BuyGet.SetUILabel(cost);
        BuyGet.DoShow();
        ShowUnLockUI(true);
    }
    /// <summary>
    /// Same widget as ShowOtherGet, with the label taken from the language key "GuoWangHuodong".
    /// </summary>
    public void ShowBeforeHolidayGet(string spriteName, AtlasTypes atlasTypes)
    {
        HideAllGetWay();
        BeforeHolidayGet.SetSprite(spriteName,atlasTypes);
        BeforeHolidayGet.SetUILabel(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GuoWangHuodong"));
        BeforeHolidayGet.DoShow();
        ShowUnLockUI(true);
    }

    public void ShowUnKnowGet()
    {
        HideAllGetWay();
        UnKnowGet.SetActiveEx(true);
        ShowUnLockUI(true);
    }
    
    /// <summary>
    /// Clamps cur to max, e.g. 9 of 7 shows "7 / 7" with a full bar; the claim button shows only
    /// once cur reaches max.
    /// </summary>
    public void ShowLoginDayGet(int cur, int max)
    {
        HideAllGetWay();

        if (cur > max)
            cur = max;
        LoginDayGet.SetSlider(cur / (float)max);
        LoginDayGet.SetSliderLab(string.Format("{0} / {1}", cur ,max));
        LoginDayGet.DoShow();
        LoginDayGetButton.SetActiveEx(cur >= max);
        ShowUnLockUI(true);
    }

    public void ShowWatchAdGet(int cur, int max)
    {
        HideAllGetWay();
        if (cur > max)
            cur = max;
        WatchAdGet.SetCurValue(cur,max);
        WatchAdGet.ShowView(true);
        
        ShowUnLockUI(true);
    }

    /// <summary>
    /// Animates the ad progress to cur over time seconds and runs callBack when the tween
    /// completes.
    /// </summary>
    public void TweenWatchAdValue(int cur, int max ,float time, TweenCallback callBack = null)
    {
        WatchAdGet.TweenValue(cur, max, time).OnComplete(callBack);
    }

    public void ShowGobjWantQuickGetButton(bool show)
    {
        gobjWantQuickGetButton.SetActiveEx(show);
    }
    
    public void ShowQuickBuyGet(string spriteName, AtlasTypes atlasTypes, string cost)
    {
        QuickBuyGet.SetSprite(spriteName,atlasTypes);
        QuickBuyGet.SetUILabel(cost);
        QuickBuyGet.DoShow();
    }
    
}
