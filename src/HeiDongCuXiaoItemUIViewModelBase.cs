/*
 * Shared base for HeiDong promotion items. It fetches the HeiDong data manager and the user-info
 * service from the service factory on each access. SetData shows HuoBiCount after the base
 * SetData. It stores a close-page action that BackBtnCallback invokes when set. Subclasses supply
 * ClickBuyButton and may extend BuySuceessCllback.
 */
using BrireRel;
using System;
using UnityEngine;

public abstract class HeiDongCuXiaoItemUIViewModelBase<TData, TView> : HuoDongSaleWithRMBUIViewModel<TData, TView>
    where TData : HeiDongCuXiaoConfigBase
    where TView : HeiDongCuXiaoItemUIViewBase
{
    Action mBackBtnToClosePage;

    protected HeiDongDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); }
    }

    protected JinxUserInfoService userInfoService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService(); }
    }

    public override void SetData(TData data)
    {
        base.SetData(data);
        mUIView.SetLabHuoBiCount(data.HuoBiCount);
    }

    public void SetBackBtnToClosePage(Action backBtnToClosePage)
    {
        mBackBtnToClosePage = backBtnToClosePage;
    }

    protected abstract void ClickBuyButton();
    protected virtual void BuySuceessCllback()
    {
    }

    protected void BuyFailCallBack(string msg) {
    }
   

    void BackBtnCallback()
    {
        // Does nothing if SetBackBtnToClosePage was never called or was given null.
        mBackBtnToClosePage?.Invoke();
    }
}
