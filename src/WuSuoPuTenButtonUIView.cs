/*
 * View for the Ten button. It shows either the start object or the countdown object, and it hides
 * by moving off screen instead of deactivating.
 */
using System;
using BrireRel;
using UnityEngine;
public class WuSuoPuTenButtonUIView : ViewBase
{
    [SerializeField] private GameObject gobjStart;
    [SerializeField] private GameObject gobjDaoJiShi;
    [SerializeField] private DaoJishiTool daoJishiTool;

    public void SetTenState(bool canStartFever)
    {
        gobjStart.SetActive(canStartFever);
        gobjDaoJiShi.SetActive(!canStartFever);
    }

    /// <summary>
    /// Does nothing when no countdown tool is assigned. Otherwise it enables the tool, starts the
    /// countdown to endTime with onFinish, and then shows it.
    /// </summary>
    public void SetDaoJiShi(DateTime endTime, Action onFinish)
    {
        if(daoJishiTool != null)
        {
            daoJishiTool.enabled = true;
            daoJishiTool.StartRefreshDaoJiShi(endTime, onFinish);
            daoJishiTool.gameObject.SetActive(true);
        }
    }

    public override void DoShow()
    {
        transform.localPosition = Vector3.zero;
    }

    public override void DoHide()
    {
        // Moves the object 2000 units along x. It stays active, so its components keep running.
        transform.localPosition = new Vector3(2000, 0, 0);
    }
}
