/*
 * View with two toggles: one shows or hides gobjJianTou for the current item, the other shows or
 * hides gobjOwnTag.
 */
using BrireRel;
using UnityEngine;

public class LuckyNumberItemUIView : ViewBase
{
    [SerializeField]
    private GameObject gobjJianTou;
    [SerializeField]
    private GameObject gobjOwnTag;

    public void SetItemStatus(bool isNow)
    {
        gobjJianTou.SetActiveEx(isNow);
    }

    public void ShowOwnTag(bool show)
    {
        gobjOwnTag.SetActiveEx(show);
    }
}
