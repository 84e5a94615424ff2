/*
 * Level counter view whose icon and number format depend on the game mode the run started in. That
 * mode is read from the statistics service on every call. The view also toggles a marker object
 * shown for a new highest level.
 */
using BrireRel;
using UnityEngine;

public class LevelNumberView : UISprLabView
{
    [SerializeField] private GameObject gobjNewMaxLevelShow;

    protected GAMEPLAYMODE CurePlayMode
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode(); }
    }

    public void SetLevelTypeIcon()
    {
        // CHUNJIE, CHUNJIE_LAST and any unlisted mode all use the same "ingame_guoguan_tishi"
        // sprite. Only DARK, LIGHT and JINXEVENT differ.
        switch (CurePlayMode)
        {
            case GAMEPLAYMODE.DARK:
                SetSprite("Dark");
                break;
            case GAMEPLAYMODE.LIGHT:
                SetSprite("GoldCity");
                break;
            case GAMEPLAYMODE.CHUNJIE:
                SetSprite("ingame_guoguan_tishi");
                break;
            case GAMEPLAYMODE.JINXEVENT:
                SetSprite("Event_icon_min");
                break;
            case GAMEPLAYMODE.CHUNJIE_LAST:
                SetSprite("ingame_guoguan_tishi");
                break;
            default:
                SetSprite("ingame_guoguan_tishi");
                break;
        }
    }

    /// <summary>
    /// 展示最大关卡
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowNewMaxLevel(bool isShow)
    {
        gobjNewMaxLevelShow.SetActiveEx(isShow);
    }

    public override void SetUILabel(int Value)
    {
        switch (CurePlayMode)
        {
            // Travel modes pad the number to at least two digits: 7 shows as "07" and 123 as
            // "123". Other modes write the number as is.
            case GAMEPLAYMODE.TRAVEL:
            case GAMEPLAYMODE.EASYTTRAVEL:
                Lable.SetTextEx(StringTool.Format("{0:D2}", Value));
                break;
            default:
                Lable.SetTextEx(IntTool.ToStringEX(Value));
                break;
        }
    }
}
