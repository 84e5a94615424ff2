/*
 * Drives the level progress slider from the player's current progress percentage on each refresh.
 * It starts at zero, with its colour initialised and the view hidden.
 */
using BrireRel;
using UnityEngine;
[RequireComponent(typeof(GameLevelJinDuSliderView))]
public class GameLevelJinDuSliderViewModel : ViewModeBase<GameLevelJinDuSliderView>
{
    private Player curPlay => Player.sharedPlayer();

    public override void AutoRefreshData()
    {
        mUIView.SetSlider(curPlay.GetCurLevelJinDuBaiFenbi());
    }
    protected override void OnInite()
    {
        mUIView.IniteColor();
        mUIView.SetSlider(0);
        HideView();
    }

    protected override void OnRest()
    {
        
    }

    public void SetGameLeverJinDuSliderState(bool isInfever)
    {
        mUIView.SetLevelJinDuState(isInfever);
    }
}
