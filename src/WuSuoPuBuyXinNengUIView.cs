/*
 * Thin view for the buy-XinNeng window. It writes the diamond cost and the remaining-count label,
 * starts a countdown, and switches which button objects are visible. The view model decides every
 * value shown.
 */
using System;
using UnityEngine;
using BrireRel;

public class WuSuoPuBuyXinNengUIView : ViewBase {
    [SerializeField]
    private UILabel labCostDiamond;
    [SerializeField]
    private UILabel labTimes;
    [SerializeField]
    private GameObject gobjAdBtn;
    [SerializeField]
    private GameObject gobjDiamondBtn;
    [SerializeField]
    private GameObject gobjBtn;
    [SerializeField]
    private GameObject gobjDaoJiShi;
    [SerializeField]
    private DaoJishiTool daoJishi;

    public void SetCostDiamondCount(int cost) {
        UIViewEx.SetTextEx(labCostDiamond, cost);
    }

    public void SetTimes(int cur,int max) {
        // Shows the remaining count rather than the used count. For example, cur=1 and max=3 print
        // "2 / 3".
        UIViewEx.SetTextEx(labTimes, string.Format("{0} / {1}", max-cur, max));
    }

    public void SetDaoJiShi(DateTime _endtime, Action _TimeUpDoCallBack) {
        if (daoJishi != null) {
            daoJishi.enabled = true;
            daoJishi.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
            daoJishi.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Exactly one of the buy button and the countdown object is active at a time.
    /// </summary>
    public void SetBtnState(bool canGet) {
        gobjBtn.SetActive(canGet);
        gobjDaoJiShi.SetActive(!canGet);
    }

    /// <summary>
    /// Exactly one of the diamond button and the ad button is active.
    /// </summary>
    public void SetBtnCostState(bool isDiamond) {
        gobjDiamondBtn.SetActive(isDiamond);
        gobjAdBtn.SetActive(!isDiamond);
    }
}
