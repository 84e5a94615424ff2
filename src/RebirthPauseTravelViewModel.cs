/*
 * Pause-screen variant that enables a self-score slider and a level-progress tip view at init,
 * then refreshes both, slider first, after the base refresh.
 */
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using static UIEventListener;

public class RebirthPauseTravelViewModel : RebirthPauseBaseViewModel {
    [SerializeField]
    SelfFenShuSliderViewModel CurSelfBestFenShuJinDuVM;
    [SerializeField]
    RebirthPauseLevelJinDuBestTipsViewModel _VMCurLevelJinDu;

    protected override void OnInite() {
        base.OnInite();
        CurSelfBestFenShuJinDuVM.gameObject.SetActive(true);
        _VMCurLevelJinDu.gameObject.SetActive(true);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        CurSelfBestFenShuJinDuVM.AutoRefreshData();
        _VMCurLevelJinDu.AutoRefreshData();
    }
}
