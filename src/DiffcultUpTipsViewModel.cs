/*
 * Picks the level number and the new-record flag to show in the difficulty-up tip and pushes both
 * to the view. By default the number comes from the temporary save-point data manager.
 */
using BrireRel;
using UnityEngine;

public class DiffcultUpTipsViewModel : LevelNumberViewModel<DiffcultUpTipsView>
{
    #region 实现基类方法

    public override void AutoRefreshData()
    {
        int CurLevel = ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow();
        bool isCurNewRecord = ingamedatamanager.temporarySavePointDataManager.isCanShowNewRecord;
        // DARK and LIGHT take the level from the statistics service's mode index instead. The
        // spring-festival modes never show the new-record mark. TRAVEL and JINXEVENT keep the
        // defaults.
        switch (CurePlayMode)
        {
            case GAMEPLAYMODE.DARK:
                CurLevel = m_GameLevelModeStatisticsService.GetDarkModeIndex();
                break;
            case GAMEPLAYMODE.LIGHT:
                CurLevel = m_GameLevelModeStatisticsService.GetGoldCityModeIndex();
                break;
            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                isCurNewRecord = false;
                break;
            case GAMEPLAYMODE.TRAVEL:
                break;
            case GAMEPLAYMODE.JINXEVENT:
                break;
        }
        mUIView.SetUILabel(CurLevel);
        mUIView.ShowNewMaxLevel(isCurNewRecord);
    }
    #endregion
}
