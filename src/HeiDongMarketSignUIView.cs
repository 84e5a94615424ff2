/*
 * Passive view for one day cell of a sign-in list. A presenter pushes the day text, the reward
 * count, today's claim state and the red-point flag, and this class only sets labels and toggles
 * objects.
 */
using BrireRel;
using UnityEngine;

public class HeiDongMarketSignUIView : ViewBase
{
    [SerializeField] private UILabel labDayIndex;
    [SerializeField] private UILabel labRewardCount;
    [SerializeField] private GameObject gobjTodayBg;
    [SerializeField] private GameObject gobjTodayRedPoint;
    [SerializeField] private GameObject gobjDone;
    [SerializeField] private GameObject gobjWeiLai;
    
    public void SetLabDayIndex(string index)
    {
        labDayIndex.SetTextEx(index);
    }

    public void SetLabRewardCount(int count)
    {
        labRewardCount.SetTextEx(count);
    }

    public void SetTodayState(CanGetState state)
    {
        // For CanGet, NotCanGet or Done exactly one of the three objects is active; any other
        // state value hides all three. The red point is not touched here and is set only by
        // ShowToDayRedPoint.
        gobjTodayBg.SetActive(state == CanGetState.CanGet);
        gobjWeiLai.SetActive(state == CanGetState.NotCanGet);
        gobjDone.SetActive(state == CanGetState.Done);
    }

    public void ShowToDayRedPoint(bool show)
    {
        gobjTodayRedPoint.SetActive(show);
    }
}
