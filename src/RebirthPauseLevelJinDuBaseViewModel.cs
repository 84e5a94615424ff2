/*
 * Shared base for the rebirth-pause progress panels. AutoRefreshData pushes the player's level
 * progress to the slider and picks the level number to display; subclasses add their own widgets
 * after calling base.
 */
using BrireRel;

public class RebirthPauseLevelJinDuBaseViewModel<T> : ViewModeBase<T> where T : RebirthPauseLevelJinDuBaseView
{
    protected Player curPlay
    {
        get { return Player.sharedPlayer(); }
    }

    protected GAMEPLAYMODE CurePlayMode
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode(); }
    }

    protected GameLevelModeStatisticsService m_GameLevelModeStatisticsService
    {
        get { return GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService(); }
    }

    protected InGameDataManager ingamedatamanager
    {
        get { return Player.sharedPlayer().ingamedatamanager; }
    }

    protected override void OnInite()
    {
    }

    protected override void OnRest()
    {
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // The view multiplies this value by 100 for its percentage label.
        mUIView.SetSlider(curPlay.GetCurLevelJinDuBaiFenbi());
        int levelNumber = ingamedatamanager.temporarySavePointDataManager.GetDifficultLevelForMonsterAndLevelShow();
        // Gold-city and dark modes show their own mode index instead of the save-point difficulty
        // level; every other mode keeps the latter.
        GAMEPLAYMODE playMode = CurePlayMode;
        if (playMode == GAMEPLAYMODE.GOLDCITY)
        {
            levelNumber = m_GameLevelModeStatisticsService.GetGoldCityModeIndex();
        }
        else if (playMode == GAMEPLAYMODE.DARK)
        {
            levelNumber = m_GameLevelModeStatisticsService.GetDarkModeIndex();
        }
        mUIView.SetCurLevelNumber(levelNumber);
    }
}
