using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BrireRel;

#if UNITY_EDITOR
#endif

public class HolidayBossYeQianUIView : ViewBase
{
    [SerializeField]
    private HolidayBossYeQianButton bossYeQian;

    [SerializeField]
    private HolidayBossYeQianButton saleYeQian;

    [SerializeField]
    private HolidayBossYeQianButton modelYeQian;

    [SerializeField]
    private HolidayBossYeQianButton rewardYeQian;
    public void ShowSaleYeQianRedPoint(bool show)
    {
        saleYeQian.RefreshRedPoint(show);
    }

    public void ShowModelYeQianRedPoint(bool show)
    {
        modelYeQian.RefreshRedPoint(show);
    }

    public void ShowRewardYeQianRedPoint(bool show)
    {
        rewardYeQian.RefreshRedPoint(show);
    }

    public void ShowBossYeQianRedPoint(bool show)
    {
        bossYeQian.RefreshRedPoint(show);
    }

    public void RefreshSaleYeQianView(bool isLock,bool isChoose)
    {
        saleYeQian.RefreshButtonView(isLock, isChoose);
    }

    public void RefreshModelYeQianView(bool isLock, bool isChoose)
    {
        modelYeQian.RefreshButtonView(isLock, isChoose);
    }

    public void RefreshRewardYeQianView(bool isLock, bool isChoose)
    {
        rewardYeQian.RefreshButtonView(isLock, isChoose);
    }

    public void RefreshBossYeQianView(bool isLock, bool isChoose)
    {
        bossYeQian.RefreshButtonView(isLock, isChoose);
    }

}
