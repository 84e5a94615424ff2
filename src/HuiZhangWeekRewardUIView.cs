/*
 * Shows whether the weekly reward is claimed or still claimable, plus an optional countdown and a
 * guide marker.
 */
using System;
using BrireRel;
using UnityEngine;

public class HuiZhangWeekRewardUIView : ViewBase
{
    [SerializeField]
    private GameObject GobjIsDone;

    [SerializeField]
    private GameObject GobjCanGet;

    [SerializeField]
    private DaoJishiTool DaoJiShi;

    [SerializeField]
    private GameObject gobjGuide;

    /// <summary>
    /// The done and can-get objects are always set to opposite states, so exactly one of them is
    /// visible.
    /// </summary>
    public void SetIsDone (bool isDone)
    {
        GobjIsDone.SetActiveEx (isDone);
        GobjCanGet.SetActiveEx (!isDone);
    }

    /// <summary>
    /// If no countdown component is assigned, nothing happens and this method never hands onTimeOut
    /// to anything.
    /// </summary>
    public void SetDaoJiShi (DateTime endTime, Action onTimeOut)
    {
        if (DaoJiShi != null)
        {
            DaoJiShi.enabled = true;
            DaoJiShi.StartRefreshDaoJiShi (endTime, onTimeOut);
            DaoJiShi.gameObject.SetActive (true);
        }
    }

    public void ShowGuide(bool show)
    {
        gobjGuide.SetActiveEx (show);
    }
}
