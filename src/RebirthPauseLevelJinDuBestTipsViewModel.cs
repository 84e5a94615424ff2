/*
 * Adds the new-record marker to the base progress panel. The marker follows the save point's
 * isCanShowNewRecord flag, except in CHUNJIE and CHUNJIE_LAST modes, where it is hidden.
 */
using UnityEngine;

[RequireComponent(typeof(RebirthPauseLevelJinDuBestTipsView))]
public class RebirthPauseLevelJinDuBestTipsViewModel : RebirthPauseLevelJinDuBaseViewModel<RebirthPauseLevelJinDuBestTipsView>
{
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        bool isBest = ingamedatamanager.temporarySavePointDataManager.isCanShowNewRecord;
        GAMEPLAYMODE playMode = CurePlayMode;
        if (playMode == GAMEPLAYMODE.CHUNJIE || playMode == GAMEPLAYMODE.CHUNJIE_LAST)
        {
            isBest = false;
        }
        mUIView.SetisBestTips(isBest);
    }
}
