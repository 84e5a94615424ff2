/*
 * Displays one day cell of the sign grid: a localized day label, a today or upcoming background,
 * and a done background with a check mark, each switched by its own setter.
 */
using UnityEngine;
using BrireRel;

public class EquipQDItem : ViewBase
{
    [SerializeField]
    private GameObject Bg_Today;

    [SerializeField]
    private GameObject Bg_WeiLai;

    [SerializeField]
    private GameObject Bg_Done;

    [SerializeField]
    private UILabel LabDay;

    [SerializeField]
    private GameObject GobjGou;

    private static string dayIndex;

    public void SetLabDayIndex(int index)
    {
        LabDay.text = string.Format(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HoliDaySign_DayIndex"), index);
    }

    public void SetIsToday(bool isToday)
    {
        // Exactly one of the today and upcoming backgrounds is active for any input.
        UIViewEx.SetActiveEx(Bg_Today, isToday);
        UIViewEx.SetActiveEx(Bg_WeiLai, !isToday);
    }

    public void SetYiQianDao(bool yiQD)
    {
        UIViewEx.SetActiveEx(Bg_Done, yiQD);
        UIViewEx.SetActiveEx(GobjGou, yiQD);
    }
}
