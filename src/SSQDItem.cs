/*
 * Drives one day cell of the sign-in grid by switching its background and check-mark objects and
 * writing its day number into every day label. Each paired setter flips its two objects in
 * opposite directions, so one of each pair is active.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;


public class SSQDItem : ViewBase
{
    [SerializeField] private GameObject Bg_Today;
    [SerializeField] private GameObject Bg_OtherDay;
    [SerializeField] private GameObject Bg_NormalReward;
    [SerializeField] private GameObject Bg_BigReward;
    [SerializeField] private List<UILabelModel_Int> LabDayIndexs;
    [SerializeField] private GameObject GobjGou;
    /// <summary>
    /// Static, so the localized text is looked up once and then shared by every cell.
    /// </summary>
    private static string dayIndex;




    protected override void DoInitialize()
    {
        base.DoInitialize();
    }


    public void SetLabDayIndex(int index)
    {
        if (string.IsNullOrEmpty(dayIndex))
        {
            dayIndex = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HoliDaySign_DayIndex");
        }

        int count = this.LabDayIndexs.Count;
        for (int i = 0; i < count; i++)
        {
            // Passes the D2 format, which in standard integer formatting pads to two digits, so
            // day 7 reads 07.
            LabDayIndexs[i].SetValue(index, (x) => x.ToStringEX("D2"));
        }
    }


    public void SetIsToday(bool isToday)
    {
        BrireRel.UIViewEx.SetActiveEx(this.Bg_Today, isToday);
        BrireRel.UIViewEx.SetActiveEx(this.Bg_OtherDay, !isToday);
    }
    public void SetIsBigReward(bool isBig)
    {
        BrireRel.UIViewEx.SetActiveEx(this.Bg_NormalReward, !isBig);
        BrireRel.UIViewEx.SetActiveEx(this.Bg_BigReward, isBig);
    }
    public void SetYiQianDao(bool yiQD)
    {
        BrireRel.UIViewEx.SetActiveEx(this.GobjGou, yiQD);
    }

}
