/*
 * Pause-screen variant that enables and refreshes two sub-views, a level-progress tip view and a
 * ranking view, after the base class runs its own init and refresh.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VAL排行活动
/// </summary>
public class RebirthPauseEventViewModel : RebirthPauseBaseViewModel
{
    [SerializeField]
    private RebirthPauseWindowEventPaiMingViewModel CurPaiMingViewModel;
    [SerializeField]
    private RebirthPauseLevelJinDuBestTipsViewModel _VMCurLevelJinDu;

    protected override void OnInite()
    {
        base.OnInite();
        _VMCurLevelJinDu.gameObject.SetActive(true);
        CurPaiMingViewModel.gameObject.SetActive(true);
    }
    public override void AutoRefreshData()
    {
        // The base data refreshes first, then the progress view, then the ranking view.
        base.AutoRefreshData();
        _VMCurLevelJinDu.AutoRefreshData();
        CurPaiMingViewModel.AutoRefreshData();
    }
}
