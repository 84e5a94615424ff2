/*
 * Shows a sale entry button whose two countdowns share one end time and expiry callback. It
 * switches between a can-buy look and an empty look depending on whether the data manager reports
 * every limited sale bought.
 */
using System;
using UnityEngine;

public class HeiDongNanacoCuXiaoBtn : MonoBehaviour
{
    [SerializeField]
    private DaoJishiTool MeiZhouDaoJiShi = null;
    [SerializeField]
    private DaoJishiTool EmptyMeiZhouDaoJiShi = null;

    [SerializeField]
    private GameObject gobjCanBuy = null;
    [SerializeField]
    private GameObject gobjEmpty = null;

    HeiDongDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
        }
    }

    public void InitBtn(DateTime _endtime, Action _TimeUpDoCallBack)
    {
        if (MeiZhouDaoJiShi != null)
        {
            MeiZhouDaoJiShi.enabled = true;
            MeiZhouDaoJiShi.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
            MeiZhouDaoJiShi.gameObject.SetActive(true);
        }
        if (EmptyMeiZhouDaoJiShi != null)
        {
            EmptyMeiZhouDaoJiShi.enabled = true;
            EmptyMeiZhouDaoJiShi.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
            EmptyMeiZhouDaoJiShi.gameObject.SetActive(true);
        }

        RefreshCanBuyState();
    }

    public void RefreshCanBuyState()
    {
        bool isEmpty = dataManager.AllLimitSaleIsBuy();
        // Exactly one of the two objects ends up active. Both must be assigned, unlike the
        // countdowns, which are null-checked.
        gobjCanBuy.SetActive(!isEmpty);
        gobjEmpty.SetActive(isEmpty);
    }

    public void ShowBtn(bool show)
    {
        // Hides the button by moving its local X to 6000 instead of deactivating it, so the
        // GameObject stays active.
        BrireRel.UIViewEx.SetLocalVector3_X(transform, show ? 0 : 6000);
    }
}
