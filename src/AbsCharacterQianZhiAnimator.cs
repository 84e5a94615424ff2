/*
 * Base for the pre-transformation character animations. A subclass supplies the animator state
 * name. ShowCharacterQianZhiAnimator stores both callbacks, then registers ShowRealCharacter with
 * the animator event control at the config's ShowRealCharacterTime. Each subclass decides what
 * ends the sequence by calling AllDongHuaFinish.
 */
using System;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public abstract class AbsCharacterQianZhiAnimator : ViewBase
{
    [SerializeField] protected AnimatorEventControl animatorEventControl;

    private Action mShowRealCharacter;
    protected Action mAllDongHuaFinish;

    /// <summary>
    /// Animator state that the event control watches for the reveal event; each subclass returns
    /// its own fixed name.
    /// </summary>
    protected abstract string stateName { get; }

    public virtual void ShowCharacterQianZhiAnimator(Action showRealCharacter, ShanZhiZiTaiConfig data, Action allDongHuaFinish)
    {
        mShowRealCharacter = showRealCharacter;
        mAllDongHuaFinish = allDongHuaFinish;

        animatorEventControl.IniteAnimaitonEvent(ShowRealCharacter, stateName, data.ShowRealCharacterTime);
    }

    protected virtual void ShowRealCharacter()
    {
        mShowRealCharacter?.Invoke();
    }

    protected virtual void AllDongHuaFinish()
    {
        mAllDongHuaFinish?.Invoke();
    }
}
