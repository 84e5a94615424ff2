/*
 * View for the fever entry screen whose only behaviour is toggling the guide finger object.
 */
using BrireRel;

using UnityEngine;
/// <summary>
/// 进入Fever界面管理
/// </summary>
public class GameFeverJinRuView : ViewBase
{
    [SerializeField]
    private GameObject _guideShouZhi;
    public void SetGuideShouZhiShow(bool isShow)
    {
        UIViewEx.SetActiveEx(_guideShouZhi, isShow);
    }
}
