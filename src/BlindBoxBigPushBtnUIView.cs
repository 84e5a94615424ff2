/*
 * View for the big push button, adding quick-open widgets to BlindBoxPushBtnUIView.
 * BlindBoxBigPushBtnUIViewModel calls these setters, and each one only toggles a GameObject or
 * writes a number into a UILabel through UIViewEx.
 */
using BrireRel;
using UnityEngine;

public class BlindBoxBigPushBtnUIView : BlindBoxPushBtnUIView
{
    [SerializeField]
    GameObject gobjCanQuickOpen;
    [SerializeField]
    GameObject gobjCanNotQuickOpen;
    [SerializeField]
    GameObject gobjQuickOpenTag;
    [SerializeField]
    UILabel labExtraABoxCount;
    [SerializeField]
    UILabel labQuickPushCost;

    /// <summary>
    /// The two quick-open objects get opposite values, so exactly one of them is active after each
    /// call.
    /// </summary>
    public void SetQuickBntStatus(bool canShowQuick)
    {
        UIViewEx.SetActiveEx(gobjCanQuickOpen, canShowQuick);
        UIViewEx.SetActiveEx(gobjCanNotQuickOpen, !canShowQuick);
    }

    public void ShowQuickOpenTag(bool show)
    {
        UIViewEx.SetActiveEx(gobjQuickOpenTag, show);
    }

    public void SetExtraABoxCount(int count)
    {
        UIViewEx.SetTextEx(labExtraABoxCount, count);
    }

    public void SetQuickPushCost(int cost)
    {
        UIViewEx.SetTextEx(labQuickPushCost, cost);
    }
}
