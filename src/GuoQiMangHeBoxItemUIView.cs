/*
 * Displays a given count on a label that is assigned in the Unity inspector.
 */
using UnityEngine;
using BrireRel;
using Newtonsoft.Json;

public class GuoQiMangHeBoxItemUIView : ViewBase
{
    [SerializeField]
    private UILabel labCount;

    public void SetLabCount(int count)
    {
        labCount.SetTextEx(count);
    }
}
