/*
 * A reward item view with an ownership tag that can be shown or hidden.
 */
using UnityEngine;
using BrireRel;

public class HeiDongRewardItemUIView : ViewBase
{
    [SerializeField] GameObject gobjOwnTag;

    public void ShowGobjOwnTag(bool show)
    {
        gobjOwnTag.SetActiveEx(show);
    }
}
