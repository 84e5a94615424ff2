/*
 * UI side of the tap-attack phase. IniteBaoZouUIManager activates the child views and stores
 * callbacks. ShowBaoZouUIManager starts the 3-2-1 countdown, arms the battle countdown and resets
 * the accumulated coin. When the 3-2-1 ends, ZbDaoJiShiEndDo notifies the battle manager and
 * starts the battle countdown. When that ends, ShowJieSuanView notifies the battle manager and
 * opens the settlement view. Each tap goes through AttackUIShow, which replays the coin model,
 * starts a drop animation that refreshes the coin label, and adds to the accumulated coin.
 */
using System;
using BrireRel;
using UnityEngine;

public class JXDGKuangBaoUIManager : MonoBehaviour
{
    [SerializeField] private JXDGBaoZouMianBanViewModel _BaoZouMianBanVM;
    [SerializeField] private JXDGDiaoLuoCoinUIManager _DiaoLuoCoinUIManager;
    [SerializeField] private GameObject _OmeGaHuoBiModel;
    [SerializeField] private JXDGBaoZouDianJiSliderViewModel _dianJiSliderVM;
    [SerializeField] private JXDGBaoZouDaoJiShiViewModel _daoJiShiVM;
    [SerializeField] private JXDGBaoZou321DaoJiShiViewModel _zhunBei321VM;
    [SerializeField] private JXDGBaoZouJieSuanViewModel _curJieSuanViewModel;

    private Action _endZBDaoJiShiCB;
    private Action _daoJiShiEndDo;
    protected JXDGDataLoginManager curJXDGDataLoginManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager(); } }
    #region 外部调用


    /// <summary>
    /// 初始化暴走工具类
    /// </summary>
    public void IniteBaoZouUIManager(Action endZBDaoJiShiCB, Action daoJiShiEndDo, Action closeWindowCB)
    {
        _daoJiShiEndDo = daoJiShiEndDo;
        _BaoZouMianBanVM.gameObject.SetActive(true);
        _DiaoLuoCoinUIManager.gameObject.SetActive(true);
        _OmeGaHuoBiModel.gameObject.SetActive(true);
        _dianJiSliderVM.gameObject.SetActive(true);
        _zhunBei321VM.gameObject.SetActive(true);
        // Activated and then hidden, so the 3-2-1 view is ready but stays unseen until
        // ShowBaoZouUIManager.
        _zhunBei321VM.HideView();
        _daoJiShiVM.gameObject.SetActive(true);
        _curJieSuanViewModel.gameObject.SetActive(true);
         _endZBDaoJiShiCB = endZBDaoJiShiCB;
        IniteZB321View(ZbDaoJiShiEndDo);
        IniteJieSuanViewModel(closeWindowCB);
    }

    public void ShowBaoZouUIManager()
    {
        this.gameObject.SetActive(true);
        _BaoZouMianBanVM.ShowView();
        _dianJiSliderVM.ShowView();
        _zhunBei321VM.ShowView();
        _zhunBei321VM.StartDaoJiShi();
        // The battle countdown is re-armed on every show, so each run reads the current maximum
        // time and callback.
        IniteDaoJiShi(ShowJieSuanView);
        _curJieSuanViewModel.HideView();
        // Resets the accumulated coin through FaLaoHuHang.JiaFaLao(0) before any tap is counted.
        curJXDGDataLoginManager.SetBaoZouLeiJiCoin(FaLaoHuHang.JiaFaLao(0));
    }

    public void HideBaoZouUIManager()
    {
        _BaoZouMianBanVM.HideView();
        _dianJiSliderVM.HideView();
        _zhunBei321VM.HideView();
        _curJieSuanViewModel.HideView();
        this.gameObject.SetActive(false);
    }
    public void AttackUIShow()
    {
        // Turning the object off and then on restarts whatever runs when it is enabled, once per
        // tap.
        _OmeGaHuoBiModel.SetActive(false);
        _OmeGaHuoBiModel.SetActive(true);
        ShowAttackOnceDiaoLuoCoin();
        curJXDGDataLoginManager.AddBaoZouLeiJiCoin();
    }
    #endregion

    #region 回调

    private void ZbDaoJiShiEndDo()
    {
        // The battle manager turns tap counting on before the battle countdown starts.
        _endZBDaoJiShiCB?.Invoke();
        StartDaoJishi();
    }

    #endregion

    #region 自动更新

    public void RefreshTapAM(int APM)
    {
        _dianJiSliderVM.RefreshTapCount(APM);
    }

  

    /// <summary>
    /// 刷新当前获得金币数显示
    /// </summary>
    private void RefreshCurGetCoin()
    {
        _BaoZouMianBanVM.RefreshCurGetCoin();
    }


    #endregion



    #region 初始化



    /// <summary>
    /// 初始化321倒计时界面
    /// </summary>
    private void IniteZB321View(Action endZBDaoJiShiCB)
    {
        _zhunBei321VM.SetDaoJiShiCB(endZBDaoJiShiCB);
    }

    /// <summary>
    /// 初始化暴走结算界面
    /// </summary>
    /// <param name="closeWindowCB"></param>
    private void IniteJieSuanViewModel(Action closeWindowCB)
    {
        _curJieSuanViewModel.IniteCloseWindowsCB(closeWindowCB);
    }

    private void ShowJieSuanView()
    {
        // The battle manager stops counting taps before the settlement view opens.
        _daoJiShiEndDo?.Invoke();
        _curJieSuanViewModel.ShowView();
    }

    /// <summary>
    /// 初始化倒计时
    /// </summary>
    private void IniteDaoJiShi(Action battleDaoJiShiEndDo)
    {
        // The maximum time is read from base data through FaLaoHuHang.JieFaLaoChang each time the
        // countdown is armed.
        long MaxTime = FaLaoHuHang.JieFaLaoChang(curJXDGDataLoginManager.GetJXDGBaseData().KuangBaoMaxTimes);
        _daoJiShiVM.IniteDaoJiShi(MaxTime, battleDaoJiShiEndDo);
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    private void StartDaoJishi()
    {
        _daoJiShiVM.StartDaoJiShi();
    }

    /// <summary>
    /// 显示打击一次掉落宝藏金币动画
    /// </summary>
    private void ShowAttackOnceDiaoLuoCoin()
    {
        // RefreshCurGetCoin is passed as the drop animation's callback to update the coin label.
        _DiaoLuoCoinUIManager.ShowAttackOnceDiaoLuoCoin(RefreshCurGetCoin);
    }

    #endregion
}
