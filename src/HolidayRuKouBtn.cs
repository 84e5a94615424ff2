/*
 * A holiday event entry view with setters for its name label, countdown, red point and end tip. It
 * also measures its own height so callers can lay entries out.
 */
using System;
using BrireRel;
using UnityEngine;

public class HolidayRuKouBtn : ViewBase
{
    [SerializeField]
    private DaoJishiTool daoJiShi;

    [SerializeField]
    private GameObject gobjRedPoint;

    [SerializeField]
    private GameObject gobjBtn;

    [SerializeField]
    private GameObject gobjEndTips;

    [SerializeField]
    private UILabel labEventName;

    public float ItemHeight
    {
        get;
        private set;
    }

    /// <summary>
    /// Takes the button's widget bounds relative to the given transform and keeps their vertical
    /// extent. ItemHeight stays 0 until this runs.
    /// </summary>
    public virtual void InitBtn(Transform relativeTo)
    {
        var rect = NGUIMath.CalculateRelativeWidgetBounds(relativeTo, gobjBtn.transform);
        ItemHeight = Mathf.Abs(rect.max.y - rect.min.y);
    }

    public void SetEventName(string eventName)
    {
        labEventName.SetTextEx(eventName);
    }
    /// <summary>
    /// Does nothing when no countdown component is assigned. Otherwise it enables the component,
    /// starts counting to the end time with the optional callback, and shows it.
    /// </summary>
    public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack = null)
    {
        if (daoJiShi != null)
        {
            daoJiShi.enabled = true;
            daoJiShi.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
            daoJiShi.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reverses SetDaoJiShi: disables the component so it stops updating, then hides it.
    /// </summary>
    public void HideDaoJiShi()
    {
        if (daoJiShi != null)
        {
            daoJiShi.enabled = false;
            daoJiShi.gameObject.SetActiveEx(false);
        }
    }

    public void ShowRedPoint(bool show)
    {
        gobjRedPoint.SetActiveEx(show);
    }

    public void ShowEndTips(bool show)
    {
        gobjEndTips.SetActiveEx(show);
    }
}
