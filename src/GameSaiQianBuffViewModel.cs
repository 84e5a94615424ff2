/*
 * Maps JINX_TOOL_TYPE values onto GameSaiQianBuffView's five boost sprites. It starts with all of
 * them unused and the view hidden.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GameSaiQianBuffView))]
public class GameSaiQianBuffViewModel : ViewModeBase<GameSaiQianBuffView>
{
    /// <summary>
    /// 设置GBuff状态
    /// </summary>
    /// <param name="buffType"></param>
    /// <param name="isUseing"></param>
    public void SetPreToolBuffState(JINX_TOOL_TYPE buffType, bool isUseing)
    {
        // Only these five tool types have a sprite; any other value is ignored.
        switch (buffType)
        {
            case JINX_TOOL_TYPE.SCORE_MULTIPLIER_UP:
                mUIView.SetScoreUpState(isUseing);
                break;
            case JINX_TOOL_TYPE.ATTACK_ACCURATE:
                mUIView.SetPerfectUpState(isUseing);
                break;
            case JINX_TOOL_TYPE.LIFE_ADDITION:
                mUIView.SetHealthUpState(isUseing);
                break;
            case JINX_TOOL_TYPE.COIN_MULTIPLIER:
                mUIView.SetCoinUpState(isUseing);
                break;
            case JINX_TOOL_TYPE.ATK_UP:
                mUIView.SetATKUpState(isUseing);
                break;
        }
    }


    protected override void OnInite()
    {
        // Sprites are set to unused before the view is hidden, so nothing shows as active until
        // SetPreToolBuffState is called.
        mUIView.IniteAllBuff();
        HideView();
    }

    protected override void OnRest()
    {
    }
}
