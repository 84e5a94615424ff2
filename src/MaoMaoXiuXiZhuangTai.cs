/*
 * Rest state under the "Sleep" state name; it passes every GuaJi state change to the callback
 * except TiLiEmpty, which it ignores.
 */
using UnityEngine;
using DG.Tweening;

public class MaoMaoXiuXiZhuangTai : MaoMaoZhuangTaiBase
{
    protected override string stateName => "Sleep";

    protected override void OnGuaJiStateChange(GuaJiState guaJiState)
    {
        if(guaJiState != GuaJiState.TiLiEmpty)
        {
            mOnStateChange(guaJiState);
        }
    }
}
