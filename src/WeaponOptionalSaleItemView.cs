/*
 * A sale item view that adds a settable level label to the base item.
 */
using DG.Tweening;
using UnityEngine;

public class WeaponOptionalSaleItemView : ZBItemUIViewBase
{
    #region UI

    [SerializeField] private UILabel LabLevel;

    public void SetLabLevel(string text)
    {
        BrireRel.UIViewEx.SetTextEx(LabLevel, text);
    }

    #endregion
}
