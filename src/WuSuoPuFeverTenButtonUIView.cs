/*
 * Button view that shows one of three state objects and drives two countdowns; hiding moves it to
 * x = 2000 instead of deactivating it.
 */
using System;
using BrireRel;
using UnityEngine;

public class WuSuoPuFeverTenButtonUIView : ViewBase
{
    [SerializeField]
    private GameObject gobjCanStart;

    [SerializeField]
    private GameObject gobjNextDaoJiShi;

    [SerializeField]
    private GameObject gobjOnDaoJiShi;

    [SerializeField]
    private DaoJishiTool nextDaoJishiTool;

    [SerializeField]
    private DaoJishiTool onDaoJishiTool;

    /// <summary>
    /// One object is active for each of 0, 1 and 2: 0 shows gobjCanStart, 1 the running countdown
    /// and 2 the next countdown; any other value hides all three.
    /// </summary>
    public void SetTenState(int btnState)
    {
        gobjCanStart.SetActive(btnState == 0);
        gobjOnDaoJiShi.SetActive(btnState == 1);
        gobjNextDaoJiShi.SetActive(btnState == 2);
    }

    /// <summary>
    /// Skipped when no tool is assigned; otherwise the tool is enabled before starting and its
    /// object activated after.
    /// </summary>
    public void SetOnDaoJiShi(DateTime endTime, Action onFinish)
    {
        if (onDaoJishiTool != null)
        {
            onDaoJishiTool.enabled = true;
            onDaoJishiTool.StartRefreshDaoJiShi(endTime, onFinish);
            onDaoJishiTool.gameObject.SetActive(true);
        }
    }

    public void SetNextDaoJiShi(DateTime endTime, Action onFinish)
    {
        if (nextDaoJishiTool != null)
        {
            nextDaoJishiTool.enabled = true;
            nextDaoJishiTool.StartRefreshDaoJiShi(endTime, onFinish);
            nextDaoJishiTool.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Pauses only when the running countdown's component is active and enabled, so a call while it
    /// is inactive or disabled does nothing.
    /// </summary>
    public void PauseDaoJiShi(bool pause)
    {
        if (onDaoJishiTool.isActiveAndEnabled)
        {
            onDaoJishiTool.Pause(pause);
        }
    }

    public override void DoShow()
    {
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// DoShow and DoHide only move the transform, so the object and its components stay active
    /// while off screen.
    /// </summary>
    public override void DoHide()
    {
        transform.localPosition = new Vector3(2000f, 0, 0);
    }
}
