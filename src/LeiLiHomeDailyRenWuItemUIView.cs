/*
 * Daily task item view that adds a done/not-done pair, always set to opposite states, and a switch
 * for the double-experience tag.
 */
using BrireRel;
using UnityEngine;

public class LeiLiHomeDailyRenWuItemUIView : LeiLiHomeRenWuItemUIView
{
    [SerializeField]
    private GameObject gobjDone;

    [SerializeField]
    private GameObject gobjNotDone;

    [SerializeField]
    private GameObject gobjShuangBeiExpTag;

    public void SetButtonDoneState (bool state)
    {
        gobjDone.SetActiveEx (state);
        gobjNotDone.SetActiveEx (!state);
    }

    public void ShowGobjShuangBeiExpTag (bool show)
    {
        gobjShuangBeiExpTag.SetActiveEx (show);
    }
}
