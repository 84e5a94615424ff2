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
        var Val = (totalTime - curTime) / totalTime;
        mUIView.SetSlider(Val);
        mUIView.SetFenShuLab(totalTime - curTime);
    }
}
