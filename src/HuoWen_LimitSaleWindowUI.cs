/*
 * View for the limited sale window: starts a countdown to the given end time with a timeout action
 * when a countdown tool is assigned, and writes the currency count into labDianQuanCount.
 */
using System;
using BrireRel;
using UnityEngine;

public class HuoWen_LimitSaleWindowUI : ViewBase
{
    [SerializeField] private DaoJishiTool DaoJiShi;
    [SerializeField] private UILabel labDianQuanCount;

    public void SetDaoJiShi(DateTime endTime, Action onTimeOut)
    {
        if (DaoJiShi != null)
        {
            DaoJiShi.enabled = true;
            DaoJiShi.StartRefreshDaoJiShi(endTime, onTimeOut);
            DaoJiShi.gameObject.SetActive(true);
        }
    }

    public void SetDianQuanCount(int count)
    {
        labDianQuanCount.SetTextEx(count);
    }
}
