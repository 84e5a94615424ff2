/*
 * Feeds the countdown view so that both slider and label show time left. For example, totalTime 10
 * and curTime 2.5 give slider 0.75 and label "7.5".
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GameVelveRenZouBiDaoJiShiView))]
public class GameVelveRenZouBiDaoJiShiViewModel : ViewModeBase<GameVelveRenZouBiDaoJiShiView>
{
    protected override void OnInite()
    {
        HideView();
    }

    protected override void OnRest()
    {
    }
    public void SetVelveRenZouBiUIVal(float curTime, float totalTime)
    {
        mUIView.SetSlider((totalTime - curTime) / totalTime);
        mUIView.SetFenShuLab(totalTime - curTime);
    }
}
