/*
 * Writes the same ranking text to both ranking labels.
 */
using BrireRel;
using UnityEngine;

public class GameEventQianSanTipsView : ViewBase
{
    [SerializeField]
    private UILabel _labQianSan1;
    [SerializeField]
    private UILabel _labQianSan2;


    public void SetQianSanLab(string mingCiText)
    {
        _labQianSan1.SetTextEx(mingCiText);
        _labQianSan2.SetTextEx(mingCiText);
    }

}
