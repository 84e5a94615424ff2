/*
 * Shows the player's attack value on each refresh, starts hidden, and passes the fever tint state
 * to the view.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(GamePlayerFeverATKView))]
public class GamePlayerFeverATKViewModel : ViewModeBase<GamePlayerFeverATKView> {

    public override void AutoRefreshData()
	{

		// Uses the same attack source as GamePlayerATKViewModel, so both displays show the same
		// number.
		mUIView.SetUILabel(Player.sharedPlayer().ingamedatamanager.GetCurPlayerShowATK());

	}


	protected override void OnInite()
	{
		HideView();
	}

	protected override void OnRest()
	{

	}

    /// <summary>
    /// 设置 显示状态
    /// </summary>
    /// <param name="isInfever"></param>
    public void SetPlayerATKViewUIState(bool isInfever)
    {
        mUIView.SetPlayerATKViewUIState(isInfever);
    }

}
