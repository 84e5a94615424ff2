/*
 * Binds a limited sale item. The bought flag drives the view's buy or sold-out state, and the
 * label shows the localized ZheKouKey text. The bought state comes from the manager's GetSaleIsBuy
 * for the sale ID. When the base reports a shortfall through OnDianQuanBuZu, the callback set
 * through SetOnPopupDianQuanSaleWindowCallback runs after the base handling.
 */
using System;
using BrireRel;
using UnityEngine;

public class HuoWen_LimitSaleItemUIModel : HuoWen_SaleItemUIModelBase<HuoWen_LimitSaleItemUI>
{
    private Action mOnPopupDianQuanSaleWindowCallback;

    protected override void OnInite()
    {
        mIsBuy.AddEvent(mUIView.SetCanBuyStatus, -1, true);
    }

    public override void SetSaleData(HuoWen_SaleData saleData, Action<HuoWen_SaleData> onBuySuccessCallback,
        Action setBackBtnToClosePage)
    {
        base.SetSaleData(saleData, onBuySuccessCallback, setBackBtnToClosePage);

        mUIView.SetLabSongCount(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(mCurSaleData.ZheKouKey));

        mIsBuy.Value = mHuoWenManager.GetSaleIsBuy(saleData.SaleID);
    }

    public void SetOnPopupDianQuanSaleWindowCallback(Action onPopupDianQuanSaleWindowCallback)
    {
        mOnPopupDianQuanSaleWindowCallback = onPopupDianQuanSaleWindowCallback;
    }

    protected override void OnDianQuanBuZu(string msg)
    {
        base.OnDianQuanBuZu(msg);
        // In HuoWen_LimitSaleWindowUIModel this callback is the window view's DoHide.
        mOnPopupDianQuanSaleWindowCallback?.Invoke();
    }
}
