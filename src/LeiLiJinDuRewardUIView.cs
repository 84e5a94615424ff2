/*
 * Progress reward view that shows an exp bar, a count label, red points once the goal is reached,
 * and a normal or big background.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class LeiLiJinDuRewardUIView : ViewBase
{
    [SerializeField]
    protected UISlider     sliRewardJinDu    = null;
    [SerializeField]
    protected UILabel      labRewardJinDu    = null;

    [SerializeField]
    private GameObject                  redPoint       = null;
    [SerializeField]
    private GameObject                  redPoint2      = null;

    [SerializeField]
    private GameObject          gobjNormalBg = null;
    [SerializeField]
    private GameObject          gobjBigBg = null;

    public void SetCurExp(float cur, int max)
    {
        // For cur 45.7 and max 100, the label reads "45 / 100" and the slider 0.457, and both red
        // points stay hidden until cur reaches 100.
        labRewardJinDu.SetTextEx(string.Format("{0} / {1}", (int)cur, max));
        sliRewardJinDu.SetValueEx((float)cur / max);

        redPoint.SetActiveEx(cur >= max);
        redPoint2.SetActiveEx(cur >= max);
    }

    public void SetIsBigReward(bool isBig)
    {
        gobjNormalBg.SetActiveEx(!isBig);
        gobjBigBg.SetActiveEx(isBig);
    }
}
