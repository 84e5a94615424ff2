/*
 * Lays out the home screen's right-side buttons in two steps. The special sale list is checked
 * first, and the float it returns becomes the vertical offset of the holiday button panel. The
 * holiday panel is then shown, moved and refreshed. Limited-gift popup requests are passed
 * straight through to the special sale list.
 */
using System;
using BrireRel;
using UnityEngine;

public class JinxHomeUiRightBtn : MonoBehaviour
{
    [SerializeField]
    JinxHomeUIHolidayBtnUI GobjHoliday;
    [SerializeField]
    HomeSpecialSaleList SpecialSaleList;

    void Start()
    {
    }
    float HolidayEventListAddYZhou = 0f;
    public void CheckRightBtnShow()
    {
        // The order matters: the sale list's result must be stored before CheckHolidayBtn reads it
        // as the holiday panel's Y offset.
        HolidayEventListAddYZhou = CheckSpecialSaleListSale();
        CheckHolidayBtn();
    }

    float CheckHolidayBtn()
    {
        GobjHoliday.DoShow();
        GobjHoliday.AddYZhou(HolidayEventListAddYZhou);
        var offWeight = GobjHoliday.RefreshButton();
       
        return offWeight;
    }

    public float CheckSpecialSaleListSale()
    {
        // CheckRightBtnShow is handed to the sale list as a callback, so the list can rerun this
        // whole layout pass later.
        return SpecialSaleList.CheckSpecialSale(CheckRightBtnShow);
    }

    public void PopupLimitLiBaoWindow(bool isAuto, Action onShowWindow, Action onCloseWindow)
    {
        SpecialSaleList.PopupLimitLiBaoWindow(isAuto, onShowWindow, onCloseWindow);
    }
}
