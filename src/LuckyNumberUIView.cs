/*
 * Shows today's lucky number and the drawn lucky number, and plays the hit or miss animation after
 * a draw.
 */
using UnityEngine;
using BrireRel;

public class LuckyNumberUIView : ViewBase
{
    [SerializeField]
    private UILabel labJinRiXingYunShuZi;
    [SerializeField]
    private UILabel labChouQuXingYunShuZi;
    [SerializeField]
    private Animation finishChouAnimation;

    public void SetJinRiXingYunShuZi(int shuZi)
    {
        labJinRiXingYunShuZi.SetTextEx(shuZi.ToStringEX("D2"));
    }

    public void SetChouQuXingYunShuZi(int shuZi)
    {
        labChouQuXingYunShuZi.SetTextEx(shuZi.ToStringEX("D2"));
    }

    public void PlayAnimation(bool isChouDao)
    {
        // Plays the YrBingGo clip when the draw hits and YrNotDo otherwise.
        finishChouAnimation.Play(isChouDao ? "YrBingGo" : "YrNotDo");
    }
}
