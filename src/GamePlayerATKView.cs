/*
 * Attack-value sprite-and-label view that can also toggle a guide finger object.
 */
using BrireRel;

using UnityEngine;
/// <summary>
/// 玩家攻击力控制
/// </summary>
public class GamePlayerATKView : UISprLabView
{
    [SerializeField]
    private GameObject _gobjGuideShouZhi;
    public void SetGuideShouZhiShow(bool isGuide)
    {
        _gobjGuideShouZhi.SetActiveEx(isGuide);
    }
}
