/*
 * Turns the red point on or off and switches guide mode. Guide mode shows the guide point and
 * guide panel and moves trafsBtn to local z -1500; otherwise trafsBtn goes back to the origin.
 */
using UnityEngine;
using BrireRel;

public class HomeHuiZhangUIView : HuiZhangUIView
{
    [SerializeField]
    private GameObject gobjRedPoint;
    [SerializeField]
    private GameObject gobjGuidePoint;
    [SerializeField]
    private GameObject gobjGuidePanel;
    [SerializeField]
    private Transform trafsBtn;

    public void ShowGobjRedPoint(bool show)
    {
        gobjRedPoint.SetActiveEx(show);
    }

    public void SetIsGuide(bool isGuide)
    {
        gobjGuidePoint.SetActiveEx(isGuide);
        gobjGuidePanel.SetActiveEx(isGuide);
        trafsBtn.localPosition = isGuide ? new Vector3(0, 0, -1500) : Vector3.zero;
    }
}
