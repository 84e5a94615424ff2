/*
 * Drives the boss page's sub-views for the boss manager. IniteBossUIManager stores the manager's
 * callbacks and wires the victory, failure and timer views, and ShowBossBattleUI starts the
 * opening countdown. When that countdown ends, ZBDaoJiShiDoneDo hands StartBattleBoss to the
 * manager, which starts the battle timer once any guide has finished. A timer expiry opens the
 * failure window through ShowShiBaiWindows, while the manager calls ShowShengLiWindows after a
 * kill, and both pause and stop the timer first.
 */
using UnityEngine;
using BrireRel;
using UnityEngine.UI;
using System;

/// <summary>
/// BOSS界面UI总管
/// </summary>
public class JXDGBossPageUIManager : MonoBehaviour
{
    [SerializeField]
    private JXDGBossShuXingDuiBiViewModel mShuXingVM;
    [SerializeField]
    private JXDGBossShengLiViewModel _shengLiWindowsVM;
    [SerializeField]
    private JXDGBossShiBaiViewModel _shiBaiWindowsVM;
    [SerializeField]
    private JXDGBossDaoJiShiViewModel _daoJiShiVM;
    [SerializeField]
    private JXDGHurtTextManager _hurtTextManager;
    [SerializeField]
    private JXDGBossXueLevelViewModel _bossXueLeveLVM;
    [SerializeField]
    private JXDGBaoZou321DaoJiShiViewModel _ZB321DaoJiShiVM;
    private Action<Action> _ZbDaoJiShiEndDo;
    private Action _endDaoJiShiDo;

    private Action _clickNextBossDo;

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void IniteBossUIManager(Action SucessclickReturnDo, Action clickNextBossDo, Action failclickReturnDo, Action<Action> ZbDaoJiShiEndDo, Action endDaoJiShiDo)
    {
        _endDaoJiShiDo = endDaoJiShiDo;
        // Sub-views are activated so any Awake on them runs, then hidden until ShowBossBattleUI
        // shows the ones it needs.
        this.mShuXingVM.gameObject.SetActive(true);
        this._shengLiWindowsVM.gameObject.SetActive(true);
        this._shiBaiWindowsVM.gameObject.SetActive(true);
        this._daoJiShiVM.gameObject.SetActive(true);
        this._hurtTextManager.gameObject.SetActive(true);
        this._bossXueLeveLVM.gameObject.SetActive(true);
        this._ZB321DaoJiShiVM.gameObject.SetActive(true);

        this._ZB321DaoJiShiVM.HideView();
        this._shengLiWindowsVM.HideView();
        this._shiBaiWindowsVM.HideView();
        this._daoJiShiVM.HideView();
        this._hurtTextManager.HideHurtManager();
        this._bossXueLeveLVM.HideView();
        this._ZbDaoJiShiEndDo = ZbDaoJiShiEndDo;
        this._clickNextBossDo = clickNextBossDo;
        // The victory window's next-boss button goes through ClickShengliNextBoss, which also
        // refreshes mShuXingVM after the manager loads the next boss.
        IniteShengLiWindowsVM(SucessclickReturnDo, ClickShengliNextBoss);
        IniteShiBaiWindowsVM(failclickReturnDo);
        IniteDaoJiShiVM();
    }

    public void ShowBossBattleUI()
    {
        this.gameObject.SetActive(true);
        SetBattleisPause(false);
        // The battle timer is not started here; it waits until the opening countdown finishes and
        // calls ZBDaoJiShiDoneDo.
        IniteZB321View(ZBDaoJiShiDoneDo);
        this._ZB321DaoJiShiVM.ShowView();
        this._ZB321DaoJiShiVM.StartDaoJiShi();
        this.mShuXingVM.ShowView();
        this._bossXueLeveLVM.ShowView();
        this._bossXueLeveLVM.RefreshNewMonsterBloodUI();
        this._shengLiWindowsVM.HideView();
        this._shiBaiWindowsVM.HideView();
        this._hurtTextManager.ShowHurtManager();
    }

