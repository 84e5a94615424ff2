using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BrireRel;

#if UNITY_EDITOR
#endif

/// <summary>
/// 节日demo定时礼包界面
/// </summary>
public class HolidayBossTimeLimitSaleWindow : ViewBase
{
    [SerializeField]
    HolidayBossLimitSaleItem RichSale;

    [SerializeField]
    HolidayBossLimitSaleItem PoorSale;

    [SerializeField]
    private DaoJishiTool DaoJiShiTool;
    public void SetRichSale(HolidayBossSaleConfig mRichConfig,bool canBuy,Action<AbstHolidayBossSaleItem> onClickBuyButton)
    {
        RichSale.InitItem(mRichConfig);
        RichSale.RefreshBuyButton(canBuy);
        RichSale.SetOnClickBuyButton(onClickBuyButton);
    }
    public void SetPoorSale(HolidayBossSaleConfig mPoorConfig, bool canBuy, Action<AbstHolidayBossSaleItem> onClickBuyButton)
    {
        PoorSale.InitItem(mPoorConfig);
        PoorSale.RefreshBuyButton(canBuy);
        PoorSale.SetOnClickBuyButton(onClickBuyButton);
    }

    public void SetDaoJiShi(DateTime endTime)
    {
        DaoJiShiTool.enabled = true;
        DaoJiShiTool.StartRefreshDaoJiShi(endTime, () =>
        {
            DoHide();
        });
        DaoJiShiTool.gameObject.SetActive(true);
    }
}
