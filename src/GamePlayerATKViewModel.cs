/*
 * Shows the player's current attack value from the in-game data on each refresh. The view starts
 * hidden with the guide text turned off.
 */
using UnityEngine;
using BrireRel;

public class GamePlayerATKViewModel : ViewModeBase<GamePlayerATKView> {

    public override void AutoRefreshData()
    {
    
        mUIView.SetUILabel(Player.sharedPlayer().ingamedatamanager.GetCurPlayerShowATK());
    
    }


    protected override void OnInite()
    {
        SetGuideShouZhiShow(false);
        HideView();
    }

    protected override void OnRest()
    {

    }

    /// <summary>
    /// 设置 守住守住文字 ui
    /// </summary>
    public void SetGuideShouZhiShow(bool isGuide)
    {
        mUIView.SetGuideShouZhiShow(isGuide);
    }
}
