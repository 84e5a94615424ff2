/*
 * A tab button that switches its chosen and not-chosen visuals together and shows a red point
 * while its reward is not yet got.
 */
using BrireRel;
using UnityEngine;

public class DouYinFuLiYeQian : YeQianUIViewBase
{ 
    public void SetYeQianOnChoose(bool _onChoose)
    {
        ShowGobjOnChoose(_onChoose);
        ShowGobjNotChoose(!_onChoose);
    }

    public void SetRewardIsGot(bool isGot)
    {
        ShowGobjRedPoint(!isGot);
    }
}
