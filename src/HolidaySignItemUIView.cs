/*
 * Toggles the GameObjects of one day's sign-in slot: a today or not-today pair, a day label, a
 * lock overlay, and a tick marker with two backgrounds for each of the normal and big rewards. A
 * view model calls these methods, and the view keeps no state of its own.
 */
using UnityEngine;
using BrireRel;

public class HolidaySignItemUIView : ViewBase
{
    [SerializeField]
    private GameObject gobjToday;
    [SerializeField]
    private GameObject gobjNotToday;
    [SerializeField]
    private UILabel labDayIndex_NotToday;

    [SerializeField]
    private GameObject gobjNormalGou;
    [SerializeField]
    private GameObject gobjNormalBG_Finish;
    [SerializeField]
    private GameObject gobjNormalBG;
    [SerializeField]
    private GameObject gobjBigGou;
    [SerializeField]
    private GameObject gobjBigBG_Finish;
    [SerializeField]
    private GameObject gobjBigBG;

    [SerializeField]
    private GameObject gobjLock;

    public void ShowGobjToday(bool isToday)
    {
        gobjToday.SetActiveEx(isToday);
        gobjNotToday.SetActiveEx(!isToday);
    }

    public void SetLabDayIndex(string text)
    {
        labDayIndex_NotToday.SetTextEx(text);
    }

    /// <summary>
    /// The finished background follows the tick and the plain background takes the opposite state,
    /// so only one of the two backgrounds is active at a time.
    /// </summary>
    public void ShowGobjNormalGou(bool show)
    {
        gobjNormalGou.SetActiveEx(show);
        gobjNormalBG_Finish.SetActive(show);
        gobjNormalBG.SetActive(!show);
    }

    public void ShowGobjBigGou(bool show)
    {
        gobjBigGou.SetActiveEx(show);
        gobjBigBG_Finish.SetActive(show);
        gobjBigBG.SetActive(!show);
    }

    public void ShowGobjLock(bool show)
    {
        gobjLock.SetActiveEx(show);
    }
}
