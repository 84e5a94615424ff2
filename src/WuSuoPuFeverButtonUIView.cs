/*
 * View for the fever start button. It shows either the start object or a countdown object, runs
 * the countdown tool toward a given end time, and toggles a guide ring.
 */
using System;
using BrireRel;
using UnityEngine;

public class WuSuoPuFeverButtonUIView : ViewBase {
    [SerializeField]
    private GameObject gobjFever;
    [SerializeField]
    private GameObject gobjDaoJiShi;
    [SerializeField]
    private DaoJishiTool daoJishiTool;
    [SerializeField]
    protected GameObject gobjGuideQuanQuan;

    public void SetFeverState(bool canStartFever) {
        gobjFever.SetActive(canStartFever);
        // One of the two objects is active at any time.
        gobjDaoJiShi.SetActive(!canStartFever);
    }

    public void SetDaoJiShi(DateTime endTime, Action onFinish) {
        // Skipped without error when no countdown tool is assigned.
        if (daoJishiTool != null) {
            daoJishiTool.enabled = true;
            daoJishiTool.StartRefreshDaoJiShi(endTime, onFinish);
            daoJishiTool.gameObject.SetActive(true);
        }
    }

    public void ShowGobjGuideQuanQuan(bool show) {
        UIViewEx.SetActiveEx(gobjGuideQuanQuan, show);
    }
}
