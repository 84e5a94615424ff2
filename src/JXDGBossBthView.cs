/*
 * Switches a button between a clickable state and a countdown held in a child view model. It also
 * exposes the countdown's start, its hiding and its remaining time.
 */
using UnityEngine;
using BrireRel;

public class JXDGBossBthView : ViewBase
{
    [SerializeField]
    private GameObject _gobjOnBth;

    [SerializeField]
    private JXDGBossBthDaoJiShiViewModel curBossBthDaoJiShiVM;
    [SerializeField]
    private GameObject gobjGuideQuanQuan;//引导的时候出现的圈圈view

    public void InitDaoJiShi()
    {
        curBossBthDaoJiShiVM.Inite();
    }

    public void SetBthState(bool canClick)
    {
        _gobjOnBth.SetActive(canClick);
        // Exactly one of the two is visible: clickable hides the countdown, and not clickable
        // shows it.
        if (canClick)
        {
            curBossBthDaoJiShiVM.HideView();
        }
        else
        {
            curBossBthDaoJiShiVM.ShowView(true);
        }
    }

    public void StartDaoJiShi(System.Action callBack)
    {
        // The countdown is set up with a total of 5000 and the callback before it is started.
        curBossBthDaoJiShiVM.IniteDaoJiShi(5000, callBack);
        curBossBthDaoJiShiVM.StartDaoJiShi();
    }

    public void HideDaoJiShiView()
    {
        curBossBthDaoJiShiVM.HideView();
    }

    public long GetLeftTimes()
    {
        return curBossBthDaoJiShiVM.CurLeftHaoMiaoTimes;
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        this.gobjGuideQuanQuan.SetActiveEx(show);
    }

}
