/*
 * Sets up the guide choice window by pointing each child item's click at ClickItem and clearing
 * every highlight. On a click, it closes all highlights and forwards the chosen GoodID to the
 * callback from IniteWindows. That callback must be set before any click, since ClickItem calls it
 * without a null check.
 */
using System;
using UnityEngine;

public class JinxGuideChooseWindowContral : MonoBehaviour
{
    [SerializeField]
    private Transform GobjChooseItemParent;
    // 点击方法委托
    private Action<string> onclickfun;


    private void IniteItem()
    {
        for (int i = 0; i < GobjChooseItemParent.transform.childCount; i++)
        {

            // Each child of GobjChooseItemParent must carry a JinxGuideChooseItem component.
            GobjChooseItemParent.GetChild(i).GetComponent<JinxGuideChooseItem>().IniteItem(ClickItem);
            GobjChooseItemParent.GetChild(i).GetComponent<JinxGuideChooseItem>().CloseChoose();
        }
    }

    // 初始化引导界面
    public void IniteWindows(Action<string> _onclickfun)
    {
        onclickfun = _onclickfun;
        IniteItem();
    }

    private void ClickItem(string GoodListID)
    {
        // Clearing comes first; the clicked item turns its own highlight back on after this
        // returns.
        for (int i = 0; i < GobjChooseItemParent.transform.childCount; i++)
        {
            GobjChooseItemParent.GetChild(i).GetComponent<JinxGuideChooseItem>().CloseChoose();
        }
        onclickfun(GoodListID);
    }
}
