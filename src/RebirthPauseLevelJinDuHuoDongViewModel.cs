/*
 * Progress panel that also drives a nested reward view model. OnInite activates that model's
 * object, and each refresh updates it after the base data and then shows it.
 */
using UnityEngine;

[RequireComponent(typeof(RebirthPauseLevelJinDuBaseView))]
public class RebirthPauseLevelJinDuHuoDongViewModel : RebirthPauseLevelJinDuBaseViewModel<RebirthPauseLevelJinDuBaseView>
{
    [SerializeField]
    private GameLevelJinDuRewardViewModel CurGameLevelJinDuRewardVM;

    protected override void OnInite()
    {
        CurGameLevelJinDuRewardVM.gameObject.SetActive(true);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        CurGameLevelJinDuRewardVM.AutoRefreshData();
        CurGameLevelJinDuRewardVM.ShowView(true);
    }
}
