/*
 * Shows or hides the ShouChong and LeiChong objects through UIViewEx.SetActiveEx;
 * HuoWen_OtherSaleUIViewModel drives both toggles from its bindable flags.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

public class HuoWen_OtherSaleUIView : ViewBase
{
    [SerializeField] private GameObject ShouChong;
    [SerializeField] private GameObject LeiChong;


    public void ShowShouChong(bool show)
    {
        UIViewEx.SetActiveEx(ShouChong, show);
    }
    public void ShowLeiChong(bool show)
    {
        UIViewEx.SetActiveEx(LeiChong, show);
    }
}
