/*
 * A foot button whose two state objects show whether it is chosen, with red-point and guide
 * markers that can be shown or hidden. All live instances share a static registry, so choosing one
 * button unchooses every other.
 */
using UnityEngine;
using System.Collections.Generic;
using BrireRel;

public class XinZBFootButton : MyButton
{
    /// <summary>
    /// Filled in Awake and emptied in OnDestroy, so it holds only buttons that have not been
    /// destroyed.
    /// </summary>
    private static List<XinZBFootButton> AllFootButton = new List<XinZBFootButton>();
    [SerializeField] private GameObject OnChoose;
    [SerializeField] private GameObject NotChoose;
    [SerializeField] private GameObject GobjRedPoint;
    [SerializeField] private GameObject GobjGuide;

    public bool IsOnChoose
    {
        get
        {
            return isOnChoose;
        }
        set
        {
            isOnChoose = value;
            // The setter refreshes the visuals on every assignment, even when the value is
            // unchanged.
            SetChoose(value);
        }
    }
    private bool isOnChoose = false;

    public void ShowGobjRedPoint(bool show)
    {
        GobjRedPoint.SetActiveEx(show);
    }
    public void ShowGobjGuide(bool show)
    {
        GobjGuide.SetActiveEx(show);
    }

    protected override void Awake()
    {
        base.Awake();
        AllFootButton.Add(this);
    }
    
    private void OnDestroy()
    {
        AllFootButton.Remove(this);
    }

    private void SetChoose(bool onChoose)
    {
        OnChoose.SetActiveEx(onChoose);
        NotChoose.SetActiveEx(!onChoose);

        if (onChoose)
        {
            // Setting the others to false cannot come back into this loop, because the false path
            // skips it.
            for(int i=0, count= AllFootButton.Count;i< count;i++)
            {
                if (!AllFootButton[i].Equals(this))
                    AllFootButton[i].IsOnChoose = false;
            }
        }
    }
}
