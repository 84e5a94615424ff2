/*
 * Shows the score bonus as a percentage label and swaps its styling between fever and normal mode.
 * On init it sets up the colours and hides the view.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GameFenShuJiaChengView))]
public class GameFenShuJiaChengViewModel : ViewModeBase<GameFenShuJiaChengView>
{
    private int ShowFenJiaChengValue;

    protected override void OnInite()
    {
        mUIView.IniteColor();
        HideView();
    }

    protected override void OnRest()
    {
    }

    /// <summary>
    /// 设置分数加成的数值
    /// </summary>
    public void SetFenShuJiaChengValue(float JiaChengValue)
    {
        // The multiplier becomes a whole percent, rounded rather than truncated, so 1.25 gives 25
        // and the label "+25%". A value below 1 gives a negative number after the plus sign.
        ShowFenJiaChengValue = System.Convert.ToInt32((JiaChengValue-1)*100, JinxServerTimeServiceImpl.cultureInfo);
        mUIView.SetUILabel($"+{ShowFenJiaChengValue}%");
    }

    public void SetFenShuJiaChengState(bool isInFever)
    {
        if (isInFever)
        {
            mUIView.SetInFeverState();
        }
        else
        {
            mUIView.SetInNoMomarlState();
        }
    }
}
