/*
 * Feeds a LevelNumberView with the level number and the new-record flag. AutoRefreshData starts
 * from the temporary save point data. The current game mode then either overrides the number or
 * hides the record marker, and both values are pushed to the view. OnInite hides the view and sets
 * its mode icon once.
 */
using BrireRel;

public class LevelNumberViewModel<T> : ViewModeBase<T> where T : LevelNumberView
{
    
    
    protected override void OnRest()
    {
        
    }


    protected GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService(); }
    }

    protected InGameDataManager ingamedatamanager
    {
        get { return Player.sharedPlayer().ingamedatamanager; }
    }

    protected GAMEPLAYMODE CurePlayMode
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode(); }
    }

    public override void AutoRefreshData()
    {
        var curLevelNumber = ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow();
        bool isShowNewRecord = ingamedatamanager.temporarySavePointDataManager.isCanShowNewRecord;
        // DARK and LIGHT show their own mode index in place of the save point level. Both CHUNJIE
        // modes keep the level but never show the new-record marker.
        switch (CurePlayMode)
        {
            case GAMEPLAYMODE.DARK:
                curLevelNumber = m_GameLevelModeStatisticsService.GetDarkModeIndex();
                break;
            case GAMEPLAYMODE.LIGHT:
                curLevelNumber = m_GameLevelModeStatisticsService.GetGoldCityModeIndex();
                break;
            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                isShowNewRecord = false;
                break;
        }

        mUIView.SetUILabel(curLevelNumber);
        mUIView.ShowNewMaxLevel(isShowNewRecord);
    }

    protected override void OnInite()
    {
        HideView();
        // The icon is chosen at init only, so a later mode change does not update it until OnInite
        // runs again.
        mUIView.SetLevelTypeIcon();
    }
}
