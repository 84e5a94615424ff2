/*
 * Exposes on/off toggles for the serialized parts of one sign-in day cell: the today or other-day
 * background, the signed and unsigned marks, the today, make-up and future states, and the day
 * label. Each Show method switches only its own object, so callers must set complementary pairs
 * themselves, as FreeQianDaoItemUIViewModel does.
 */
using BrireRel;
using UnityEngine;

public class FreeQianDaoItemUIView : ViewBase
{
    [SerializeField]
    private GameObject Bg_Today;

    [SerializeField]
    private GameObject Bg_OtherDay;
    
    [SerializeField]
    private GameObject Gobj_YiQianDao;

    [SerializeField]
    private GameObject Gobj_WeiQianDao;
    
    [SerializeField]
    private GameObject Gobj_Furture;
    
    [SerializeField]
    private GameObject Gobj_TodayQianDao;
    
    [SerializeField]
    private GameObject Gobj_BuQiadao;

    [SerializeField]
    private UILabel Lab_DayIndex;

    public void ShowBgToday(bool show)
    {
        Bg_Today.SetActiveEx(show);
    }
    
    public void ShowBgOtherDay(bool show)
    {
        Bg_OtherDay.SetActiveEx(show);
    }
    
    public void ShowGobjYiQianDao(bool show)
    {
        Gobj_YiQianDao.SetActiveEx(show);
    }

    public void ShowGobjWeiQianDao(bool show)
    {
        Gobj_WeiQianDao.SetActiveEx(show);
    }
    
    public void ShowGobjFutureQianDao(bool show)
    {
        Gobj_Furture.SetActiveEx(show);
    }
    
    public void ShowGobjTodayQianDao(bool show)
    {
        Gobj_TodayQianDao.SetActiveEx(show);
    }
    
    public void ShowGobjBuQiadao(bool show)
    {
        Gobj_BuQiadao.SetActiveEx(show);
    }

    /// <summary>
    /// Receives text that is already formatted; the view model builds it from a language string and
    /// DayIndex.
    /// </summary>
    public void SetLabDayIndex(string text)
    {
        Lab_DayIndex.SetTextEx(text);
    }
}
