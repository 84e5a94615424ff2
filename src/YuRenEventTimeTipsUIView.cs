/*
 * Passive view for the YuRen event time tip: callers set the time and title labels with font
 * sizes, choose the open or pre-open tip, and play a named clip.
 */
using BrireRel;
using UnityEngine;

public class YuRenEventTimeTipsUIView : ViewBase
{
    //活动时间
    [SerializeField] private UILabel LabOpenTime;
    [SerializeField] private UILabel LabTimeTital;
    
    //开启前、开启后
    [SerializeField] private GameObject GobTipsEventOpen;
    [SerializeField] private GameObject GobTipsEventPreOpen;
    
    //TIPS的
    [SerializeField] private Animation ShowTipsAnimation;

    public void SetLabOpenTime(string text, int fontSize)
    {
        UIViewEx.SetTextEx(LabOpenTime,text);
        UIViewEx.SetFontSize(LabOpenTime,fontSize);
    }
    
    public void SetLabTimeTital(string text, int fontSize)
    {
        UIViewEx.SetTextEx(LabTimeTital,text);
        UIViewEx.SetFontSize(LabTimeTital,fontSize);
    }
    
    /// <summary>
    /// Exactly one tip object is active: true shows the open tip, false the pre-open tip.
    /// </summary>
    public void SetEventOpenState(bool isOpen)
    {
        UIViewEx.SetActiveEx(GobTipsEventOpen, isOpen);
        UIViewEx.SetActiveEx(GobTipsEventPreOpen, !isOpen);
    }

    /// <summary>
    /// The clip is looked up by name on the ShowTipsAnimation component.
    /// </summary>
    public void PlayShowTipsAnimation(string animaName)
    {
        ShowTipsAnimation.Play(animaName);
    }
}
