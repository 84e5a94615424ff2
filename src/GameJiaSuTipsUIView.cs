/*
 * Shows a speed-up tip label whose animation replays each time the view is shown. During fever the
 * label turns black with no outline; otherwise it goes back to the color captured by IniteColor,
 * with an outline.
 */
using UnityEngine;
using BrireRel;
using DG.Tweening;

public class GameJiaSuTipsUIView : ViewBase {

    #region View下的显示变量

    [SerializeField]
    private UILabel _labJiaSu;

    [SerializeField]
    private Animation _animationShowTips;

    #endregion

    private Color _colorlabOrig;

    /// <summary>
    /// Call this before the non-fever branch of SetJiaSuTipsUIState runs, because that branch
    /// restores the color captured here.
    /// </summary>
    public void IniteColor()
    {
        _colorlabOrig = _labJiaSu.color;
    }

    public override void DoShow()
    {
        base.DoShow();
        _animationShowTips.Play();
    }
    public void SetLabJiaSuText(string text)
    {
        UIViewEx.SetTextEx(_labJiaSu, text);
    }
    public void RestLabAlpha()
    {
        _labJiaSu.alpha=1;
    }


    public void SetJiaSuTipsUIState(bool isInfever)
    {
        if (isInfever) {
            _labJiaSu.color = Color.black;
            _labJiaSu.effectStyle = UILabel.Effect.None;
        }
        else
        {
            _labJiaSu.color = _colorlabOrig;
            _labJiaSu.effectStyle = UILabel.Effect.Outline;
        }
    }
}
