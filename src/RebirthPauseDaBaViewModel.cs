/*
 * Pause-screen variant that turns on a level-progress sub-view at init and refreshes it after the
 * base data on each AutoRefreshData.
 */
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using static UIEventListener;

public class RebirthPauseDaBaViewModel : RebirthPauseBaseViewModel {
    [SerializeField]
    RebirthPauseLevelJinDuHuoDongViewModel _VMCurLevelJinDu;
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        _VMCurLevelJinDu.AutoRefreshData();
    }
    protected override void OnInite() {
        base.OnInite();
        _VMCurLevelJinDu.gameObject.SetActive(true);
    }
}
