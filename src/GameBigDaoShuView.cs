/*
 * Writes the big countdown number to two labels and restarts its animation each time the view is
 * shown.
 */
using BrireRel;
using UnityEngine;


public class GameBigDaoShuView : ViewBase
{
    [SerializeField]
    private UILabel LabDaoShu;
    [SerializeField]
    private UILabel LabDaoShu2;


    [SerializeField]
    private Animation AnimationCurDaoShu;


    public void SetDaoShuLab(int LeftSecond)
    {
        LabDaoShu.SetTextEx(LeftSecond.ToStringEX());
        LabDaoShu2.SetTextEx(LeftSecond.ToStringEX());
    }
    public override void DoShow()
    {
        base.DoShow();

        // Stopping first makes the clip start again from its first frame even when it is still
        // playing.
        AnimationCurDaoShu.Stop();
        AnimationCurDaoShu.Play();
    }
}
