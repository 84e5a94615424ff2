/*
 * Label that shows a positive count and hides itself for zero or a negative count.
 */
using BrireRel;
using UnityEngine;

public class YueKaRewardUI : ViewBase
{
    [SerializeField]
    private UILabel labCount;

    public void SetLabCount(int count)
    {
        if (count > 0)
        {
            labCount.SetTextEx(count);
            DoShow();
        }
        else
        {
            DoHide();
        }
    }
}
