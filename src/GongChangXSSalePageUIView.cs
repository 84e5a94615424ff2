/*
 * Drives a sale page's countdown tool and its count label. SetDaoJiShi enables, starts and shows
 * the countdown, and SetLabDianQuanCount writes an integer through UIViewEx.
 */
using BrireRel;
using System;
using UnityEngine;

public class GongChangXSSalePageUIView : ViewBase
{
    [SerializeField]
    private DaoJishiTool DaoJiShi;
    [SerializeField]
    private UILabel labDianQuanCount;

    public void SetDaoJiShi(DateTime endTime, Action onTimeOut)
    {
        if (DaoJiShi != null)
        {
            DaoJiShi.enabled = true;
            DaoJiShi.StartRefreshDaoJiShi(endTime, onTimeOut);
            DaoJiShi.gameObject.SetActive(true);
        }
    }

    public void SetLabDianQuanCount(int count)
    {
        UIViewEx.SetTextEx(labDianQuanCount, count);
    }
}
