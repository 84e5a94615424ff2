/*
 * Item view for the target picker that toggles between a chosen marker and a not-chosen marker, so
 * exactly one of the two is active.
 */
using BrireRel;
using UnityEngine;

public class HeiDongDingGuiRewardListItemUIView : HeiDongRewardItemUIView
{
    [SerializeField] private GameObject gobjOnChooseTag;
    
    [SerializeField] private GameObject gobjNotOnChooseTag;

    public void SetOnChooseState(bool onChoose)
    {
        gobjOnChooseTag.SetActiveEx(onChoose);
        gobjNotOnChooseTag.SetActiveEx(!onChoose);
    }
}
