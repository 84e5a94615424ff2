/*
 * Manages four page tabs. It forwards each tab click to the callback given in IniteYeQianManager,
 * marks the tab that matches the current page as chosen, and keeps the sale and exchange red
 * points in step with HeiDongDataManager events. A guide marker on the YuLan tab is armed when the
 * GaiLvUpGuide step finishes. The next YuLan click runs the normal callback, then clears the
 * marker, moves the guide on and disarms itself. Handlers registered at init are removed when
 * HeiDongEventManager raises its destroy event.
 */
using System;
using UnityEngine;

public class HeiDongYeQianManager : MonoBehaviour
{
    [SerializeField]
    private HeiDongYeQianUIView yuLanYeQian;
    [SerializeField]
    private HeiDongYeQianUIView heiDongYeQian;
    [SerializeField]
    private HeiDongYeQianUIView duiHuanYeQian;
    [SerializeField]
    private HeiDongYeQianUIView saleYeQian;

    private Action mOnClickYuLanCB;
    /// <summary>
    /// Set only while the YuLan guide is pending and null otherwise, so a normal click runs only
    /// the page callback.
    /// </summary>
    private Action mOnClickGuideYuLanCB;
    private Action mOnClickHeiDongCB;
    private Action mOnClickSaleCB;
    private Action mOnClickDuHuanCB;

    private HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();

    public void IniteYeQianManager(Action clickYuLanCB, Action clickHeiDongCB, Action clickSaleCB, Action clickDuHuanCB)
    {
        mOnClickYuLanCB = clickYuLanCB;
        mOnClickHeiDongCB = clickHeiDongCB;
        mOnClickSaleCB = clickSaleCB;
        mOnClickDuHuanCB = clickDuHuanCB;
        yuLanYeQian.SetClickCB(OnClickYuLanCB);
        heiDongYeQian.SetClickCB(OnClickHeiDongCB);
        saleYeQian.SetClickCB(OnClickSaleCB);
        duiHuanYeQian.SetClickCB(OnClickDuHuanCB);

        // These registrations are static, hence the matching removals in OnDestroyEvent.
        HeiDongDataManager.RegisterOnGuideFinishEvent(OnGuideFinishCallback);
        HeiDongDataManager.RegisterHeiDongSaleRedPointEvent(saleYeQian.SetNeedShowRedPoint);
        HeiDongDataManager.RegisterHeiDongExchangeRedPointEvent(duiHuanYeQian.SetNeedShowRedPoint);

        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
    }

    private void OnDestroyEvent()
    {
        HeiDongDataManager.UnregisterOnGuideFinishEvent(OnGuideFinishCallback);
        HeiDongDataManager.UnregisterHeiDongSaleRedPointEvent(saleYeQian.SetNeedShowRedPoint);
        HeiDongDataManager.UnregisterHeiDongExchangeRedPointEvent(duiHuanYeQian.SetNeedShowRedPoint);
    }

    public void ChangeYeQian(HeiDongEventPageType target)
    {
        // Each tab is chosen only when it matches target; any other value leaves all four
        // unchosen.
        yuLanYeQian.SetYeQianOnChoose(target == HeiDongEventPageType.YuLan);
        heiDongYeQian.SetYeQianOnChoose(target == HeiDongEventPageType.HeiDong);
        duiHuanYeQian.SetYeQianOnChoose(target == HeiDongEventPageType.DuiHuan);
        saleYeQian.SetYeQianOnChoose(target == HeiDongEventPageType.Sale);
    }

    public void InitEnterHeiDongPage()
    {
        // Goes through the tab's own ClickDo, which also clears its guide marker.
        heiDongYeQian.ClickDo();
    }

    private void OnClickYuLanCB()
    {
        mOnClickYuLanCB?.Invoke();
        // Runs after the page callback, and only while the guide is armed.
        mOnClickGuideYuLanCB?.Invoke();
    }

    private void OnClickHeiDongCB()
    {
        mOnClickHeiDongCB?.Invoke();
    }

    private void OnClickSaleCB()
    {
        mOnClickSaleCB?.Invoke();
    }

    private void OnClickDuHuanCB()
    {
        mOnClickDuHuanCB?.Invoke();
    }

    private void OnGuideFinishCallback(HeiDongGuideStep step)
    {
        if (step == HeiDongGuideStep.GaiLvUpGuide)
        {
            yuLanYeQian.SetNeedShowGuide(true);
            mOnClickGuideYuLanCB = OnClickGuide;
        }
    }

    private void OnClickGuide()
    {
        yuLanYeQian.SetNeedShowGuide(false);
        dataManager.TrySetToNextGuide();
        // Disarmed so later YuLan clicks do not advance the guide again.
        mOnClickGuideYuLanCB = null;
    }
}
