/*
 * View model with no data refresh that forwards the fever-end bonus score and an effect callback
 * to its view, and hides the view once it is initialised.
 */
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(GameFeverEndAddFenShuView))]
public class GameFeverEndAddFenShuViewModel : ViewModeBase<GameFeverEndAddFenShuView>
{
    //此挂在脚本不需要更新数据
    public void SetFeverGetScore(int Value)
    {
        mUIView.SetUILabel(Value);
    }

    protected override void OnInite()
    {
        HideView();
    }

    protected override void OnRest()
    {
        
    }

    public void SetShowFeverEndFenShuEffectCallBack(Action SetCallBack)
    {
        mUIView.SetShowFeverEndFenShuEffectCallBack(SetCallBack);
    }
}
