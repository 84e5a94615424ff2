/*
 * Tab button that shows one of three states, locked, chosen or not chosen, plus a separate
 * red-point marker.
 */
using UnityEngine;

public class HolidayBossYeQianButton : MyButton
{
    [SerializeField] private GameObject onChoose;

    [SerializeField] private GameObject notChoose;

    [SerializeField] private GameObject RedPoint;

    [SerializeField] private GameObject onLock;

    public void RefreshButtonView(bool isLock,bool isChoose)
    {
        BrireRel.UIViewEx.SetActiveEx(onLock,isLock);
        // Lock wins over choice: while locked, both choice visuals are hidden.
        BrireRel.UIViewEx.SetActiveEx(onChoose,!isLock && isChoose);
        BrireRel.UIViewEx.SetActiveEx(notChoose,!isLock && !isChoose);
    }

    public void RefreshRedPoint(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(RedPoint,show);
    }
}
