/// <summary>
/// Chooses a level map name from event state or play mode and obtains its map data.
/// GetCurrentGameLevelMapName decides by whether event mode is on. GetLevelMapDataByPlayMode
/// decides by the mode passed in, then hands the name to the private loader. The loader reads from
/// the download server and falls back to "level_map" when an event map comes back null or empty.
/// </summary>
public class LevelMapSelectorImpl : LevelMapSelector
{
    private JinxEventService CurEventService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
        }
    }

    public string GetCurrentGameLevelMapName()
    {
        string LevelMapName = "";
        if (CurEventService.GetEventModeStatus())
        {
            JinxEventInfo NewEventInfo = CurEventService.GetNewStartEventInfo();
            // The event's level_map is returned as is, with no fallback if it is null or empty.
            LevelMapName = NewEventInfo.level_map;
        }
        else
        {
            LevelMapName = "level_map";
        }

        return LevelMapName;
    }

    public string GetLevelMapDataByPlayMode(GAMEPLAYMODE CurPlayMode)
    {
        string LevelMapName = "";
        // This tests the passed mode rather than event-mode status, so the event info is read even
        // when event mode is off.
        if (CurPlayMode ==  GAMEPLAYMODE.JINXEVENT)
        {
          
            JinxEventInfo NewEventInfo = CurEventService.GetNewStartEventInfo();
            LevelMapName = NewEventInfo.level_map;
        }
        else
        {
            LevelMapName = "level_map";
        }
        return GetLevelMapDataByLevelMapName(LevelMapName);
    }

    private string GetLevelMapDataByLevelMapName(string levelMapName) {
        string LevelMapDataStr = "";
        if (levelMapName == "level_map")
        {
            LevelMapDataStr = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("level_map", true);
        }
        else
        {
            if (CurEventService.GetEventModeStatus())
            {//如果是活动期间
                // While event mode is on, the map name string itself is returned instead of loaded
                // data.
                LevelMapDataStr = levelMapName;
            }
            else
            {
                //热更地图优先加载服务器下发的地图，然后从bundle中加载活动的地图，如果bundle中没有活动地图那么就加载level_map
                LevelMapDataStr = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(levelMapName, true);
                // A null or empty result triggers the default map load.
                if (string.IsNullOrEmpty(LevelMapDataStr))
                {
                    LevelMapDataStr = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("level_map", true);
                }
            }
        }
        return LevelMapDataStr;

    }

  
}
