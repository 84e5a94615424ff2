/*
 * Pause-screen variant that adds a remaining-time label and a level-progress sub-view to the base
 * and enables both at init.
 */
using DG.Tweening;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;
using static UIEventListener;

public class RebirthPauseTimeViewModel : RebirthPauseBaseViewModel {
    [SerializeField]
    private UILabel labLessTime;
    [SerializeField]
    RebirthPauseLevelJinDuHuoDongViewModel _VMCurLevelJinDu;

    protected override void OnInite() {
        base.OnInite();
        _VMCurLevelJinDu.gameObject.SetActive(true);
        labLessTime.gameObject.SetActive(true);
    }
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // The label text comes from the GameBattleManager singleton on every refresh, so it shows
        // the countdown as of that call.
        labLessTime.SetTextEx(GameBattleManager.instance.GetDaoJiShiLeftTimesLabText());
        _VMCurLevelJinDu.AutoRefreshData();
    }
}
