/*
 * A slider view that also shows a progress text through labJinDu.
 */
using UnityEngine;
using BrireRel;

public class BaoDiValueUIView : UISliderView
{
    [SerializeField] UILabel labJinDu;

    public void SetLabJinDu(string text)
    {
        labJinDu.SetTextEx(text);
    }
}
