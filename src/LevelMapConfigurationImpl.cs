/*
 * Supplies two level-start settings from services reached through the shared service factory: the
 * background group index to loop and the starting speed. Both read event state through
 * CurEventService. GetStartSpeed picks a speed table by the starting game mode and looks up a
 * speed in it, using a key derived from the start group index. Dark mode or gold city mode then
 * replaces that speed with the level mode data's own speed.
 */
using System.Collections.Generic;

public class LevelMapConfigurationImpl : LevelMapConfiguration
{
    private JinxEventService CurEventService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
        }
    }

  
    public int GetLoopBackGroundIdx() {
        // The default is 7. An event's loopGroupIndex replaces it only while event mode is on and
        // the value is above 1, so 0 or 1 keep 7.
        int GroupIndex = 7;
        if (CurEventService.GetEventModeStatus())
        {
            JinxEventInfo NewEventInfo = CurEventService.GetNewStartEventInfo();
            if (NewEventInfo.loopGroupIndex > 1)
            {
                GroupIndex = NewEventInfo.loopGroupIndex;
            }
        }
        return GroupIndex;
    }

    public float GetStartSpeed()
    {
        int StartIndex = 1;
        // The initial 1 is always overwritten here by the level manager's start group index.
        StartIndex = Player.sharedPlayer().levelManager.GetStartGroupindex();
        // The normal table is the fallback, so CHUNJIE_LAST and any unlisted mode read normal
        // speeds.
        Dictionary<int,float> QuaviRiaLevelSpeed = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetNormalModeLevelSpeed();
   

        switch (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode())
        {
            case GAMEPLAYMODE.EASYTTRAVEL:
                QuaviRiaLevelSpeed = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetEasyModeLevelSpeed();
                break;
            case GAMEPLAYMODE.TRAVEL:
            case GAMEPLAYMODE.JINBI_EVENT:
                QuaviRiaLevelSpeed = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetNormalModeLevelSpeed();
                break;
            case GAMEPLAYMODE.HELLTTRAVEL:
                QuaviRiaLevelSpeed = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetHellModeLevelSpeed();
                break;
            case GAMEPLAYMODE.CHUNJIE_LAST:
                break;
            default:
                break;
        }
        // The key trails the start group by two and is clamped up to 1. For example, start group 5
        // gives key 3, and start group 3 gives 1 after clamping.
        int CurSpeedIndex = StartIndex - 2;
        if (CurSpeedIndex <= 1)
        {
            CurSpeedIndex = 1;
        }
        // When max travel is at least 6, or NeedShowYinMonster is true, the key is the start group
        // itself, so 5 gives 5.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("") >= 6 || JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().NeedShowYinMonster())
        {
            CurSpeedIndex = StartIndex;
        }
        // The indexer throws KeyNotFoundException if the table has no entry for the key.
        float FinalSpeed = QuaviRiaLevelSpeed[CurSpeedIndex];
        // Dark mode is checked before gold city mode, and either one discards the table speed.
        if (GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().GetisDarkMode())
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() >= 10)
            {
                FinalSpeed = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurJinxLevelModeData().LevelSpeed;
            }
            else
            {
                // With fewer than 10 there, dark mode starts 2.5 slower; for example, a LevelSpeed
                // of 12 gives 9.5.
                FinalSpeed = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurJinxLevelModeData().LevelSpeed - 2.5f;
            }
            
          
        }
        else if (GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().GetisGoldCityMode())
        {
            FinalSpeed = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurGoldCityJinxLevelModeData().LevelSpeed;
        }
        return FinalSpeed;
    }
}
