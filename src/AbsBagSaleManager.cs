/*
 * Base behaviour for a bag sale page, generic over the progress manager T that tracks milestone
 * rewards. InitXiongMaoSalePage stores three callbacks, hides the tips window, lets the subclass
 * set up its role model and initialises the progress manager; subclass overrides then fill the six
 * piece progress views. Purchase and claim callbacks re-read those views and, after a purchase,
 * the milestone progress, updating seven finish flags that CanOpenPandaSale combines.
 * ShowTipsWindow and HideTipsWindow swap between the tips window and the detail and model views.
 */
using System;
using BrireRel;
using UnityEngine;

public abstract class AbsBagSaleManager<T> : MonoBehaviour where T:AbsSongJinDuManager
{
    [SerializeField]
    protected XiongMaoSuiPianJinDuViewModel TouJinDu;
    [SerializeField]
    protected XiongMaoSuiPianJinDuViewModel YiJinDu;
    [SerializeField]
    protected XiongMaoSuiPianJinDuViewModel ShouJinDu;
    [SerializeField]
    protected XiongMaoSuiPianJinDuViewModel KuJinDu;
    [SerializeField]
    protected XiongMaoSuiPianJinDuViewModel XieJinDu;
    [SerializeField]
    protected XiongMaoZiTaiSuiPianJinDuViewModel ZiTaiJinDu;


    [SerializeField]
    protected PandaSaleTipsWindow tipsWindow;
    [SerializeField]
    protected GameObject gobjDetail;

    [SerializeField]
    protected RoleModelControllerBase roleModelController;
   
    protected Action mRefreshDianQuanCount;
    protected Action mOnBuySuccess;
    protected Action mSetBackBtnToCloseMarket;
    [SerializeField]
    private T jinDuManager;
    protected ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    protected RoleService mRoleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
    /// <summary>
    /// The callbacks are stored before HideTipsWindow runs because it invokes
    /// mSetBackBtnToCloseMarket. The six piece flags are not set here, so they stay false until an
    /// override fills them.
    /// </summary>
    public virtual void InitXiongMaoSalePage(Action refreshDianQuanCount, Action setBackBtnToCloseMarket, Action onBuySuccess)
    {
        mRefreshDianQuanCount = refreshDianQuanCount;
        mSetBackBtnToCloseMarket = setBackBtnToCloseMarket;
        mOnBuySuccess = onBuySuccess;
        HideTipsWindow();
        InitRoleModel();
        isFinishAllSong = jinDuManager.InitJinDuManager(OnLingQuSongBag);
    }
    protected bool isFinishTouJinDu = false;
    protected bool isFinishYiJinDu = false;
    protected bool isFinishShouJinDu = false;
    protected bool isFinishKuJinDu = false;
    protected bool isFinishXieJinDu = false;
    protected bool isFinishZiTaiJinDu = false;
    protected bool isFinishAllSong = false;

    /// <summary>
    /// True while any of the seven flags is false, and false only once every piece view, the pose
    /// view and all milestone rewards report finished. Before initialisation every flag is false,
    /// so it returns true.
    /// </summary>
    public bool CanOpenPandaSale()
    {
        return !isFinishTouJinDu || 
               !isFinishYiJinDu || 
               !isFinishShouJinDu ||
               !isFinishKuJinDu ||
               !isFinishXieJinDu ||
               !isFinishZiTaiJinDu ||
               !isFinishAllSong;
    }
    /// <summary>
    /// Runs after a bag purchase. Piece views refresh with tween before the two external callbacks,
    /// and the milestone manager recomputes isFinishAllSong last.
    /// </summary>
    protected virtual void OnBuyPandaDaiZiSuccess()
    {
        RefreshSuiPianJinDu(true);
        mRefreshDianQuanCount?.Invoke();
        mOnBuySuccess?.Invoke();
        isFinishAllSong = jinDuManager.RefreshJinDu();
    }
    protected virtual void OnLingQuSongBag()
    {
        RefreshSuiPianJinDu(true);
    }

    public void RefreshJinDuOnBuyLimitSale()
    {
        RefreshSuiPianJinDu(true);
        isFinishAllSong =  jinDuManager.RefreshJinDu();
    }
    
    /// <summary>
    /// Each view's RefreshSuiPianJinDu returns whether that piece is finished, and tween is passed
    /// straight through to the view.
    /// </summary>
    protected void RefreshSuiPianJinDu(bool tween)
    {
        isFinishTouJinDu = TouJinDu.RefreshSuiPianJinDu(tween);
        isFinishYiJinDu = YiJinDu.RefreshSuiPianJinDu(tween);
        isFinishShouJinDu = ShouJinDu.RefreshSuiPianJinDu(tween);
        isFinishKuJinDu = KuJinDu.RefreshSuiPianJinDu(tween);
        isFinishXieJinDu = XieJinDu.RefreshSuiPianJinDu(tween);
        isFinishZiTaiJinDu = ZiTaiJinDu.RefreshSuiPianJinDu(tween);
    }

    protected abstract void InitRoleModel();

    protected void ShowTipsWindow()
    {
        tipsWindow.SetActiveEx(true);
        gobjDetail.SetActiveEx(false);
        roleModelController.SetActiveEx(false);
        // Registers HideTipsWindow as the click and back handler, so the back action closes the
        // tips. HideTipsWindow then invokes mSetBackBtnToCloseMarket.
        AlneNorADManager.SetonClickAndBackBth(HideTipsWindow);
    }
    protected void HideTipsWindow()
    {
        mSetBackBtnToCloseMarket?.Invoke();
        tipsWindow.SetActiveEx(false);
        gobjDetail.SetActiveEx(true);
        roleModelController.SetActiveEx(true);
    }
    protected void OnDianQuanBuZu()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(mRefreshDianQuanCount, mSetBackBtnToCloseMarket, true);
    }
}
