/*
 * Shows a value as a signed percentage on one label, so 25 becomes "+25%".
 */
using BrireRel;
using UnityEngine;

public class ZBScoreMultipleUIView : ViewBase
{
    [SerializeField]
    protected UILabel totalEquipmentMultiple;

    public void SetTotalEquipmentMultiple(int value)
    {
        totalEquipmentMultiple.SetTextEx(string.Format("+{0}%", value));
    }
}
