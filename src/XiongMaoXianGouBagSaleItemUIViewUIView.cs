/*
 * Extends the sale item view with a remaining-count label and a countdown to the next server date.
 * When the item is done, the buy button and count are hidden and the next-date object is shown.
 */
using System;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;


public class XiongMaoXianGouBagSaleItemUIViewUIView : XiongMaoBagSaleItemUIView
{
    [SerializeField]
    private GameObject gobjCiShu;

    [SerializeField]
    private UILabel labCiShu;

    [SerializeField]
    private GameObject gobjNextDate;

    [SerializeField]
    private DaoJishiTool daoJiShi;

    public void SetCiShu(int ciShu)
    {
        labCiShu.SetTextEx(ciShu);
    }

    public override void SetBuyStatus(bool isDone)
    {
        base.SetBuyStatus(isDone);
        gobjCiShu.SetActiveEx(!isDone);
        gobjNextDate.SetActiveEx(isDone);
    }

    public void SetDaoJiShi(Action onFinishDaoJiShi)
    {
        if (daoJiShi != null)
        {
            daoJiShi.enabled = true;
            var nextDate = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate();
            // One second is added so the countdown finishes just after the next date rather than
            // exactly on it.
            daoJiShi.StartRefreshDaoJiShi(nextDate.AddSeconds(1), onFinishDaoJiShi);
            daoJiShi.gameObject.SetActive(true);
        }
    }
}
