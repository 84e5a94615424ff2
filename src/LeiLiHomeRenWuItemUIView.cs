/*
 * NGUI task row view with exp labels, a jump button that swaps for a get button on completion, and
 * a child transform that DOTween slides and then resets.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class LeiLiHomeRenWuItemUIView : LeiLiRenWuItemUIView
{
    [SerializeField]
    private UILabel             labExp        = null;
    [SerializeField]
    private UILabel             labExp2       = null;
    [SerializeField]
    private GameObject          gobjJumpButton     = null;
    [SerializeField]
    private GameObject          gobjJumpButtonTips = null;
    [SerializeField]
    private Transform           gobjJumpButtonJingYan = null;
    [SerializeField]
    private GameObject          gobjGetButton      = null;
    [SerializeField]
    private Transform           gobjChild     = null;

    public void SetLabExp(int exp)
    {
        // Both labels show the same text, e.g. 30 becomes "+30".
        labExp.SetTextEx(string.Format("+{0}", exp));
        labExp2.SetTextEx(string.Format("+{0}", exp));
    }

    public void SetButtonStatus(bool isComplete)
    {
        // Exactly one of the two buttons is active at a time.
        gobjJumpButton.SetActiveEx(!isComplete);
        gobjGetButton.SetActiveEx(isComplete);
    }

    public void SetJumpBtnStatus(bool canJump)
    {
        gobjJumpButtonTips.SetActiveEx(canJump);

        Vector3 pos = gobjJumpButtonJingYan.localPosition;
        // The exp icon sits at y 0 when jumping is allowed and drops to y -10 when not, keeping x
        // and z.
        gobjJumpButtonJingYan.localPosition = new Vector3(pos.x, canJump ? 0 : -10, pos.z);

        gobjJumpButton.GetComponent<MyButton>().SetEnabledEx(canJump);
        gobjJumpButton.GetComponent<UIButtonOffset>().SetEnabledEx(canJump);
    }

    public void TweenChildPosition(float endValue, float duration, AnimationCurve curve, TweenCallback onComplete)
    {
        // Moves only local X; the false argument turns off snapping to whole units.
        gobjChild.DOLocalMoveX(endValue, duration, false)
            .SetEase(curve)
            .OnComplete(onComplete);
    }

    public void RenWuIn()
    {
        // Toggling the child off and on runs its components' disable and enable handlers again.
        gobjChild.SetActiveEx(false);
        gobjChild.SetActiveEx(true);
    }

    public void ResetChildPosition(float x)
    {
        var pos = gobjChild.localPosition;
        gobjChild.localPosition = new Vector3(x, pos.y, pos.z);
    }
}
