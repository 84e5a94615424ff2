/*
 * Shows one nickname on several labels and marks it with one of three status decorations.
 * SetNickName writes the same text to every label. SetNickNameStatus activates the object that
 * matches the status and deactivates the other two.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class NickNameItemUIView : ViewBase
{
    /// <summary>
    /// Each value has a matching decoration object below, and SetNickNameStatus compares the status
    /// against all three.
    /// </summary>
    public enum NickNameStatus
    {
        Normal, YueKa, JiKa
    }
    
    /// <summary>
    /// Every label in this list gets the same text, so more labels can be added in the inspector
    /// without code changes.
    /// </summary>
    [SerializeField] private List<UILabel> LabNickName;
    [SerializeField] private GameObject gobjNormal;
    [SerializeField] private GameObject gobjYueKa;
    [SerializeField] private GameObject gobjJiKa;
    protected override void DoInitialize()
    {
        base.DoInitialize();
    }

    public void SetNickName(string nickName)
    {
        for (int i = 0; i < LabNickName.Count; i++)
        {
            LabNickName[i].SetTextEx(nickName);
        }
    }

    public void SetNickNameStatus(NickNameStatus status)
    {
        gobjNormal.SetActiveEx(status == NickNameStatus.Normal);
        gobjYueKa.SetActiveEx(status == NickNameStatus.YueKa);
        gobjJiKa.SetActiveEx(status == NickNameStatus.JiKa);
    }

}