    public void HideBossPage()
    {
        this.mShuXingVM.HideView();
        this._shengLiWindowsVM.HideView();
        this._shiBaiWindowsVM.HideView();
        this._hurtTextManager.HideHurtManager();
        this.gameObject.SetActive(false);

    }
    public void SetBattleisPause(bool isPause)
    {
        this._daoJiShiVM.SetCurDaoJiShiIsPause(isPause);
    }
    public void SetBattleisStart(bool isStart) { this._daoJiShiVM.SetisStartDaoJiShi(isStart);}
    public void ShowShangHaiText(JXDGAttackType CurAttackType, int HurtCount)
    {
        this._hurtTextManager.ShowShangHaiText(CurAttackType, HurtCount);
    }
    public void RefreshXueLevelInfo()
    {
        this._bossXueLeveLVM.RefreshMonsterBlood();
    }
    /// <summary>
    /// Used for a follow-up boss, so the timer starts directly without the opening countdown.
    /// </summary>
    public void RefreshNewBossBlood()
    {
        this._bossXueLeveLVM.RefreshNewMonsterBloodUI();
        this._bossXueLeveLVM.RefreshMonsterBlood();
        StartBattleBoss();
    }
    private void IniteShengLiWindowsVM(Action clickReturnDo, Action clickNextBossDo)
    {
        this._shengLiWindowsVM.IniteBossShengLiViewModel(clickReturnDo, clickNextBossDo);

     
    }
    private void IniteShiBaiWindowsVM(Action clickReturnBthCB)
    {
        _shiBaiWindowsVM.IniteShiBaiChuangKou(clickReturnBthCB);
    }

    private void IniteDaoJiShiVM()
    {
        _daoJiShiVM.IniteBossDaoJishi(ShowShiBaiWindows);
    }
    private void StartBattleBoss()//战斗开始了
    {
        SetBattleisPause(false);
        _daoJiShiVM.StartBossBattleDaoJiShi();
        _daoJiShiVM.ShowView();
    }
    /// <summary>
    /// Tells the manager to stop taking taps, pauses and stops the timer, and flushes
    /// SunnyPlayerPrefs before the failure window appears.
    /// </summary>
    private void ShowShiBaiWindows()
    {
        AlneNorADManager.SetIsInSpecailPage(false);
        _endDaoJiShiDo?.Invoke();
        SetBattleisPause(true);
        SetBattleisStart(false);


        PreviewLabs.SunnyPlayerPrefs.Flush();
        _shiBaiWindowsVM.ShowView();
    }
    public void ShowShengLiWindows()
    {
        AlneNorADManager.SetIsInSpecailPage(false);
        SetBattleisPause(true);
        SetBattleisStart(false);

        PreviewLabs.SunnyPlayerPrefs.Flush();
        _shengLiWindowsVM.ShowView();
    }

    private void IniteZB321View( Action endZBDaoJiShiCB)
    {
        _ZB321DaoJiShiVM.SetDaoJiShiCB(endZBDaoJiShiCB);
    }
    /// <summary>
    /// The manager may hold StartBattleBoss back until its one-time guide calls it.
    /// </summary>
    private void ZBDaoJiShiDoneDo()
    {
        this._ZbDaoJiShiEndDo?.Invoke(StartBattleBoss);
    }

    /// <summary>
    /// The same ring flag is applied to both result windows, whichever of them is showing.
    /// </summary>
    public void ShowReturnGuide(bool show)
    {
        this._shengLiWindowsVM.ShowGobjGuideQuanQuan(show);
        this._shiBaiWindowsVM.ShowGobjGuideQuanQuan(show);
    }

    private void ClickShengliNextBoss()
    {
        this._clickNextBossDo?.Invoke();
        this.mShuXingVM.AutoRefreshData();
    }
}
