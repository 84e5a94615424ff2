/*
 * Shows one sprite for each of five pre-run boosts and marks each one as in use or not.
 * IniteAllBuff sets all five to unused. Each public setter forwards to SetBuffState for its own
 * sprite, which changes both alpha and active state.
 */
using UnityEngine;

public class GameSaiQianBuffView : BrireRel.ViewBase
{
    [SerializeField] private UISprite SprScoreUp;
    [SerializeField] private UISprite SprPerfectUp;
    [SerializeField] private UISprite SprhealthUp;
    [SerializeField] private UISprite SprCoinUp;
    [SerializeField] private UISprite SprATKUp;

    /// <summary>
    /// 让所有的Buff处于未使用状态，透明化 蒙灰
    /// </summary>
    public void IniteAllBuff()
    {
        SetBuffState(SprScoreUp, false);
        SetBuffState(SprPerfectUp,false);
        SetBuffState(SprhealthUp, false);
        SetBuffState(SprCoinUp, false);
        SetBuffState(SprATKUp, false);
    }

    public void SetScoreUpState(bool isUseing)
    {
        SetBuffState(SprScoreUp,isUseing);
    }

    public void SetPerfectUpState(bool isUseing)
    {
        SetBuffState(SprPerfectUp, isUseing);
    }

    public void SetHealthUpState(bool isUseing)
    {
        SetBuffState(SprhealthUp, isUseing);
    }

    public void SetCoinUpState(bool isUseing)
    {
        SetBuffState(SprCoinUp, isUseing);
    }

    public void SetATKUpState(bool isUseing)
    {
        SetBuffState(SprATKUp, isUseing);
    }
    
    /// <summary>
    /// 具体的设置Buff状态
    /// </summary>
    /// <param name="CurNeedChangeSpr">需要操作的Spr</param>
    /// <param name="isUseing">true 表示激活了</param>
    private void SetBuffState(UISprite CurNeedChangeSpr, bool isUseing)
    {
        // In use, the sprite gets full alpha and is shown. Not in use, it gets the lower alpha and
        // is also deactivated, so it is not drawn at all. A later call turns it back on at full
        // alpha.
        if (isUseing)
        {
            CurNeedChangeSpr.alpha = 1f;
        }
        else
        {
            CurNeedChangeSpr.alpha = 0.49803922f;
        }
        CurNeedChangeSpr.gameObject.SetActive(isUseing);
    }
}
