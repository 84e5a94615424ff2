/*
 * Each method only switches one inspector-assigned object on or off through SetActiveEx, leaving
 * the rest of the TouZiUIView untouched.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 货物活动售卖窗口里的投资界面：在投资界面上多了倒计时的显隐和已领取按钮
/// </summary>
public class HuoWenTouZiUIView : TouZiUIView
{
    [SerializeField] private GameObject GobjHuoWenDaoJiShi;

    [SerializeField] private GameObject GotButton;

    public void ShowDaoJiShi(bool show)
    {
        GobjHuoWenDaoJiShi.SetActiveEx(show);
    }

    public void ShowGotButton(bool show)
    {
        GotButton.SetActiveEx(show);
    }
}
