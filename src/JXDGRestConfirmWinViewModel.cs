/*
 * Drives the confirm window for resetting attributes. AutoRefreshData fills in the reset cost and
 * the coins a reset returns. Showing the window routes the back button to the return action. A
 * reset comes either from the diamond button or from the ad button view model, and both paths end
 * by resetting levels, running the caller's reset callback and hiding the window. SetCallBack
 * hands the reset routine to the ad button, so it has to run before that button can reset
 * anything.
 */
using UnityEngine;
using BrireRel;
using System;

[RequireComponent(typeof(JXDGRestConfirmWinView))]
public class JXDGRestConfirmWinViewModel : ViewModeBase<JXDGRestConfirmWinView>
{
    private JXDGDataLoginManager curJXDGDataLoginManager => JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
    private static HuoBiDataService _huoBiDataService=>JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();

    [SerializeField]
    private JXDGRestWinDaoJiShiBthViewModel _RestShuXingWatchADBthVM;

    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true, false);

    private Action _clickRestDo;
    private Action _clickFanHuiDo;
    private Action<JXDGGuideManager.GuideStepType> _clickFanHuiGuideDo;

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        mUIView.SetRestCost(FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetJXDGBaseData().ChongZhiShuXingCost));
        mUIView.SetReturnSJbi(curJXDGDataLoginManager.RestShuXingReturnSJCoin());
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);
        _RestShuXingWatchADBthVM.gameObject.SetActive(true);
        _RestShuXingWatchADBthVM.AutoRefreshData();
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        SetCloseBtnToFanHui();
    }
    protected override void OnReadyShowView()
    {
        base.OnReadyShowView();
        _RestShuXingWatchADBthVM.ShowView(true);
    }

    private void SetCloseBtnToFanHui()
    {
        // This is set after the view shows and again through the diamond shop's second callback,
        // so the back button leads here after the shop closes.
        QiXunADManager.SetonClickAndBackBth(ClickFanHuiBth);
    }

    public void SetCallBack(Action clickRestDo, Action clickFanHuiDo)
    {
        _clickRestDo = clickRestDo;
        _clickFanHuiDo = clickFanHuiDo;
        _RestShuXingWatchADBthVM.IniteRestADBth(RealRestShuXingDo);
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        showGuide.Value = show;
    }

    public void SetClickFanHuiGuideDo(Action<JXDGGuideManager.GuideStepType> callback)
    {
        _clickFanHuiGuideDo = callback;
    }
    private void ClickFanHuiBth()
    {
        HideView();
        _clickFanHuiGuideDo?.Invoke(JXDGGuideManager.GuideStepType.TiaoZhanBossGuide);
        _clickFanHuiDo?.Invoke();
    }
    private void ClickRestBth()
    {
        int need = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetJXDGBaseData().ChongZhiShuXingCost);
        // Affordability is judged in decoded diamonds: with a cost of 50, holding 60 passes, while
        // holding 40 opens the diamond shop instead.
        if (_huoBiDataService.GetDiamondCount() >= need)
        {
            // A reset that would return nothing is refused before any diamonds are taken, and only
            // a localized popup is shown.
            if (curJXDGDataLoginManager.RestShuXingReturnSJCoin() <= 0)
            {
                //没有可返还的，这边给个提示
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JXDG_RestFail"));
                return;
            }
            else
            {
                // The cost is encoded again as a negative amount and passed with this class's and
                // method's names.
                _huoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-need), nameof(JXDGRestConfirmWinViewModel), nameof(ClickRestBth));
                RealRestShuXingDo();
            }
        }
        else
        {
            //钻石不足
            JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow
                (() =>
                {
                    // After closing the shop window, the whole check runs again, so a purchase
                    // that still falls short opens the shop once more.
                    JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
                    ClickRestBth();
                },
                SetCloseBtnToFanHui);
        }
    }

    /// <summary>
    /// Both reset paths end here: the diamond path after charging, and the ad button through
    /// IniteRestADBth. Nothing is charged in this method itself.
    /// </summary>
    private void RealRestShuXingDo()
    {
        //重置数据
        curJXDGDataLoginManager.RestShuXingLevel();
        _clickRestDo?.Invoke();
        HideView();
    }
}
