/*
 * Shows a two-marker progress display and switches between that display and the button name
 * depending on whether the item is chosen.
 */
using BrireRel;
using UnityEngine;

public class DingGuiBtnUIView : ViewBase
{
    [SerializeField]
    GameObject gobjDingGuiJinDu;

    [SerializeField]
    GameObject gobjDingGuiBtnName;

    [SerializeField]
    GameObject gobjFitst;

    [SerializeField]
    GameObject gobjSecond;

    public void SetLabDingDuiJinDu(int cur, int max)
    {
        // A cur of 1 shows only the first marker, 2 or more shows both, and 0 or less hides both.
        gobjFitst.SetActive(cur >= 1);
        gobjSecond.SetActive(cur >= 2);
    }

    public void SetDingGuiChooseState(bool isChoosed)
    {
        gobjDingGuiJinDu.SetActiveEx(isChoosed);
        gobjDingGuiBtnName.SetActive(!isChoosed);
    }
}
