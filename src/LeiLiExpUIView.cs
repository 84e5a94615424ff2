/*
 * Draws experience progress as a "cur / max" label, two fill sprites sharing one fill value, a
 * thumb rotated by that fill, and a flow object shown whenever cur is above zero.
 */
using BrireRel;
using UnityEngine;

public class LeiLiExpUIView : ViewBase
{
    [SerializeField]
    private UILabel LabCurExp;

    [SerializeField]
    private UIBasicSprite SprCurExp1;

    [SerializeField]
    private UIBasicSprite SprCurExp2;

    [SerializeField]
    private Transform TumbGobj;

    [SerializeField]
    private GameObject TumbLiuDong;

    /// <summary>
    /// The fill is cur / max capped at 1. For example, 25 of 100 gives 0.25 and a 90 degree thumb,
    /// while 150 of 100 gives 1 and 360 degrees. The label truncates cur to an int.
    /// </summary>
    public void SetCurExp (float cur, int max)
    {
        LabCurExp.SetTextEx (string.Format ("{0} / {1}", (int) cur, max));
        float fillAmount = Mathf.Min (cur / max, 1);
        SprCurExp1.fillAmount = fillAmount;
        SprCurExp2.fillAmount = fillAmount;
        var localRota = TumbGobj.localRotation;
        TumbGobj.localEulerAngles = new Vector3 (localRota.x, localRota.y, fillAmount * 360);
        TumbLiuDong.SetActiveEx (cur > 0);
    }
}
