/*
 * Button view for choosing an entry. It writes one localization key to all its labels and toggles
 * the red point, the chosen/not-chosen pair and the equipped marker.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class ZBChooseButtonUIView : ViewBase
{
    [SerializeField]
    private List<UILabel> labZiTaiName;

    [SerializeField]
    private GameObject gobjRedPoint;

    [SerializeField]
    private GameObject gobjOnChoose;

    [SerializeField]
    private GameObject gobjNotOnChoose;

    [SerializeField]
    private GameObject gobjOnEquip;

    public void SetBtnName(string btnLocalKey)
    {
        // Every label in the list gets the same key. An empty list leaves the button without a
        // label.
        for (int i = 0; i < labZiTaiName.Count; i++)
        {
            labZiTaiName[i].SetLocalKey(btnLocalKey);
        }
    }

    public void ShowRedPoint(bool show)
    {
        gobjRedPoint.SetActive(show);
    }

    public void SetChooseState(bool onChoose)
    {
        gobjOnChoose.SetActive(onChoose);
        gobjNotOnChoose.SetActive(!onChoose);
    }

    public void ShowGobjOnEquip(bool show)
    {
        gobjOnEquip.SetActiveEx(show);
    }
}
